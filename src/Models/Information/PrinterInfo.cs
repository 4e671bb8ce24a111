/*
 * Turns a printer's device-ID reply, held as raw bytes in m_deviceIDPacket, into status values
 * that callers can read. UpdateDeviceID runs DeviceIDPacketAnalysis on the thread pool. That
 * method walks a chain of length bytes to find where an ASCII text begins, decodes the text,
 * splits it on ';' and passes the third piece to PrinterPacketAnalysis.getPrinterModel. The result
 * picks one of seven series parser objects, which is kept in m_printerInfo behind IPrinterInfo.
 * The parser turns the pieces into its own struct, including a hex-coded status string made of
 * id/length/value records. The public Pickup methods then forward to that parser, or return fixed
 * fallbacks while no parser has been chosen.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Text;
using DralaRia.Models.Thread;

namespace DralaRia.Models.Information
{
    /// <summary>
    /// Holds one printer's identity strings and its received device-ID bytes, and creates one
    /// parser object for every series up front. Only the parser chosen by the last analysis that
    /// reached a known series can be reached through m_printerInfo. Parser objects are reused, so
    /// each new analysis overwrites the previous values inside the same object instead of building
    /// a fresh one.
    /// </summary>
    public class PrinterInfo : PrinterThread
    {
        /// <summary>
        /// Set by getPrinterModel before the series switch runs. When a reply matches no series it
        /// therefore reads EXCLUDED, while m_printerInfo is left holding whatever parser it held
        /// before.
        /// </summary>
        private PrinterPacketAnalysis.PRINTERMODEL m_model;
        /// <summary>
        /// Null until the first analysis whose model text matches a series. Every Pickup method
        /// below tests it for null and returns a fixed fallback instead of forwarding.
        /// </summary>
        private IPrinterInfo m_printerInfo;
        /// <summary>
        /// The address, nickname and domain name are only stored and exposed through properties;
        /// nothing in the analysis path reads them.
        /// </summary>
        protected string m_ipAddress;
        protected string m_nickname;
        protected string m_domainName;
        /// <summary>
        /// Backs the read-only SNMPCommunicateDone property. No code in this class assigns it, and
        /// because it is protected, derived types can set it.
        /// </summary>
        protected bool m_bsnmpCommunicate;
        /// <summary>
        /// Raw reply buffer, 1024 bytes from the constructor. DeviceIDPacketAnalysis reads it
        /// purely by index, so its content must follow the layout of the offset walk there. It is
        /// protected, so derived types can fill it.
        /// </summary>
        protected byte[] m_deviceIDPacket;
        /// <summary>
        /// Number of bytes received, or -1 while nothing has been recorded. Analysis returns false
        /// whenever it is negative, and it also decides how many characters of the text are
        /// decoded.
        /// </summary>
        protected int m_deviceIDRecvByte;
        /// <summary>
        /// Each series has its own long-lived parser: SG, LEC, LEC2, LEJ, SPI, LEF and VG are all
        /// created with this object. The series switch in DeviceIDPacketAnalysis points
        /// m_printerInfo at one of them.
        /// </summary>
        private SGPrinterInformation m_sgPrinterInfo = new SGPrinterInformation();
        private LECPrinterInformation m_lecPrinterInfo = new LECPrinterInformation();
        private LEC2PrinterInformation m_lec2PrinterInfo = new LEC2PrinterInformation();
        private LEJPrinterInformation m_lejPrinterInfo = new LEJPrinterInformation();
        private SPIPrinterInformation m_spiPrinterInfo = new SPIPrinterInformation();
        /// <summary>
        /// Starts at construction time and is refreshed only after a parser has finished
        /// Packet2DeviceIDValue without throwing. It therefore marks the last successful decode,
        /// not the last attempt.
        /// </summary>
        private DateTime m_updateTime = DateTime.Now;
        private LEFPrinterInformation m_lefPrinterInfo = new LEFPrinterInformation();
        private VGPrinterInformation m_vgPrinterInfo = new VGPrinterInformation();

        public PrinterInfo(string nickname,string ipAddress,string domainName)
        {
            // The identity strings are stored as given, with no null or format checks.
            this.m_nickname = nickname;
            this.m_ipAddress = ipAddress;
            this.m_domainName = domainName;
            // A fresh 1024-byte buffer together with a received count of -1 makes every analysis
            // return false until a reply has been recorded.
            this.m_deviceIDPacket = new byte[1024];
            this.m_deviceIDRecvByte = -1;
            // No parser is chosen yet, so the forwarders return their fallbacks, for example
            // NOT_CONNECT from PickupNowState and 0xFFFF from the ink level methods.
            this.m_printerInfo = null;
        }
        ~PrinterInfo()
        {

        }
        #region PROPERTIES
        /// <summary>
        /// IPAddress
        /// </summary>
        public string IPAddress
        {
            get { return this.m_ipAddress; }
            set { this.m_ipAddress = value; }
        }

        /// <summary>
        /// Nickname
        /// </summary>
        public string Nickname
        {
            get { return this.m_nickname; }
            set { this.m_nickname = value; }
        }

        /// <summary>
        /// DomainName
        /// </summary>
        public string DomainName
        {
            get { return this.m_domainName; }
            set { this.m_domainName = value; }
        }

        /// <summary>
        /// SNMPCommunicateDone
        /// </summary>
        public bool SNMPCommunicateDone
        {
            // Read-only view of the protected flag; there is no setter, so callers outside the
            // type cannot change it.
            get { return this.m_bsnmpCommunicate; }
        }

        /// <summary>
        /// UpdateDeviceID overwrites this with each analysis result, so a later failure turns it
        /// back to false.
        /// </summary>
        public bool DeviceIDAnalysisDone { get; set; }
        /// <summary>
        /// Within this class it is only ever assigned true, by UpdateDeviceID after a failed
        /// analysis; no shown code sets it back to false.
        /// </summary>
        public bool ConnectionFailed { get; set; }
        #endregion
        /// <summary>
        /// Update DeviceID
        /// </summary>
        /// <returns>result</returns>
        public override async Task<bool> UpdateDeviceID()
        {
            // The byte walk and all parsing run on a thread-pool thread through Task.Run.
            // ConfigureAwait(false) lets the rest of this method continue on a pool thread instead
            // of the caller's context. The result is stored before it is tested, so
            // DeviceIDAnalysisDone always reflects the latest attempt.
            this.DeviceIDAnalysisDone = await Task.Run(() => this.DeviceIDPacketAnalysis()).ConfigureAwait(false);
            // On failure the base UpdateDeviceID is skipped entirely, so whatever the base does
            // happens only after a successful decode.
            if (!this.DeviceIDAnalysisDone)
            {
                this.ConnectionFailed = true;
                return false;
            }
            // Reached only after a successful analysis; the final result is whatever the base
            // implementation returns.
            return await base.UpdateDeviceID().ConfigureAwait(false);
        }
        /// <summary>
        /// Analyze DeviceID packet
        /// </summary>
        /// <returns>result</returns>
        private bool DeviceIDPacketAnalysis()
        {
            // Works in three stages: walk the length bytes to find where the text starts, decode
            // and split the text, then hand the pieces to the matching series parser. Every
            // failure returns false, whether it is a guard, an unknown model or any exception
            // thrown along the way. True means one parser accepted all of its pieces.
            try
            {
                // Guards the not-yet-received state; -1 is the value set by the constructor.
                if (this.m_deviceIDPacket == null || this.m_deviceIDRecvByte < 0)
                {
                    return false;
                }
                // Offset walk: each step reads one byte at an odd index shifted by the running
                // offset and adds it, taking 0x80 off at the steps that show it. Example: if byte
                // 1 is 0x81, offset starts at 1, and the next read is byte 4 (3 + 1).
                int offset = this.m_deviceIDPacket[1] - 0x80;
                offset += this.m_deviceIDPacket[3 + offset];
                offset += this.m_deviceIDPacket[5 + offset];
                // The fixed constants grow by 2 each step (3, 5, 7 and so on up to 21) while
                // offset carries the sum so far. A change to any earlier byte therefore shifts
                // every later read.
                offset += this.m_deviceIDPacket[7 + offset] - 0x80;
                // Any index that falls outside the 1024-byte buffer, or below zero, throws
                // IndexOutOfRangeException here, and the catch below turns it into false.
                offset += this.m_deviceIDPacket[9 + offset];
                offset += this.m_deviceIDPacket[11 + offset];
                offset += this.m_deviceIDPacket[13 + offset];
                offset += this.m_deviceIDPacket[15 + offset] - 0x80;
                offset += this.m_deviceIDPacket[17 + offset] - 0x80;
                offset += this.m_deviceIDPacket[19 + offset];
                offset += this.m_deviceIDPacket[21 + offset] - 0x80;
                // The text starts 22 bytes past the accumulated offset. Example: an offset of 40
                // gives start 62.
                int start = 22 + offset;
                // count is the received total minus (start - 2). Example: with 300 bytes received
                // and start 62, count = 300 - 60 = 240 characters.
                int count = this.m_deviceIDRecvByte - (start - 2);
                // Rejects a negative start or count, or a range that would run past the buffer,
                // before GetString can throw. Example: start 62 allows a count of at most 1024 -
                // 62 = 962.
                if (start < 0 || count < 0 || start > this.m_deviceIDPacket.Length
                    || count > this.m_deviceIDPacket.Length - start)
                {
                    return false;
                }
                // ASCII decoding maps each byte to one char, so count bytes give count characters;
                // bytes above 0x7F decode as '?'.
                String deviceID = Encoding.ASCII.GetString(this.m_deviceIDPacket, start, count);
                // Each piece keeps its key prefix, for example the third is expected in the form
                // "MDL:SG-300". Positions are fixed per series, so each parser reads the pieces by
                // index.
                String[] printerinfo = deviceID.Split(new char[] { ';' });
                // getPrinterModel compares the whole third piece, prefix included, with the series
                // lists. A text with fewer than three pieces throws here and ends as false.
                this.m_model = PrinterPacketAnalysis.getPrinterModel(printerinfo[2]);
                // Picks one of the seven long-lived parser objects. EXCLUDED, UNKNOWN or any other
                // value returns false before any parser runs, and m_printerInfo is left as it was.
                switch (this.m_model)
                {
                    case PrinterPacketAnalysis.PRINTERMODEL.LEF:
                        this.m_printerInfo = this.m_lefPrinterInfo;
                        break;
                    case PrinterPacketAnalysis.PRINTERMODEL.LEC:
                        this.m_printerInfo = this.m_lecPrinterInfo;
                        break;
                    case PrinterPacketAnalysis.PRINTERMODEL.LEC2:
                        this.m_printerInfo = this.m_lec2PrinterInfo;
                        break;
                    case PrinterPacketAnalysis.PRINTERMODEL.LEJ:
                        this.m_printerInfo = this.m_lejPrinterInfo;
                        break;
                    case PrinterPacketAnalysis.PRINTERMODEL.SPI:
                        this.m_printerInfo = this.m_spiPrinterInfo;
                        break;
                    case PrinterPacketAnalysis.PRINTERMODEL.VG:
                        this.m_printerInfo = this.m_vgPrinterInfo;
                        break;
                    case PrinterPacketAnalysis.PRINTERMODEL.SG:
                        this.m_printerInfo = this.m_sgPrinterInfo;
                        break;
                    default:
                        return false;
                }
                // The parser reads pieces by fixed index, so a text too short for its series
                // throws. In that case m_printerInfo already refers to the newly chosen parser,
                // and m_updateTime is not refreshed.
                this.m_printerInfo.Packet2DeviceIDValue(printerinfo);
                // Reached only when the parser threw nothing.
                this.m_updateTime = DateTime.Now;
            }
            catch (Exception)
            {
                // Every exception, including index and hex-format errors raised in the parsers, is
                // reported only as false; the exception itself is discarded.
                return false;
            }
            return true;
        }
        /// <summary>
        /// Pickup UpdateTime
        /// </summary>
        /// <returns>UpdateTime</returns>
        public DateTime PickupUpdateTime()
        {
            // Returns the stored time without checking whether any decode has happened; before the
            // first success it is the construction time.
            return m_updateTime;
        }
        /// <summary>
        /// Pickup PrinterModel
        /// </summary>
        /// <returns>PrinterModel</returns>
        public PrinterPacketAnalysis.PRINTERMODEL PickupPrinterModel()
        {
            // Before the first analysis this is the enum's default, UNKNOWN (0); a reply that
            // matches no series leaves EXCLUDED.
            return m_model;
        }
        /// <summary>
        /// Pickup MFG
        /// </summary>
        /// <returns>MFG</returns>
        public String PickupMFG()
        {
            // The forwarders below all follow this pattern: forward to the chosen parser when
            // there is one, otherwise return a fixed fallback. Exceptions thrown by the parser are
            // not caught here, so they reach the caller.
            if (this.m_printerInfo != null)
            {
                return this.m_printerInfo.PickupMFG();
            }
            return null;
        }
        /// <summary>
        /// Pickup CMD
        /// </summary>
        /// <returns>CMD</returns>
        public String PickupCMD()
        {
            // Every parser returns the CMD piece with its key prefix stripped.
            if (this.m_printerInfo != null)
            {
                return this.m_printerInfo.PickupCMD();
            }
            return null;
        }
        /// <summary>
        /// Pickup MDL
        /// </summary>
        /// <returns>MDL</returns>
        public String PickupMDL()
        {
            // Together with PickupNowState's NOT_CONNECT, this is one of the two string forwarders
            // whose fallback is not null. The parsers return the model name without its "MDL:"
            // prefix, and the LEF parser renames two of its models.
            if (this.m_printerInfo != null)
            {
                return this.m_printerInfo.PickupMDL();
            }
            return String.Empty;
        }
        /// <summary>
        /// Pickup DES
        /// </summary>
        /// <returns>DES</returns>
        public String PickupDES()
        {
            // Only the SG and VG parsers return the parsed DES piece; LEC, LEC2, LEJ, SPI and LEF
            // return null.
            if (this.m_printerInfo != null)
            {
                return this.m_printerInfo.PickupDES();
            }
            return null;
        }
        /// <summary>
        /// Pickup CLASS
        /// </summary>
        /// <returns>CLASS</returns>
        public String PickupCLASS()
        {
            // Every parser returns its CLASS piece; its position differs by series (index 4 for
            // SG, LEC2 and VG, index 3 for the others).
            if (this.m_printerInfo != null)
            {
                return this.m_printerInfo.PickupCLASS();
            }
            return null;
        }
        /// <summary>
        /// Pickup VER
        /// </summary>
        /// <returns>VER</returns>
        public String PickupVER()
        {
            // Every parser returns its VER piece, found one place after CLASS in each layout.
            if (this.m_printerInfo != null)
            {
                return this.m_printerInfo.PickupVER();
            }
            return null;
        }
        /// <summary>
        /// Pickup SID
        /// </summary>
        /// <returns>SID</returns>
        public String PickupSID()
        {
            // SG, LEC2 and VG return their SID piece; LEC, LEJ, SPI and LEF return their SN piece
            // through this same method.
            if (this.m_printerInfo != null)
            {
                return this.m_printerInfo.PickupSID();
            }
            return null;
        }
        /// <summary>
        /// Pickup MODE
        /// </summary>
        /// <returns>MODE</returns>
        public string PickupMODE()
        {
            // LEC and LEJ return the fixed text "APPLICATION", since their layouts have no MODE
            // piece; the other series return the parsed piece.
            if (this.m_printerInfo != null)
            {
                return this.m_printerInfo.PickupMODE();
            }
            return null;
        }
        /// <summary>
        /// Pickup FMI
        /// </summary>
        /// <returns>FMI</returns>
        public string PickupFMI()
        {
            // SPI returns String.Empty, because its layout ends before an FMI piece; the other
            // series return the parsed piece.
            if (this.m_printerInfo != null)
            {
                return this.m_printerInfo.PickupFMI();
            }
            return null;
        }
        /// <summary>
        /// Pickup LASTEVENT
        /// </summary>
        /// <returns>LASTEVENT</returns>
        public string PickupLastEvent()
        {
            // SPI returns String.Empty here as well; the others return their LASTEVENT piece.
            if (this.m_printerInfo != null)
            {
                return this.m_printerInfo.PickupLastEvent();
            }
            return null;
        }
        /// <summary>
        /// Pickup CAPABILITY
        /// </summary>
        /// <returns>CAPABILITY</returns>
        public string PickupCAPABILITY()
        {
            // LEC and LEJ return their NIF piece here, SPI returns String.Empty, and the rest
            // return the CAPABILITY piece.
            if (this.m_printerInfo != null)
            {
                return this.m_printerInfo.PickupCAPABILITY();
            }
            return null;
        }
        /// <summary>
        /// Pickup STATUSVERSION
        /// </summary>
        /// <returns>STATUSVERSION</returns>
        public String PickupStatusVersion()
        {
            // Every series fills this from status record 00, kept as raw text.
            if (this.m_printerInfo != null)
            {
                return this.m_printerInfo.PickupStatusVersion();
            }
            return null;
        }
        /// <summary>
        /// Pickup OPERATINGSTATE
        /// </summary>
        /// <returns>OPERATINGSTATE</returns>
        public UInt32 PickupOperationgState()
        {
            // Status record 01 parsed as hex. The fallback 0 is also the value a parser holds when
            // the reply had no record 01.
            if (this.m_printerInfo != null)
            {
                return this.m_printerInfo.PickupOperationgState();
            }
            return 0;
        }
        /// <summary>
        /// Pickup NOWSTATE
        /// </summary>
        /// <returns>NOWSTATE</returns>
        public String PickupNowState()
        {
            // Parsers return the name chosen by Operatingstate2NowState when record 01 was read.
            // The fallback NOT_CONNECT equals the name that method gives a state of 0.
            if (this.m_printerInfo != null)
            {
                return this.m_printerInfo.PickupNowState();
            }
            return "NOT_CONNECT";
        }
        /// <summary>
        /// Pickup IsReady
        /// </summary>
        /// <returns>IsReady</returns>
        public Boolean PickupIsReady()
        {
            // With no parser the printer is reported not ready. Every parser tests only bit
            // 0x40000000 of the state, so a parser whose reply lacked record 01 (state 0) reports
            // ready.
            if (this.m_printerInfo != null)
            {
                return this.m_printerInfo.PickupIsReady();
            }
            return false;
        }
        /// <summary>
        /// Pickup COMMCHANNELBUSY
        /// </summary>
        /// <returns>COMMCHANNELBUSY</returns>
        public String PickupComandChannelBusy()
        {
            // Status record 02, passed through as raw text by every parser.
            if (this.m_printerInfo != null)
            {
                return this.m_printerInfo.PickupComandChannelBusy();
            }
            return null;
        }
        /// <summary>
        /// Pickup INKTYPE
        /// </summary>
        /// <returns>INKTYPE</returns>
        public String PickupInkType()
        {
            // Parsers return a combination name derived from record 03, or the value stored before
            // it when the codes match no known combination.
            if (this.m_printerInfo != null)
            {
                return this.m_printerInfo.PickupInkType();
            }
            return null;
        }
        /// <summary>
        /// Pickup SlotNum
        /// </summary>
        /// <returns>SlotNum</returns>
        public int PickupSlotNum()
        {
            // 0 slots without a parser. Parsers derive the count from the length of record 03, or
            // fix it for a few models.
            if (this.m_printerInfo != null)
            {
                return this.m_printerInfo.PickupSlotNum();
            }
            return 0;
        }
        /// <summary>
        /// Pickup InkName
        /// </summary>
        /// <param name="slot">Slot Number</param>
        /// <returns>InkName</returns>
        public String PickupInkName(int slot)
        {
            // Negative slots are rejected here, because the parsers only check the upper bound
            // against their slot count.
            if (slot < 0)
            {
                return null;
            }
            if (this.m_printerInfo != null)
            {
                return this.m_printerInfo.PickupInkName(slot);
            }
            return null;
        }
        /// <summary>
        /// Pickup InkColor
        /// </summary>
        /// <param name="slot">Slot Number</param>
        /// <returns>InkColor</returns>
        public String PickupInkColor(int slot)
        {
            // Same negative-slot guard as PickupInkName. Parsers remap the slot through their
            // CARTRIDGE2HEAD order before reading the colour code.
            if (slot < 0)
            {
                return null;
            }
            if(this.m_printerInfo != null)
            {
                return this.m_printerInfo.PickupInkColor(slot);
            }
            return null;
        }
        /// <summary>
        /// Pickup Now State on Ink Ends Cartridge
        /// </summary>
        /// <returns>Ink Ends Cartridge State</returns>
        public String PickupInkEmpty()
        {
            // Status record 04, returned as raw text.
            if (this.m_printerInfo != null)
            {
                return this.m_printerInfo.PickupInkEmpty();
            }
            return null;
        }
        /// <summary>
        /// Pickup InkCapacity
        /// </summary>
        /// <param name="slot">Slot Number</param>
        /// <returns>InkCapacity</returns>
        public UInt16 PickupInkCapacity(int slot)
        {
            // 0xFFFF is the sentinel for a negative slot or no parser. Parsers return the same
            // value for a slot at or past their slot count, so callers can test one value for all
            // three cases.
            if (slot < 0)
            {
                return 0xFFFF;
            }
            if (this.m_printerInfo != null)
            {
                return this.m_printerInfo.PickupInkCapacity(slot);
            }
            return 0xFFFF;
        }

        /// <summary>
        /// Pickup InkRemain
        /// </summary>
        /// <param name="slot">Slot Number</param>
        /// <returns>InkRemain</returns>
        public UInt16 PickupInkRemain(int slot)
        {
            // Same sentinel rules as PickupInkCapacity, but the level comes from record 06 instead
            // of 05.
            if (slot < 0)
            {
                return 0xFFFF;
            }
            if (this.m_printerInfo != null)
            {
                return this.m_printerInfo.PickupInkRemain(slot);
            }
            return 0xFFFF;
        }


        /// <summary>
        /// Pickup PrintAreaLength
        /// </summary>
        /// <returns>PrintAreaLength</returns>
        public Double PickupPrintAreaLength()
        {
            // LEF divides record 0B by ten; every other series returns record 0A unscaled. Either
            // way the record must have been present, or the parse throws up to the caller.
            if (this.m_printerInfo != null)
            {
                return this.m_printerInfo.PickupPrintAreaLength();
            }
            return 0.0;
        }
        /// <summary>
        /// Pickup PrintAreaWidth
        /// </summary>
        /// <returns>PrintAreaWidth</returns>
        public Double PickupPrintAreaWidth()
        {
            // LEF divides record 0C by ten; the other series read record 07 unscaled.
            if(this.m_printerInfo != null)
            {
                return this.m_printerInfo.PickupPrintAreaWidth();
            }
            return 0.0;
        }
        /// <summary>
        /// Pickup HEATINGTEMPERTURE
        /// </summary>
        /// <returns>HEATINGTEMPERTURE</returns>
        public String PickupHeatingTemperture()
        {
            // Only SG, SPI and VG return status record 08; LEC, LEC2, LEJ and LEF return null.
            if (this.m_printerInfo != null)
            {
                return this.m_printerInfo.PickupHeatingTemperture();
            }
            return null;
        }
        /// <summary>
        /// Pickup HEATINGCONTROL
        /// </summary>
        /// <returns>HEATINGCONTROL</returns>
        public String PickupHeatingControl()
        {
            // Only SG, SPI and VG return status record 09; the other parsers return null.
            if (this.m_printerInfo != null)
            {
                return this.m_printerInfo.PickupHeatingControl();
            }
            return null;
        }
        /// <summary>
        /// Pickup CONTROLINFO
        /// </summary>
        /// <returns>CONTROLINFO</returns>
        public String PickupControlInfo()
        {
            // LEC, LEC2, LEJ, SPI and LEF return status record FF; the SG and VG parsers have no
            // FF case and return null.
            if (this.m_printerInfo != null)
            {
                return this.m_printerInfo.PickupControlInfo();
            }
            return null;
        }

        #region Series
        /// <summary>
        /// Is SG series
        /// </summary>
        /// <param name="MDLName">MDL</param>
        /// <returns>result</returns>
        private static bool IsSGSeries(string MDLName)
        {
            // Matches the whole third piece exactly, "MDL:" prefix included and case-sensitive, so
            // any extra character makes it fail. The names here must stay in step with the keys of
            // SGPrinterInformation.CARTRIDGE2HEAD, which PickupInkColor looks up by the stripped
            // name.
            switch (MDLName)
            {
                case "MDL:SG-300":
                case "MDL:SG-540":
                case "MDL:SG-640":
                case "MDL:SG2-300":
                case "MDL:SG2-540":
                case "MDL:SG2-640":
                case "MDL:SG3-300":
                case "MDL:SG3-540":
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Is LEC series
        /// </summary>
        /// <param name="MDLName">MDL</param>
        /// <returns>result</returns>
        private static bool IsLECSeries(string MDLName)
        {
            // Four LEC names. Of these, LEC-330 and LEC-540 are treated later as using four
            // characters per ink code and a fixed six slots.
            switch (MDLName)
            {
                case "MDL:LEC-300":
                case "MDL:LEC-300A":
                case "MDL:LEC-330":
                case "MDL:LEC-540":
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Is LEC2 series
        /// </summary>
        /// <param name="MDLName">MDL</param>
        /// <returns>result</returns>
        private static bool IsLEC2Series(string MDLName)
        {
            // Eight LEC2 names, all of which share a single slot order in
            // LEC2PrinterInformation.CARTRIDGE2HEAD.
            switch (MDLName)
            {
                case "MDL:LEC2-300":
                case "MDL:LEC2-330":
                case "MDL:LEC2-640":
                case "MDL:LEC2-300S":
                case "MDL:LEC2-330S":
                case "MDL:LEC2-640S":
                case "MDL:LEC2-330UD":
                case "MDL:LEC2-640UD":
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Is LEJ series
        /// </summary>
        /// <param name="MDLName">MDL</param>
        /// <returns>result</returns>
        private static bool IsLEJSeries(string MDLName)
        {
            // A single name. It is also the one model the LEJ parser treats as using four
            // characters per ink code.
            switch (MDLName)
            {
                case "MDL:LEJ-640":
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Is SPI series
        /// </summary>
        /// <param name="MDLName">MDL</param>
        /// <returns>result</returns>
        private static bool IsSPISeries(string MDLName)
        {
            // The trailing lowercase "i" is part of the exact match, as comparison is
            // case-sensitive.
            switch (MDLName)
            {
                case "MDL:SP-300i":
                case "MDL:SP-540i":
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Is LEF series
        /// </summary>
        /// <param name="MDLName">MDL</param>
        /// <returns>result</returns>
        private static bool IsLEFSeries(string MDLName)
        {
            // Includes LEF-300M and SF-200, which have no CARTRIDGE2HEAD entries of their own. The
            // LEF parser's PickupMDL reports them as LEF-300 and LEF2-200 so that the lookups find
            // those entries.
            switch (MDLName)
            {
                case "MDL:LEF-12":
                case "MDL:LEF-12i":
                case "MDL:LEF-20":
                case "MDL:LEF-200":
                case "MDL:LEF-300":
                case "MDL:LEF-300M":
                case "MDL:LEF2-200":
                case "MDL:SF-200":
                case "MDL:LEF2-300":
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Is VG series
        /// </summary>
        /// <param name="MDLName">MDL</param>
        /// <returns>result</returns>
        private static bool IsVGSeries(string MDLName)
        {
            // VF2-640 is routed to the VG parser along with the VG names and has its own key in
            // the VG CARTRIDGE2HEAD map.
            switch (MDLName)
            {
                case "MDL:VG-540":
                case "MDL:VG-640":
                case "MDL:VG2-540":
                case "MDL:VG2-640":
                case "MDL:VG3-540":
                case "MDL:VG3-640":
                case "MDL:VF2-640":
                    return true;
                default:
                    return false;
            }
        }
        #endregion

        #region PrinterInfo
        /// <summary>
        /// SG
        /// </summary>
        public class SGPrinterInformation : IPrinterInfo
        {
            /// <summary>
            /// All decoded fields live in this one struct value, which is held in the parser
            /// object. Packet2DeviceIDValue updates it field by field, and STATUS is replaced as a
            /// whole when the status piece has been parsed.
            /// </summary>
            private SDeviceIDValue deviceIDValue;
            /// <summary>
            /// Maps a slot number to the position whose ink code PickupInkColor reads, keyed by the
            /// model name without its prefix. Every SG model has the identity order, so slot n
            /// reads code n. A model name missing from this map makes the lookup throw
            /// KeyNotFoundException.
            /// </summary>
            private Dictionary<String, Int32[]> CARTRIDGE2HEAD = new Dictionary<String, Int32[]>()
            {
                { "SG-640", new Int32[] {0, 1, 2, 3}},
                { "SG-540", new Int32[] {0, 1, 2, 3}},
                { "SG-300", new Int32[] {0, 1, 2, 3}},
                { "SG2-640", new Int32[] {0, 1, 2, 3}},
                { "SG2-540", new Int32[] {0, 1, 2, 3}},
                { "SG2-300", new Int32[] {0, 1, 2, 3}},
                { "SG3-540", new Int32[] {0, 1, 2, 3}},
                { "SG3-300", new Int32[] {0, 1, 2, 3}},
            };
            /// <summary>
            /// Constructor
            /// </summary>
            public SGPrinterInformation()
            {
                // Seeds INKTYPE with "UNKNOWN". DeviceIDValue2InkType returns the stored INKTYPE
                // when no combination matches, so until a match this seed is what it returns.
                this.deviceIDValue.STATUS.INKTYPE = "UNKNOWN";
            }
            /// <summary>
            /// Set DeviceID
            /// </summary>
            /// <param name="printerinfo">DeviceID String</param>
            public void Packet2DeviceIDValue(String[] printerinfo)
            {
                // SG replies are read as twelve pieces in fixed order: MFG, CMD, MDL, DES, CLASS,
                // VER, the status string at index 6, then SID, MODE, FMI, LASTEVENT and
                // CAPABILITY. getDeviceIDValue strips each key up to its first colon. With fewer
                // than twelve pieces this throws partway, after the earlier fields have already
                // been overwritten.
                this.deviceIDValue.MFG = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[0]);
                this.deviceIDValue.CMD = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[1]);
                this.deviceIDValue.MDL = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[2]);
                this.deviceIDValue.DES = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[3]);
                this.deviceIDValue.CLASS = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[4]);
                this.deviceIDValue.VER = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[5]);
                // The status string is parsed before this assignment. While it is parsed,
                // deviceIDValue.STATUS still holds the previous reply's values, and
                // DeviceIDValue2InkType falls back on them.
                this.deviceIDValue.STATUS = this.DeviceIDValue2DeviceIDState(PrinterPacketAnalysis.getDeviceIDValue(printerinfo[6]));
                this.deviceIDValue.SID = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[7]);
                this.deviceIDValue.MODE = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[8]);
                this.deviceIDValue.FMI = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[9]);
                this.deviceIDValue.LASTEVENT = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[10]);
                this.deviceIDValue.CAPABILITY = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[11]);
            }
            /// <summary>
            /// Get DeviceIDValue
            /// </summary>
            /// <param name="strStatus">status partion</param>
            /// <returns>DeviceIDValue</returns>
            private SDeviceIDValue.SSTATUS DeviceIDValue2DeviceIDState(String strStatus)
            {
                // Reads the status text as consecutive records: two characters of id, two hex
                // characters giving the value length in characters, then the value. Example:
                // "0003ABC" gives id 00, count 3 and STATUSVERSION "ABC"; 7 characters are then
                // removed and the next record is read.
                int length = strStatus.Length;
                SDeviceIDValue.SSTATUS status;
                // A fresh SSTATUS is built on each call, so a field whose record is missing from
                // this reply ends up null (or 0 for OPERATINGSTATE) instead of keeping the old
                // value.
                status = new SDeviceIDValue.SSTATUS();
                while (length > 0)
                {
                    // With fewer than four characters left, Substring throws, and the exception
                    // ends the whole analysis as false.
                    String id = strStatus.Substring(0, 2);
                    // Two hex characters limit a record value to 255 characters; non-hex
                    // characters make Byte.Parse throw FormatException.
                    Byte count = Byte.Parse(strStatus.Substring(2, 2),
                        System.Globalization.NumberStyles.HexNumber);
                    // A record that claims more characters than remain stops the loop. Records
                    // already read are kept and the rest of the text is ignored. Example: with 10
                    // characters left and count 0x08, the record needs 12, so parsing stops.
                    if (count + 4 > length)
                    {
                        break;
                    }

                    // SG knows ids 00 to 0A. Unknown ids fall to default and are still skipped by
                    // their length, so the records after them are read correctly.
                    switch (id)
                    {
                        case "00":
                            status.STATUSVERSION = strStatus.Substring(4, count);
                            break;
                        case "01":
                            // Record 01 is parsed as a hex number and translated at once into a
                            // state name. Example: "20000000" gives 0x20000000, and with no bit
                            // set that comes earlier in the priority list, Operatingstate2NowState
                            // returns READY. More than eight hex digits overflow UInt32 and throw.
                            status.OPERATINGSTATE = UInt32.Parse(strStatus.Substring(4, count),
                                System.Globalization.NumberStyles.HexNumber);
                            status.NOWSTATE = PrinterPacketAnalysis.Operatingstate2NowState(status.OPERATINGSTATE);
                            break;
                        case "02":
                            status.COMMCHANNELBUSY = strStatus.Substring(4, count);
                            break;
                        case "03":
                            // Record 03 is kept raw for the per-slot lookups and also turned into
                            // a combination name.
                            status.INKTYPEARRAY = strStatus.Substring(4, count);
                            status.INKTYPE = this.DeviceIDValue2InkType(strStatus.Substring(4, count));
                            break;
                        case "04":
                            status.INKEMPTY = strStatus.Substring(4, count);
                            break;
                        case "05":
                            status.INKCAPACITY = strStatus.Substring(4, count);
                            break;
                        case "06":
                            status.INKREMAIN = strStatus.Substring(4, count);
                            break;
                        case "07":
                            status.PRINTAREAWID = strStatus.Substring(4, count);
                            break;
                        case "08":
                            status.HEATINGTEMPER = strStatus.Substring(4, count);
                            break;
                        case "09":
                            status.HEATINGCONTROL = strStatus.Substring(4, count);
                            break;
                        case "0A":
                            // SG stores record 0A here, and PickupPrintAreaLength later parses it
                            // as the length.
                            status.MEDIAREMAIN = strStatus.Substring(4, count);
                            break;
                        default:
                            break;
                    }
                    // Removes the four header characters plus the value, count + 4 characters in
                    // all; the guard above makes sure that many exist.
                    strStatus = strStatus.Remove(0, count + 4);
                    length = strStatus.Length;
                }
                return status;
            }
            /// <summary>
            /// Get InkTypeName
            /// </summary>
            /// <param name="deviceIDValue">deviceID information</param>
            /// <returns>InkTypeName</returns>
            private String InkTypeArray2InkTypeName(String deviceIDValue)
            {
                // Looks only at the first four characters of what it is given, so callers pass the
                // tail of the ink array starting at the wanted slot. Unknown codes give null; a
                // string shorter than four characters throws.
                String colorCode = deviceIDValue.Substring(0, 4);
                switch (colorCode)
                {
                    case "1000":
                    {
                        return ("TR-K");
                    }
                    case "1001":
                    {
                        return ("TR-C");
                    }
                    case "1002":
                    {
                        return ("TR-M");
                    }
                    case "1003":
                    {
                        return ("TR-Y");
                    }
                    case "1004":
                    {
                        return ("TR-Lc");
                    }
                    case "1005":
                    {
                        return ("TR-Lm");
                    }
                    case "1008":
                    {
                        return ("TR-W");
                    }
                    case "100B":
                    {
                        return ("TR-Lk");
                    }
                    case "1100":
                    {
                        return ("TE-K");
                    }
                    case "1101":
                    {
                        return ("TE-C");
                    }
                    case "1102":
                    {
                        return ("TE-M");
                    }
                    case "1103":
                    {
                        return ("TE-Y");
                    }
                    case "1200":
                    {
                        return ("TM-K");
                    }
                    case "1201":
                    {
                        return ("TM-C");
                    }
                    case "1202":
                    {
                        return ("TM-M");
                    }
                    case "1203":
                    {
                        return ("TM-Y");
                    }
                    case "1300":
                    {
                        return ("TR2-K");
                    }
                    case "1301":
                    {
                        return ("TR2-C");
                    }
                    case "1302":
                    {
                        return ("TR2-M");
                    }
                    case "1303":
                    {
                        return ("TR2-Y");
                    }
                    case "1304":
                    {
                        return ("TR2-Lc");
                    }
                    case "1305":
                    {
                        return ("TR2-Lm");
                    }
                    case "1306":
                    {
                        return ("TR2-Or");
                    }
                    case "1308":
                    {
                        return ("TR2-Wh");
                    }
                    case "130B":
                    {
                        return ("TR2-Lk");
                    }
                    case "1400":
                    {
                        return ("TE2-K");
                    }
                    case "1401":
                    {
                        return ("TE2-C");
                    }
                    case "1402":
                    {
                        return ("TE2-M");
                    }
                    case "1403":
                    {
                        return ("TE2-Y");
                    }
                    default:
                    {
                        return null;
                    }
                }
            }
            /// <summary>
            /// Get InkTypeColor
            /// </summary>
            /// <param name="deviceIDValue">deviceID information</param>
            /// <returns>InkTypeColor</returns>
            private String InkTypeArray2InkTypeColor(String deviceIDValue)
            {
                // Uses the same four-character codes as the name table but returns only a
                // two-letter colour, so codes from different families share a result; for example,
                // both 1000 and 1300 give BK.
                String colorCode = deviceIDValue.Substring(0, 4);
                switch (colorCode)
                {
                    case "1000":
                    {
                        return ("BK");
                    }
                    case "1001":
                    {
                        return ("CY");
                    }
                    case "1002":
                    {
                        return ("MG");
                    }
                    case "1003":
                    {
                        return ("YE");
                    }
                    case "1004":
                    {
                        return ("LC");
                    }
                    case "1005":
                    {
                        return ("LM");
                    }
                    case "1008":
                    {
                        return ("WH");
                    }
                    case "100B":
                    {
                        return ("LK");
                    }
                    case "1100":
                    {
                        return ("BK");
                    }
                    case "1101":
                    {
                        return ("CY");
                    }
                    case "1102":
                    {
                        return ("MG");
                    }
                    case "1103":
                    {
                        return ("YE");
                    }
                    case "1200":
                    {
                        return ("BK");
                    }
                    case "1201":
                    {
                        return ("CY");
                    }
                    case "1202":
                    {
                        return ("MG");
                    }
                    case "1203":
                    {
                        return ("YE");
                    }
                    case "1300":
                    {
                        return ("BK");
                    }
                    case "1301":
                    {
                        return ("CY");
                    }
                    case "1302":
                    {
                        return ("MG");
                    }
                    case "1303":
                    {
                        return ("YE");
                    }
                    case "1304":
                    {
                        return ("LC");
                    }
                    case "1305":
                    {
                        return ("LM");
                    }
                    case "1306":
                    {
                        return ("OR");
                    }
                    case "1308":
                    {
                        return ("WH");
                    }
                    case "130B":
                    {
                        return ("LK");
                    }
                    case "1400":
                    {
                        return ("BK");
                    }
                    case "1401":
                    {
                        return ("CY");
                    }
                    case "1402":
                    {
                        return ("MG");
                    }
                    case "1403":
                    {
                        return ("YE");
                    }
                    default:
                    {
                        return null;
                    }
                }
            }
            /// <summary>
            /// Get InkType
            /// </summary>
            /// <param name="InkTypeArray">InkTypeArray</param>
            /// <returns>InkType</returns>
            private String DeviceIDValue2InkType(String InkTypeArray)
            {
                // Builds a comma-joined list of names, four characters per code, then matches the
                // whole list against known sets. Example: "1001100210031000" gives
                // "TR-C,TR-M,TR-Y,TR-K" and so "TR 4C". An unknown code adds nothing between its
                // commas, because concatenating null adds an empty string, so such a list matches
                // no case.
                int Length = InkTypeArray.Length;
                String InkTypeArrayName = "";
                // Leftover characters fewer than four at the end are dropped without a name.
                while (Length >= 4)
                {
                    InkTypeArrayName += this.InkTypeArray2InkTypeName(InkTypeArray.Substring(0, 4));
                    InkTypeArray = InkTypeArray.Remove(0, 4);
                    Length = InkTypeArray.Length;
                    // A comma is added only when another full code follows, so the list never ends
                    // with a comma.
                    if (Length >= 4) 
                    {
                        InkTypeArrayName += ",";
                    }
                }
                // Only exact four-code lists in C, M, Y, K order match; any other order or count
                // falls to default.
                switch (InkTypeArrayName)
                {
                    case "TR-C,TR-M,TR-Y,TR-K":
                        {
                            return ("TR 4C");
                        }
                    case "TE-C,TE-M,TE-Y,TE-K":
                        {
                            return ("TE 4C");
                        }
                    case "TM-C,TM-M,TM-Y,TM-K":
                        {
                            return ("TM 4C");
                        }
                    case "TR2-C,TR2-M,TR2-Y,TR2-K":
                        {
                            return ("TR2 4C");
                        }
                    case "TE2-C,TE2-M,TE2-Y,TE2-K":
                        {
                            return ("TE2 4C");
                        }
                    default:
                        {
                            // Returns the INKTYPE already stored from the previous reply, or the
                            // constructor's "UNKNOWN", because the new status has not been
                            // assigned yet while this runs.
                            return this.deviceIDValue.STATUS.INKTYPE;
                        }
                }
            }

            #region IPrinterInfo 멤버
            /// <summary>
            /// Pickup MFG
            /// </summary>
            /// <returns>MFG</returns>
            public String PickupMFG()
            {
                return this.deviceIDValue.MFG;
            }
            /// <summary>
            /// Pickup CMD
            /// </summary>
            /// <returns>CMD</returns>
            public String PickupCMD()
            {
                return this.deviceIDValue.CMD;
            }
            /// <summary>
            /// Pickup MDL
            /// </summary>
            /// <returns>MDL</returns>
            public String PickupMDL()
            {
                // The stored MDL has no "MDL:" prefix, which is the form the CARTRIDGE2HEAD keys
                // use.
                return this.deviceIDValue.MDL;
            }
            /// <summary>
            /// Pickup DES
            /// </summary>
            /// <returns>DES</returns>
            public String PickupDES()
            {
                return this.deviceIDValue.DES;
            }
            /// <summary>
            /// Pickup CLASS
            /// </summary>
            /// <returns>CLASS</returns>
            public String PickupCLASS()
            {
                return this.deviceIDValue.CLASS;
            }
            /// <summary>
            /// Pickup VER
            /// </summary>
            /// <returns>VER</returns>
            public String PickupVER()
            {
                return this.deviceIDValue.VER;
            }
            /// <summary>
            /// Pickup SID
            /// </summary>
            /// <returns>SID</returns>
            public String PickupSID()
            {
                return this.deviceIDValue.SID;
            }
            /// <summary>
            /// Pickup MODE
            /// </summary>
            /// <returns>MODE</returns>
            public String PickupMODE()
            {
                return this.deviceIDValue.MODE;
            }
            /// <summary>
            /// Pickup FMI
            /// </summary>
            /// <returns>FMI</returns>
            public String PickupFMI()
            {
                return this.deviceIDValue.FMI;
            }
            /// <summary>
            /// Pickup LASTEVENT
            /// </summary>
            /// <returns>LASTEVENT</returns>
            public String PickupLastEvent()
            {
                return this.deviceIDValue.LASTEVENT;
            }
            /// <summary>
            /// Pickup CAPABILITY
            /// </summary>
            /// <returns>CAPABILITY</returns>
            public String PickupCAPABILITY()
            {
                return this.deviceIDValue.CAPABILITY;
            }
            /// <summary>
            /// Pickup STATUSVERSION
            /// </summary>
            /// <returns>STATUSVERSION</returns>
            public String PickupStatusVersion()
            {
                return this.deviceIDValue.STATUS.STATUSVERSION;
            }
            /// <summary>
            /// Pickup OPERATINGSTATE
            /// </summary>
            /// <returns>OPERATINGSTATE</returns>
            public UInt32 PickupOperationgState()
            {
                return this.deviceIDValue.STATUS.OPERATINGSTATE;
            }
            /// <summary>
            /// Pickup NOWSTATE
            /// </summary>
            /// <returns>NOWSTATE</returns>
            public String PickupNowState()
            {
                return this.deviceIDValue.STATUS.NOWSTATE;
            }
            /// <summary>
            /// Pickup IsReady
            /// </summary>
            /// <returns>IsReady</returns>
            public Boolean PickupIsReady()
            {
                // Readiness is judged by one bit only: true whenever bit 0x40000000 of the state
                // is clear. Example: 0x20000000 gives true and 0x40000000 gives false; a reply
                // without record 01 leaves the state at 0, which also gives true.
                return (this.deviceIDValue.STATUS.OPERATINGSTATE & 0x40000000) == 0;
            }
            /// <summary>
            /// Pickup COMMCHANNELBUSY
            /// </summary>
            /// <returns>COMMCHANNELBUSY</returns>
            public String PickupComandChannelBusy()
            {
                return this.deviceIDValue.STATUS.COMMCHANNELBUSY;
            }
            /// <summary>
            /// Pickup INKTYPE
            /// </summary>
            /// <returns>INKTYPE</returns>
            public String PickupInkType()
            {
                return this.deviceIDValue.STATUS.INKTYPE;
            }
            /// <summary>
            /// Pickup SlotNum
            /// </summary>
            /// <returns>SlotNum</returns>
            public int PickupSlotNum()
            {
                // One slot per four characters of the raw ink array; for example, 16 characters
                // give 4 slots and 15 give 3. Record 03 must have been read, as Length is taken on
                // it.
                return (this.deviceIDValue.STATUS.INKTYPEARRAY.Length / 4);
            }
            /// <summary>
            /// Pickup InkName
            /// </summary>
            /// <param name="slot">Slot Number</param>
            /// <returns>InkName</returns>
            public String PickupInkName(int slot)
            {
                if (slot >= PickupSlotNum())
                {
                    return null;
                }
                // Slot n starts at character n*4, and the name table reads only the first four
                // characters of that tail. Unlike PickupInkColor, the slot is not remapped here.
                return this.InkTypeArray2InkTypeName(this.deviceIDValue.STATUS.INKTYPEARRAY.Substring(slot * 4));
            }
            /// <summary>
            /// Pickup InkColor
            /// </summary>
            /// <param name="slot">Slot Number</param>
            /// <returns>InkColor</returns>
            public String PickupInkColor(int slot)
            {
                if (slot >= PickupSlotNum())
                {
                    return null;
                }
                // The colour lookup remaps the slot through CARTRIDGE2HEAD for the current model
                // name. With SG's identity order, slot 2 reads characters 8 to 11.
                return this.InkTypeArray2InkTypeColor(this.deviceIDValue.STATUS.INKTYPEARRAY.Substring(CARTRIDGE2HEAD[PickupMDL()][slot] * 4));
            }
            /// <summary>
            /// Pickup Now State on Ink Ends Cartridge
            /// </summary>
            /// <returns>Ink Ends Cartridge State</returns>
            public String PickupInkEmpty()
            {
                return this.deviceIDValue.STATUS.INKEMPTY;
            }
            /// <summary>
            /// Pickup InkCapacity
            /// </summary>
            /// <param name="slot">Slot Number</param>
            /// <returns>InkCapacity</returns>
            public UInt16 PickupInkCapacity(int slot)
            {
                if (slot >= PickupSlotNum())
                {
                    return 0xFFFF;
                }
                // Capacity is four hex characters per slot in record 05. Example: slot 1 reads
                // characters 4 to 7, and "03E8" gives 1000. The record must hold at least (slot +
                // 1) * 4 characters.
                return UInt16.Parse(this.deviceIDValue.STATUS.INKCAPACITY.Substring(slot * 4, 4),
                    System.Globalization.NumberStyles.HexNumber);
            }
            /// <summary>
            /// Pickup InkRemain
            /// </summary>
            /// <param name="slot">Slot Number</param>
            /// <returns>InkRemain</returns>
            public UInt16 PickupInkRemain(int slot)
            {
                if(slot >= PickupSlotNum())
                {
                    return 0xFFFF;
                }
                // Same layout as capacity, but read from record 06; for example, "01F4" at slot 0
                // gives 500.
                return UInt16.Parse(this.deviceIDValue.STATUS.INKREMAIN.Substring(slot * 4, 4),
                    System.Globalization.NumberStyles.HexNumber);
            }
            /// <summary>
            /// Pickup PrintAreaLength
            /// </summary>
            /// <returns>PrintAreaLength</returns>
            public Double PickupPrintAreaLength()
            {
                // SG's length is the whole of record 0A read as one hex number, unscaled.
                // UInt16.Parse accepts up to FFFF and throws if the record was absent.
                Double length = UInt16.Parse(this.deviceIDValue.STATUS.MEDIAREMAIN,
                    System.Globalization.NumberStyles.HexNumber);
                return length;
            }
            /// <summary>
            /// Pickup PrintAreaWidth
            /// </summary>
            /// <returns>PrintAreaWidth</returns>
            public Double PickupPrintAreaWidth()
            {
                // Width is record 07 read as one hex number, unscaled; for example, "0640" gives
                // 1600.
                Double width = UInt16.Parse(this.deviceIDValue.STATUS.PRINTAREAWID,
                    System.Globalization.NumberStyles.HexNumber);
                return width;
            }
            /// <summary>
            /// Pickup HEATINGTEMPERTURE
            /// </summary>
            /// <returns>HEATINGTEMPERTURE</returns>
            public String PickupHeatingTemperture()
            {
                return this.deviceIDValue.STATUS.HEATINGTEMPER;
            }
            /// <summary>
            /// Pickup HEATINGCONTROL
            /// </summary>
            /// <returns>HEATINGCONTROL</returns>
            public String PickupHeatingControl()
            {
                return this.deviceIDValue.STATUS.HEATINGCONTROL;
            }
            /// <summary>
            /// Pickup CONTROLINFO
            /// </summary>
            /// <returns>CONTROLINFO</returns>
            public String PickupControlInfo()
            {
                // SG's status parser has no FF record, so there is no control info to return.
                return null;
            }
            #endregion
            /// <summary>
            /// SDeviceIDValue Structure
            /// </summary>
            private struct SDeviceIDValue
            {
                /// <summary>
                /// The fields are filled by position in Packet2DeviceIDValue, not by matching key
                /// names, so a reordered reply would land in the wrong fields.
                /// </summary>
                public String MFG;
                public String CMD;
                public String MDL;
                public String DES;
                public String CLASS;
                public String VER;
                public SSTATUS STATUS;
                public String SID;
                public String MODE;
                public String FMI;
                public String LASTEVENT;
                public String CAPABILITY;
                
                /// <summary>
                /// Holds the status records as raw strings, except OPERATINGSTATE, which is parsed
                /// to a number, and NOWSTATE and INKTYPE, which are derived from other records.
                /// </summary>
                public struct SSTATUS
                {
                    public String STATUSVERSION;
                    public UInt32 OPERATINGSTATE;
                    public String NOWSTATE;
                    public String COMMCHANNELBUSY;
                    public String INKTYPE;
                    public String INKTYPEARRAY;
                    public String INKEMPTY;
                    public String INKCAPACITY;
                    public String INKREMAIN;
                    public String PRINTAREAWID;
                    public String HEATINGTEMPER;
                    public String HEATINGCONTROL;
                    public String MEDIAREMAIN;
                }
            }
        }
        /// <summary>
        /// LECPrinterInformation
        /// </summary>
        private class LECPrinterInformation : IPrinterInfo
        {
            /// <summary>
            /// Same flow as the SG parser, but for a ten-piece reply and two-character ink codes.
            /// LEC-330 and LEC-540 spread each code over four characters, which the ink-type
            /// builder, PickupSlotNum, PickupInkName and PickupInkColor handle with model checks.
            /// </summary>
            private SDeviceIDValue deviceIDValue;
            /// <summary>
            /// Every LEC model uses the identity order over six slots, so slot n reads code n.
            /// </summary>
            private Dictionary<String, Int32[]> CARTRIDGE2HEAD = new Dictionary<String, Int32[]>()
            {
                { "LEC-300", new Int32[] {0, 1, 2, 3, 4, 5}},
                { "LEC-300A", new Int32[] {0, 1, 2, 3, 4, 5}},
                { "LEC-330", new Int32[] {0, 1, 2, 3, 4, 5}},
                { "LEC-540", new Int32[] {0, 1, 2, 3, 4, 5}},
            };
            /// <summary>
            /// Constructor
            /// </summary>
            public LECPrinterInformation()
            {
                // Same "UNKNOWN" seed as the other parsers, returned by the ink-type builder until
                // a combination matches.
                this.deviceIDValue.STATUS.INKTYPE = "UNKNOWN";
            }
            /// <summary>
            /// Set DeviceID
            /// </summary>
            /// <param name="printerinfo">DeviceID String</param>
            public void Packet2DeviceIDValue(String[] printerinfo)
            {
                // Ten pieces: MFG, CMD, MDL, CLASS, VER, the status at index 5, SN, FMI, LASTEVENT
                // and NIF; there is no DES or MODE piece. MDL must be assigned before the status
                // is parsed, because DeviceIDValue2InkType calls PickupMDL to choose the code
                // stride.
                this.deviceIDValue.MFG = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[0]);
                this.deviceIDValue.CMD = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[1]);
                this.deviceIDValue.MDL = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[2]);
                this.deviceIDValue.CLASS = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[3]);
                this.deviceIDValue.VER = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[4]);
                // The status is at index 5 here, one place earlier than in the SG layout, since
                // there is no DES piece.
                this.deviceIDValue.STATUS = this.DeviceIDValue2DeviceIDState(PrinterPacketAnalysis.getDeviceIDValue(printerinfo[5]));
                this.deviceIDValue.SN = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[6]);
                this.deviceIDValue.FMI = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[7]);
                this.deviceIDValue.LASTEVENT = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[8]);
                this.deviceIDValue.NIF = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[9]);
            }
            /// <summary>
            /// Get DeviceIDValue
            /// </summary>
            /// <param name="strStatus">status partion</param>
            /// <returns>DeviceIDValue</returns>
            private SDeviceIDValue.SSTATUS DeviceIDValue2DeviceIDState(String strStatus)
            {
                // Same record walk as the SG parser. LEC knows ids 00 to 07, 0A and FF, and skips
                // any other id, including 08 and 09, by its length.
                int length = strStatus.Length;
                SDeviceIDValue.SSTATUS status;
                status = new SDeviceIDValue.SSTATUS();
                while (length > 0)
                {
                    String id = strStatus.Substring(0, 2);
                    Byte count = Byte.Parse(strStatus.Substring(2, 2),
                        System.Globalization.NumberStyles.HexNumber);
                    // A record longer than the remaining text ends the walk; the fields already
                    // filled are returned as they are.
                    if (count + 4 > length)
                    {
                        break;
                    }

                    switch (id)
                    {
                        case "00":
                            status.STATUSVERSION = strStatus.Substring(4, count);
                            break;
                        case "01":
                            status.OPERATINGSTATE = UInt32.Parse(strStatus.Substring(4, count),
                                System.Globalization.NumberStyles.HexNumber);
                            status.NOWSTATE = PrinterPacketAnalysis.Operatingstate2NowState(status.OPERATINGSTATE);
                            break;
                        case "02":
                            status.COMMCHANNELBUSY = strStatus.Substring(4, count);
                            break;
                        case "03":
                            status.INKTYPEARRAY = strStatus.Substring(4, count);
                            // The combination name depends on PickupMDL, which at this point reads
                            // the MDL stored earlier in the same Packet2DeviceIDValue call.
                            status.INKTYPE = this.DeviceIDValue2InkType(strStatus.Substring(4, count));
                            break;
                        case "04":
                            status.INKEMPTY = strStatus.Substring(4, count);
                            break;
                        case "05":
                            status.INKCAPACITY = strStatus.Substring(4, count);
                            break;
                        case "06":
                            status.INKREMAIN = strStatus.Substring(4, count);
                            break;
                        case "07":
                            status.PRINTAREAWID = strStatus.Substring(4, count);
                            break;
                        case "0A":
                            status.MEDIAREMAIN = strStatus.Substring(4, count);
                            break;
                        case "FF":
                            // Record FF is stored raw and comes back through PickupControlInfo.
                            status.CONTROLINFO = strStatus.Substring(4, count);
                            break;
                        default:
                            break;
                    }
                    // Drops this record's header and value so the next record begins at character
                    // 0.
                    strStatus = strStatus.Remove(0, count + 4);
                    length = strStatus.Length;
                }
                return status;
            }
            /// <summary>
            /// Get InkTypeName
            /// </summary>
            /// <param name="deviceIDValue">deviceID information</param>
            /// <returns>InkTypeName</returns>
            private String InkTypeArray2InkTypeName(String deviceIDValue)
            {
                // Reads a two-character code. For the four-character stride the caller slices at
                // slot*4, so only the first two characters of each group reach this table.
                String colorCode = deviceIDValue.Substring(0, 2);
                switch (colorCode)
                {
                    case "90":
                    {
                        return ("ECO-K");
                    }
                    case "91":
                    {
                        return ("ECO-C");
                    }
                    case "92":
                    {
                        return ("ECO-M");
                    }
                    case "93":
                    {
                        return ("ECO-Y");
                    }
                    case "98":
                    {
                        return ("ECO-W");
                    }
                    case "99":
                    {
                        return ("ECO-Gl");
                    }
                    case "9D":
                    {
                        return ("ECO-Pr");
                    }
                    case "D0":
                    {
                        return ("ECO4-K");
                    }
                    case "D1":
                    {
                        return ("ECO4-C");
                    }
                    case "D2":
                    {
                        return ("ECO4-M");
                    }
                    case "D3":
                    {
                        return ("ECO4-Y");
                    }
                    case "D8":
                    {
                        return ("ECO4-W");
                    }
                    case "D9":
                    {
                        return ("ECO4-Gl");
                    }
                    case "E0":
                    {
                        return ("ECO3-K");
                    }
                    case "E1":
                    {
                        return ("ECO3-C");
                    }
                    case "E2":
                    {
                        return ("ECO3-M");
                    }
                    case "E3":
                    {
                        return ("ECO3-Y");
                    }
                    case "E8":
                    {
                        return ("ECO3-W");
                    }
                    case "E9":
                    {
                        return ("ECO3-Gl");
                    }
                    default:
                    {
                        return null;
                    }
                }
            }
            /// <summary>
            /// Get InkTypeColor
            /// </summary>
            /// <param name="deviceIDValue">deviceID information</param>
            /// <returns>InkTypeColor</returns>
            private String InkTypeArray2InkTypeColor(String deviceIDValue)
            {
                // Several code families share a colour; for example, 90, D0 and E0 all give BK.
                String colorCode = deviceIDValue.Substring(0, 2);
                switch (colorCode)
                {
                    case "90":
                    {
                        return ("BK");
                    }
                    case "91":
                    {
                        return ("CY");
                    }
                    case "92":
                    {
                        return ("MG");
                    }
                    case "93":
                    {
                        return ("YE");
                    }
                    case "98":
                    {
                        return ("WH");
                    }
                    case "99":
                    {
                        return ("GL");
                    }
                    case "9D":
                    {
                        return ("PR");
                    }
                    case "D0":
                    {
                        return ("BK");
                    }
                    case "D1":
                    {
                        return ("CY");
                    }
                    case "D2":
                    {
                        return ("MG");
                    }
                    case "D3":
                    {
                        return ("YE");
                    }
                    case "D8":
                    {
                        return ("WH");
                    }
                    case "D9":
                    {
                        return ("GL");
                    }
                    case "E0":
                    {
                        return ("BK");
                    }
                    case "E1":
                    {
                        return ("CY");
                    }
                    case "E2":
                    {
                        return ("MG");
                    }
                    case "E3":
                    {
                        return ("YE");
                    }
                    case "E8":
                    {
                        return ("WH");
                    }
                    case "E9":
                    {
                        return ("GL");
                    }
                    default:
                    {
                        return null;
                    }
                }
            }
            /// <summary>
            /// Get InkType
            /// </summary>
            /// <param name="InkTypeArray">InkTypeArray</param>
            /// <returns>InkType</returns>
            private String DeviceIDValue2InkType(String InkTypeArray)
            {
                // Reads two characters per code. For LEC-330 and LEC-540 it then drops two more,
                // so each code occupies four. Example for LEC-330: in "91XX92XX" the codes 91 and
                // 92 give ECO-C and ECO-M, and each XX pair is skipped.
                int Length = InkTypeArray.Length;
                String InkTypeArrayName = "";
                while (Length >= 2)
                {
                    InkTypeArrayName += this.InkTypeArray2InkTypeName(InkTypeArray.Substring(0, 2));
                    InkTypeArray = InkTypeArray.Remove(0, 2);
                    // For these two models the array must hold whole four-character groups; a
                    // final group with fewer than two characters after the code makes Remove
                    // throw.
                    if ((PickupMDL() == "LEC-330") || (PickupMDL() == "LEC-540"))
                    {
                        InkTypeArray = InkTypeArray.Remove(0, 2);
                    }
                    Length = InkTypeArray.Length;
                    // Comma only when at least one more code remains.
                    if (Length >= 2) 
                    {
                        InkTypeArrayName += ",";
                    }
                }
                // Matches six-code lists in C, M, Y, K order followed by two further inks. The
                // ECO4 list with Pr names "ECO-Pr" because the name table has no ECO4 code for Pr.
                switch (InkTypeArrayName)
                {
                    case "ECO-C,ECO-M,ECO-Y,ECO-K,ECO-W,ECO-W":
                    {
                        return ("ECO-UV CMYKWW");
                    }
                    case "ECO-C,ECO-M,ECO-Y,ECO-K,ECO-Pr,ECO-W":
                    {
                        return ("ECO-UV CMYKPrW");
                    }
                    case "ECO-C,ECO-M,ECO-Y,ECO-K,ECO-Gl,ECO-W":
                    {
                        return ("ECO-UV CMYKGlW");
                    }
                    case "ECO3-C,ECO3-M,ECO3-Y,ECO3-K,ECO3-W,ECO3-W":
                    {
                        return ("ECO-UV3 CMYKWW");
                    }
                    case "ECO3-C,ECO3-M,ECO3-Y,ECO3-K,ECO3-Pr,ECO3-W":
                    {
                        return ("ECO-UV3 CMYKPrW");
                    }
                    case "ECO3-C,ECO3-M,ECO3-Y,ECO3-K,ECO3-Gl,ECO3-W":
                    {
                        return ("ECO-UV3 CMYKGlW");
                    }
                    case "ECO4-C,ECO4-M,ECO4-Y,ECO4-K,ECO4-W,ECO4-W":
                    {
                        return ("ECO-UV4 CMYKWW");
                    }
                    case "ECO4-C,ECO4-M,ECO4-Y,ECO4-K,ECO-Pr,ECO4-W":
                    {
                        return ("ECO-UV4 CMYKPrW");
                    }
                    case "ECO4-C,ECO4-M,ECO4-Y,ECO4-K,ECO4-Gl,ECO4-W":
                    {
                        return ("ECO-UV4 CMYKGlW");
                    }
                    default:
                    {
                        // Falls back to the INKTYPE stored from the previous reply, as in the
                        // other parsers.
                        return this.deviceIDValue.STATUS.INKTYPE;
                    }
                }
            }
            #region IPrinterInfo 멤버
            /// <summary>
            /// Pickup MFG
            /// </summary>
            /// <returns>MFG</returns>
            public String PickupMFG()
            {
                return this.deviceIDValue.MFG;
            }
            /// <summary>
            /// Pickup CMD
            /// </summary>
            /// <returns>CMD</returns>
            public String PickupCMD()
            {
                return this.deviceIDValue.CMD;
            }
            /// <summary>
            /// Pickup MDL
            /// </summary>
            /// <returns>MDL</returns>
            public String PickupMDL()
            {
                // Stored without the "MDL:" prefix; the LEC-330 and LEC-540 checks in this class
                // compare against that form.
                return this.deviceIDValue.MDL;
            }
            /// <summary>
            /// Pickup DES
            /// </summary>
            /// <returns>DES</returns>
            public String PickupDES()
            {
                // The LEC layout has no DES piece.
                return null;
            }
            /// <summary>
            /// Pickup CLASS
            /// </summary>
            /// <returns>CLASS</returns>
            public String PickupCLASS()
            {
                return this.deviceIDValue.CLASS;
            }
            /// <summary>
            /// Pickup VER
            /// </summary>
            /// <returns>VER</returns>
            public String PickupVER()
            {
                return this.deviceIDValue.VER;
            }
            /// <summary>
            /// Pickup SID
            /// </summary>
            /// <returns>SID</returns>
            public String PickupSID()
            {
                // The SN piece, at index 6, is what this series returns as SID.
                return this.deviceIDValue.SN;
            }
            /// <summary>
            /// Pickup MODE
            /// </summary>
            /// <returns>MODE</returns>
            public String PickupMODE()
            {
                // The LEC layout has no MODE piece, so a fixed value is returned.
                return "APPLICATION";
            }
            /// <summary>
            /// Pickup FMI
            /// </summary>
            /// <returns>FMI</returns>
            public String PickupFMI()
            {
                return this.deviceIDValue.FMI;
            }
            /// <summary>
            /// Pickup LASTEVENT
            /// </summary>
            /// <returns>LASTEVENT</returns>
            public String PickupLastEvent()
            {
                return this.deviceIDValue.LASTEVENT;
            }
            /// <summary>
            /// Pickup CAPABILITY
            /// </summary>
            /// <returns>CAPABILITY</returns>
            public String PickupCAPABILITY()
            {
                // The NIF piece, at index 9, is what this series returns as CAPABILITY.
                return this.deviceIDValue.NIF;
            }
            /// <summary>
            /// Pickup STATUSVERSION
            /// </summary>
            /// <returns>STATUSVERSION</returns>
            public String PickupStatusVersion()
            {
                return this.deviceIDValue.STATUS.STATUSVERSION;
            }
            /// <summary>
            /// Pickup OPERATINGSTATE
            /// </summary>
            /// <returns>OPERATINGSTATE</returns>
            public UInt32 PickupOperationgState()
            {
                return this.deviceIDValue.STATUS.OPERATINGSTATE;
            }
            /// <summary>
            /// Pickup NOWSTATE
            /// </summary>
            /// <returns>NOWSTATE</returns>
            public String PickupNowState()
            {
                return this.deviceIDValue.STATUS.NOWSTATE;
            }
            /// <summary>
            /// Pickup IsReady
            /// </summary>
            /// <returns>IsReady</returns>
            public Boolean PickupIsReady()
            {
                // Same single-bit readiness test as the other parsers.
                return (this.deviceIDValue.STATUS.OPERATINGSTATE & 0x40000000) == 0;
            }
            /// <summary>
            /// Pickup COMMCHANNELBUSY
            /// </summary>
            /// <returns>COMMCHANNELBUSY</returns>
            public String PickupComandChannelBusy()
            {
                return this.deviceIDValue.STATUS.COMMCHANNELBUSY;
            }
            /// <summary>
            /// Pickup INKTYPE
            /// </summary>
            /// <returns>INKTYPE</returns>
            public String PickupInkType()
            {
                return this.deviceIDValue.STATUS.INKTYPE;
            }
            /// <summary>
            /// Pickup SlotNum
            /// </summary>
            /// <returns>SlotNum</returns>
            public int PickupSlotNum()
            {
                // LEC-330 and LEC-540 are fixed at six slots, whatever the array length. Other LEC
                // models count two characters per slot; for example, 12 characters give 6.
                if(PickupMDL() == "LEC-330")
                {
                    return 6;
                }
                if(PickupMDL() == "LEC-540")
                {
                    return 6;
                }
                // Record 03 must have been read for the other LEC models, as its Length is used.
                return (this.deviceIDValue.STATUS.INKTYPEARRAY.Length / 2);
            }
            /// <summary>
            /// Pickup InkName
            /// </summary>
            /// <param name="slot">Slot Number</param>
            /// <returns>InkName</returns>
            public String PickupInkName(int slot)
            {
                if (slot >= PickupSlotNum())
                {
                    return null;
                }
                if((PickupMDL() == "LEC-330") || (PickupMDL() == "LEC-540"))
                {
                    // With the four-character stride, slot n starts at n*4 and the name table
                    // reads the first two characters; for example, slot 3 starts at character 12.
                    return this.InkTypeArray2InkTypeName(this.deviceIDValue.STATUS.INKTYPEARRAY.Substring(slot * 4));
                }
                // Other LEC models use two characters per slot, so slot 3 starts at character 6.
                return this.InkTypeArray2InkTypeName(this.deviceIDValue.STATUS.INKTYPEARRAY.Substring(slot * 2));
            }
            /// <summary>
            /// Pickup InkColor
            /// </summary>
            /// <param name="slot">Slot Number</param>
            /// <returns>InkColor</returns>
            public String PickupInkColor(int slot)
            {
                if (slot >= PickupSlotNum())
                {
                    return null;
                }
                if((PickupMDL() == "LEC-330") || (PickupMDL() == "LEC-540"))
                {
                    // CARTRIDGE2HEAD is the identity order for LEC, so the remap leaves the slot
                    // unchanged; the stride matches the one used for names.
                    return this.InkTypeArray2InkTypeColor(this.deviceIDValue.STATUS.INKTYPEARRAY.Substring(CARTRIDGE2HEAD[PickupMDL()][slot] * 4));
                }
                return this.InkTypeArray2InkTypeColor(this.deviceIDValue.STATUS.INKTYPEARRAY.Substring(CARTRIDGE2HEAD[PickupMDL()][slot] * 2));
            }
            /// <summary>
            /// Pickup Now State on Ink Ends Cartridge
            /// </summary>
            /// <returns>Ink Ends Cartridge State</returns>
            public String PickupInkEmpty()
            {
                return this.deviceIDValue.STATUS.INKEMPTY;
            }
            /// <summary>
            /// Pickup InkCapacity
            /// </summary>
            /// <param name="slot">Slot Number</param>
            /// <returns>InkCapacity</returns>
            public UInt16 PickupInkCapacity(int slot)
            {
                if (slot >= PickupSlotNum())
                {
                    return 0xFFFF;
                }
                // Capacity and remain always use four hex characters per slot, even though the ink
                // codes here are two characters wide.
                return UInt16.Parse(this.deviceIDValue.STATUS.INKCAPACITY.Substring(slot * 4, 4),
                    System.Globalization.NumberStyles.HexNumber);
            }
            /// <summary>
            /// Pickup InkRemain
            /// </summary>
            /// <param name="slot">Slot Number</param>
            /// <returns>InkRemain</returns>
            public UInt16 PickupInkRemain(int slot)
            {
                if(slot >= PickupSlotNum())
                {
                    return 0xFFFF;
                }
                // Record 06, read at the same four-character positions as capacity.
                return UInt16.Parse(this.deviceIDValue.STATUS.INKREMAIN.Substring(slot * 4, 4),
                    System.Globalization.NumberStyles.HexNumber);
            }
            /// <summary>
            /// Pickup PrintAreaLength
            /// </summary>
            /// <returns>PrintAreaLength</returns>
            public Double PickupPrintAreaLength()
            {
                // Record 0A read whole as hex and unscaled, as in the SG parser.
                Double length = UInt16.Parse(this.deviceIDValue.STATUS.MEDIAREMAIN,
                    System.Globalization.NumberStyles.HexNumber);
                return length;
            }
            /// <summary>
            /// Pickup PrintAreaWidth
            /// </summary>
            /// <returns>PrintAreaWidth</returns>
            public Double PickupPrintAreaWidth()
            {
                Double width = UInt16.Parse(this.deviceIDValue.STATUS.PRINTAREAWID,
                    System.Globalization.NumberStyles.HexNumber);
                return width;
            }
            /// <summary>
            /// Pickup HEATINGTEMPERTURE
            /// </summary>
            /// <returns>HEATINGTEMPERTURE</returns>
            public String PickupHeatingTemperture()
            {
                // LEC parses no 08 or 09 records, so both heating methods return null.
                return null;
            }
            /// <summary>
            /// Pickup HEATINGCONTROL
            /// </summary>
            /// <returns>HEATINGCONTROL</returns>
            public String PickupHeatingControl()
            {
                return null;
            }
            /// <summary>
            /// Pickup CONTROLINFO
            /// </summary>
            /// <returns>CONTROLINFO</returns>
            public String PickupControlInfo()
            {
                // Raw text of record FF, or null if the reply had none.
                return this.deviceIDValue.STATUS.CONTROLINFO;
            }
            #endregion
            /// <summary>
            /// SDeviceIDValue Structure
            /// </summary>
            private struct SDeviceIDValue
            {
                /// <summary>
                /// Ten fields matching the ten-piece layout; SN and NIF stand where other layouts
                /// have SID and CAPABILITY.
                /// </summary>
                public String MFG;
                public String CMD;
                public String MDL;
                public String CLASS;
                public String VER;
                public SSTATUS STATUS;
                public String SN;
                public String FMI;
                public String LASTEVENT;
                public String NIF;

                public struct SSTATUS
                {
                    public String STATUSVERSION;
                    public UInt32 OPERATINGSTATE;
                    public String NOWSTATE;
                    public String COMMCHANNELBUSY;
                    public String INKTYPE;
                    public String INKTYPEARRAY;
                    public String INKEMPTY;
                    public String INKCAPACITY;
                    public String INKREMAIN;
                    public String PRINTAREAWID;
                    public String MEDIAREMAIN;
                    public String CONTROLINFO;
                }
            }
        }
        /// <summary>
        /// LEC2PrinterInformation
        /// </summary>
        private class LEC2PrinterInformation : IPrinterInfo
        {
            /// <summary>
            /// Uses the twelve-piece layout like SG, four-character ink codes and a non-identity
            /// slot order for colours. DES is parsed into the struct, but PickupDES returns null.
            /// </summary>
            private SDeviceIDValue deviceIDValue;
            /// <summary>
            /// Every LEC2 model shares one order of eight positions. Example: slot 0 reads code 6
            /// (characters 24 to 27), slot 1 reads code 1, and slot 6 reads code 0.
            /// </summary>
            private Dictionary<String, Int32[]> CARTRIDGE2HEAD = new Dictionary<String, Int32[]>()
            {
                { "LEC2-300", new Int32[] {6, 1, 5, 2, 3, 4, 0, 7}},
                { "LEC2-330", new Int32[] {6, 1, 5, 2, 3, 4, 0, 7}},
                { "LEC2-640", new Int32[] {6, 1, 5, 2, 3, 4, 0, 7}},
                { "LEC2-300S", new Int32[] {6, 1, 5, 2, 3, 4, 0, 7}},
                { "LEC2-330S", new Int32[] {6, 1, 5, 2, 3, 4, 0, 7}},
                { "LEC2-640S", new Int32[] {6, 1, 5, 2, 3, 4, 0, 7}},
                { "LEC2-330UD", new Int32[] {6, 1, 5, 2, 3, 4, 0, 7}},
                { "LEC2-640UD", new Int32[] {6, 1, 5, 2, 3, 4, 0, 7}},
            };
            /// <summary>
            /// Constructor
            /// </summary>
            public LEC2PrinterInformation()
            {
                // Seed returned by the ink-type builder until a combination matches.
                this.deviceIDValue.STATUS.INKTYPE = "UNKNOWN";
            }
            /// <summary>
            /// Set DeviceID
            /// </summary>
            /// <param name="printerinfo">DeviceID String</param>
            public void Packet2DeviceIDValue(String[] printerinfo)
            {
                // Same twelve-piece order as SG: MFG, CMD, MDL, DES, CLASS, VER, the status at
                // index 6, SID, MODE, FMI, LASTEVENT and CAPABILITY.
                this.deviceIDValue.MFG = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[0]);
                this.deviceIDValue.CMD = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[1]);
                this.deviceIDValue.MDL = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[2]);
                this.deviceIDValue.DES = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[3]);
                this.deviceIDValue.CLASS = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[4]);
                this.deviceIDValue.VER = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[5]);
                this.deviceIDValue.STATUS = this.DeviceIDValue2DeviceIDState(PrinterPacketAnalysis.getDeviceIDValue(printerinfo[6]));
                this.deviceIDValue.SID = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[7]);
                this.deviceIDValue.MODE = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[8]);
                this.deviceIDValue.FMI = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[9]);
                this.deviceIDValue.LASTEVENT = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[10]);
                this.deviceIDValue.CAPABILITY = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[11]);
            }
            /// <summary>
            /// Get DeviceIDValue
            /// </summary>
            /// <param name="strStatus">status partion</param>
            /// <returns>DeviceIDValue</returns>
            private SDeviceIDValue.SSTATUS DeviceIDValue2DeviceIDState(String strStatus)
            {
                // LEC2 knows ids 00 to 07, 0A and FF; 08 and 09 are skipped by their length.
                int length = strStatus.Length;
                SDeviceIDValue.SSTATUS status;
                status = new SDeviceIDValue.SSTATUS();
                while (length > 0)
                {
                    String id = strStatus.Substring(0, 2);
                    Byte count = Byte.Parse(strStatus.Substring(2, 2),
                        System.Globalization.NumberStyles.HexNumber);
                    // Stops at a record whose stated length runs past the end of the text.
                    if (count + 4 > length)
                    {
                        break;
                    }

                    switch (id)
                    {
                        case "00":
                            status.STATUSVERSION = strStatus.Substring(4, count);
                            break;
                        case "01":
                            status.OPERATINGSTATE = UInt32.Parse(strStatus.Substring(4, count),
                                System.Globalization.NumberStyles.HexNumber);
                            status.NOWSTATE = PrinterPacketAnalysis.Operatingstate2NowState(status.OPERATINGSTATE);
                            break;
                        case "02":
                            status.COMMCHANNELBUSY = strStatus.Substring(4, count);
                            break;
                        case "03":
                            status.INKTYPEARRAY = strStatus.Substring(4, count);
                            status.INKTYPE = this.DeviceIDValue2InkType(strStatus.Substring(4, count));
                            break;
                        case "04":
                            status.INKEMPTY = strStatus.Substring(4, count);
                            break;
                        case "05":
                            status.INKCAPACITY = strStatus.Substring(4, count);
                            break;
                        case "06":
                            status.INKREMAIN = strStatus.Substring(4, count);
                            break;
                        case "07":
                            status.PRINTAREAWID = strStatus.Substring(4, count);
                            break;
                        case "0A":
                            status.MEDIAREMAIN = strStatus.Substring(4, count);
                            break;
                        case "FF":
                            status.CONTROLINFO = strStatus.Substring(4, count);
                            break;
                        default:
                            break;
                    }
                    // Moves on by the header plus the value length.
                    strStatus = strStatus.Remove(0, count + 4);
                    length = strStatus.Length;
                }
                return status;
            }
            /// <summary>
            /// Get InkTypeName
            /// </summary>
            /// <param name="deviceIDValue">deviceID information</param>
            /// <returns>InkTypeName</returns>
            private String InkTypeArray2InkTypeName(String deviceIDValue)
            {
                // Two groups of four-character codes are known here, those starting with 0D and
                // those starting with 30; unknown codes give null.
                String colorCode = deviceIDValue.Substring(0, 4);
                switch (colorCode)
                {
                    case "0D00":
                    {
                        return ("ECO4-K");
                    }
                    case "0D01":
                    {
                        return ("ECO4-C");
                    }
                    case "0D02":
                    {
                        return ("ECO4-M");
                    }
                    case "0D03":
                    {
                        return ("ECO4-Y");
                    }
                    case "0D06":
                    {
                        return ("ECO4-Or");
                    }
                    case "0D07":
                    {
                        return ("ECO4-Gr");
                    }
                    case "0D08":
                    {
                        return ("ECO4-W");
                    }
                    case "0D09":
                    {
                        return ("ECO4-Gl");
                    }
                    case "0D0D":
                    {
                        return ("ECO4-Vi");
                    }
                    case "3000":
                    {
                        return ("ECO5-K");
                    }
                    case "3001":
                    {
                        return ("ECO5-C");
                    }
                    case "3002":
                    {
                        return ("ECO5-M");
                    }
                    case "3003":
                    {
                        return ("ECO5-Y");
                    }
                    case "3006":
                    {
                        return ("ECO5-Or");
                    }
                    case "3008":
                    {
                        return ("ECO5-W");
                    }
                    case "3009":
                    {
                        return ("ECO5-Gl");
                    }
                    case "300D":
                    {
                        return ("ECO5-Pr");
                    }
                    case "300E":
                    {
                        return ("ECO5-Re");
                    }
                    default:
                    {
                        return null;
                    }
                }
            }
            /// <summary>
            /// Get InkTypeColor
            /// </summary>
            /// <param name="deviceIDValue">deviceID information</param>
            /// <returns>InkTypeColor</returns>
            private String InkTypeArray2InkTypeColor(String deviceIDValue)
            {
                // Shares colours across the two groups; for example, 0D06 and 3006 both give OR.
                String colorCode = deviceIDValue.Substring(0, 4);
                switch (colorCode)
                {
                    case "0D00":
                    {
                        return ("BK");
                    }
                    case "0D01":
                    {
                        return ("CY");
                    }
                    case "0D02":
                    {
                        return ("MG");
                    }
                    case "0D03":
                    {
                        return ("YE");
                    }
                    case "0D06":
                    {
                        return ("OR");
                    }
                    case "0D07":
                    {
                        return ("GR");
                    }
                    case "0D08":
                    {
                        return ("WH");
                    }
                    case "0D09":
                    {
                        return ("GL");
                    }
                    case "0D0D":
                    {
                        return ("VI");
                    }
                    case "3000":
                    {
                        return ("BK");
                    }
                    case "3001":
                    {
                        return ("CY");
                    }
                    case "3002":
                    {
                        return ("MG");
                    }
                    case "3003":
                    {
                        return ("YE");
                    }
                    case "3006":
                    {
                        return ("OR");
                    }
                    case "3008":
                    {
                        return ("WH");
                    }
                    case "3009":
                    {
                        return ("GL");
                    }
                    case "300D":
                    {
                        return ("PR");
                    }
                    case "300E":
                    {
                        return ("RE");
                    }
                    default:
                    {
                        return null;
                    }
                }
            }
            /// <summary>
            /// Get InkType
            /// </summary>
            /// <param name="InkTypeArray">InkTypeArray</param>
            /// <returns>InkType</returns>
            private String DeviceIDValue2InkType(String InkTypeArray)
            {
                // Expects eight-code lists. Example: "0D020D030D010D000D000D010D030D02" gives M,
                // Y, C, K, K, C, Y, M of ECO4 and so "ECO-UV4 4Color".
                int Length = InkTypeArray.Length;
                String InkTypeArrayName = "";
                while(Length >= 4)
                {
                    InkTypeArrayName += this.InkTypeArray2InkTypeName(InkTypeArray.Substring(0, 4));
                    InkTypeArray = InkTypeArray.Remove(0, 4);
                    Length = InkTypeArray.Length;
                    if (Length >= 4) 
                    {
                        InkTypeArrayName += ",";
                    }
                }
                // Each case is one exact ordered list of eight names; the same inks in another
                // order fall to default.
                switch (InkTypeArrayName)
                {
                    case "ECO4-M,ECO4-Y,ECO4-C,ECO4-K,ECO4-K,ECO4-C,ECO4-Y,ECO4-M":
                    {
                        return ("ECO-UV4 4Color");
                    }
                    case "ECO4-W,ECO4-Gl,ECO4-Y,ECO4-M,ECO4-K,ECO4-C,ECO4-Gl,ECO4-W":
                    {
                        return ("ECO-UV4 6Color");
                    }
                    case "ECO5-M,ECO5-Y,ECO5-C,ECO5-K,ECO5-K,ECO5-C,ECO5-Y,ECO5-M":
                    {
                        return ("EUV5 4Color");
                    }
                    case "ECO5-W,ECO5-Gl,ECO5-Y,ECO5-M,ECO5-K,ECO5-C,ECO5-Gl,ECO5-W":
                    {
                        return ("EUV5 GlGlWW");
                    }
                    case "ECO5-W,ECO5-Gl,ECO5-Y,ECO5-M,ECO5-K,ECO5-C,ECO5-Pr,ECO5-W":
                    {
                        return ("EUV5 PrGlWW");
                    }
                    case "ECO5-W,ECO5-Or,ECO5-Y,ECO5-M,ECO5-K,ECO5-C,ECO5-Re,ECO5-W":
                    {
                        return ("EUV5 ReOrWW");
                    }
                    case "ECO5-Pr,ECO5-Or,ECO5-Y,ECO5-M,ECO5-K,ECO5-C,ECO5-Re,ECO5-W":
                    {
                        return ("EUV5 ReOrPrW");
                    }
                    case "ECO5-Gl,ECO5-Or,ECO5-Y,ECO5-M,ECO5-K,ECO5-C,ECO5-Re,ECO5-W":
                    {
                        return ("EUV5 ReOrGlW");
                    }
                    case "ECO5-Gl,ECO5-Pr,ECO5-Y,ECO5-M,ECO5-K,ECO5-C,ECO5-Re,ECO5-W":
                    {
                        return ("EUV5 RePrGlW");
                    }
                    case "ECO5-Pr,ECO5-Gl,ECO5-Y,ECO5-M,ECO5-K,ECO5-C,ECO5-Gl,ECO5-W":
                    {
                        return ("S-UD PrGlGlW");
                    }
                    default:
                    {
                        // No match keeps the INKTYPE of the previous reply.
                        return this.deviceIDValue.STATUS.INKTYPE;
                    }
                }
            }
            #region IPrinterInfo 멤버
            /// <summary>
            /// Pickup MFG
            /// </summary>
            /// <returns>MFG</returns>
            public String PickupMFG()
            {
                return this.deviceIDValue.MFG;
            }
            /// <summary>
            /// Pickup CMD
            /// </summary>
            /// <returns>CMD</returns>
            public String PickupCMD()
            {
                return this.deviceIDValue.CMD;
            }
            /// <summary>
            /// Pickup MDL
            /// </summary>
            /// <returns>MDL</returns>
            public String PickupMDL()
            {
                // Without prefix, matching the keys of this class's CARTRIDGE2HEAD map.
                return this.deviceIDValue.MDL;
            }
            /// <summary>
            /// Pickup DES
            /// </summary>
            /// <returns>DES</returns>
            public String PickupDES()
            {
                // The DES piece is parsed into the struct, but this parser returns null for it.
                return null;
            }
            /// <summary>
            /// Pickup CLASS
            /// </summary>
            /// <returns>CLASS</returns>
            public String PickupCLASS()
            {
                return this.deviceIDValue.CLASS;
            }
            /// <summary>
            /// Pickup VER
            /// </summary>
            /// <returns>VER</returns>
            public String PickupVER()
            {
                return this.deviceIDValue.VER;
            }
            /// <summary>
            /// Pickup SID
            /// </summary>
            /// <returns>SID</returns>
            public String PickupSID()
            {
                return this.deviceIDValue.SID;
            }
            /// <summary>
            /// Pickup MODE
            /// </summary>
            /// <returns>MODE</returns>
            public String PickupMODE()
            {
                return this.deviceIDValue.MODE;
            }
            /// <summary>
            /// Pickup FMI
            /// </summary>
            /// <returns>FMI</returns>
            public String PickupFMI()
            {
                return this.deviceIDValue.FMI;
            }
            /// <summary>
            /// Pickup LASTEVENT
            /// </summary>
            /// <returns>LASTEVENT</returns>
            public String PickupLastEvent()
            {
                return this.deviceIDValue.LASTEVENT;
            }
            /// <summary>
            /// Pickup CAPABILITY
            /// </summary>
            /// <returns>CAPABILITY</returns>
            public String PickupCAPABILITY()
            {
                return this.deviceIDValue.CAPABILITY;
            }
            /// <summary>
            /// Pickup STATUSVERSION
            /// </summary>
            /// <returns>STATUSVERSION</returns>
            public String PickupStatusVersion()
            {
                return this.deviceIDValue.STATUS.STATUSVERSION;
            }
            /// <summary>
            /// Pickup OPERATINGSTATE
            /// </summary>
            /// <returns>OPERATINGSTATE</returns>
            public UInt32 PickupOperationgState()
            {
                return this.deviceIDValue.STATUS.OPERATINGSTATE;
            }
            /// <summary>
            /// Pickup NOWSTATE
            /// </summary>
            /// <returns>NOWSTATE</returns>
            public String PickupNowState()
            {
                return this.deviceIDValue.STATUS.NOWSTATE;
            }
            /// <summary>
            /// Pickup IsReady
            /// </summary>
            /// <returns>IsReady</returns>
            public Boolean PickupIsReady()
            {
                // Same single-bit readiness test as the other parsers.
                return(this.deviceIDValue.STATUS.OPERATINGSTATE & 0x40000000) == 0;
            }
            /// <summary>
            /// Pickup COMMCHANNELBUSY
            /// </summary>
            /// <returns>COMMCHANNELBUSY</returns>
            public String PickupComandChannelBusy()
            {
                return this.deviceIDValue.STATUS.COMMCHANNELBUSY;
            }
            /// <summary>
            /// Pickup INKTYPE
            /// </summary>
            /// <returns>INKTYPE</returns>
            public String PickupInkType()
            {
                return this.deviceIDValue.STATUS.INKTYPE;
            }
            /// <summary>
            /// Pickup SlotNum
            /// </summary>
            /// <returns>SlotNum</returns>
            public int PickupSlotNum()
            {
                // Four characters per slot, so a 32-character array gives 8 slots, matching the
                // eight entries of the slot order.
                return (this.deviceIDValue.STATUS.INKTYPEARRAY.Length / 4);
            }
            /// <summary>
            /// Pickup InkName
            /// </summary>
            /// <param name="slot">Slot Number</param>
            /// <returns>InkName</returns>
            public String PickupInkName(int slot)
            {
                if(slot >= PickupSlotNum())
                {
                    return null;
                }
                // Names are read in array order at slot*4, without the remap used for colours.
                return this.InkTypeArray2InkTypeName(this.deviceIDValue.STATUS.INKTYPEARRAY.Substring(slot * 4));
            }
            /// <summary>
            /// Pickup InkColor
            /// </summary>
            /// <param name="slot">Slot Number</param>
            /// <returns>InkColor</returns>
            public String PickupInkColor(int slot)
            {
                if(slot >= PickupSlotNum())
                {
                    return null;
                }
                // The slot must be below the eight entries of the order; for example, slot 7 maps
                // to code 7, read at characters 28 to 31.
                return this.InkTypeArray2InkTypeColor(this.deviceIDValue.STATUS.INKTYPEARRAY.Substring(CARTRIDGE2HEAD[PickupMDL()][slot] * 4));
            }
            /// <summary>
            /// Pickup Now State on Ink Ends Cartridge
            /// </summary>
            /// <returns>Ink Ends Cartridge State</returns>
            public String PickupInkEmpty()
            {
                return this.deviceIDValue.STATUS.INKEMPTY;
            }
            /// <summary>
            /// Pickup InkCapacity
            /// </summary>
            /// <param name="slot">Slot Number</param>
            /// <returns>InkCapacity</returns>
            public UInt16 PickupInkCapacity(int slot)
            {
                if (slot >= PickupSlotNum())
                {
                    return 0xFFFF;
                }
                // Four hex characters per slot from record 05.
                return UInt16.Parse(this.deviceIDValue.STATUS.INKCAPACITY.Substring(slot * 4, 4),
                    System.Globalization.NumberStyles.HexNumber);
            }
            /// <summary>
            /// Pickup InkRemain
            /// </summary>
            /// <param name="slot">Slot Number</param>
            /// <returns>InkRemain</returns>
            public UInt16 PickupInkRemain(int slot)
            {
                if(slot >= PickupSlotNum())
                {
                    return 0xFFFF;
                }
                // Four hex characters per slot from record 06.
                return UInt16.Parse(this.deviceIDValue.STATUS.INKREMAIN.Substring(slot * 4, 4),
                    System.Globalization.NumberStyles.HexNumber);
            }
            /// <summary>
            /// Pickup PrintAreaLength
            /// </summary>
            /// <returns>PrintAreaLength</returns>
            public Double PickupPrintAreaLength()
            {
                // Record 0A read whole, unscaled.
                Double length = UInt16.Parse(this.deviceIDValue.STATUS.MEDIAREMAIN,
                    System.Globalization.NumberStyles.HexNumber);
                return length;
            }
            /// <summary>
            /// Pickup PrintAreaWidth
            /// </summary>
            /// <returns>PrintAreaWidth</returns>
            public Double PickupPrintAreaWidth()
            {
                Double width = UInt16.Parse(this.deviceIDValue.STATUS.PRINTAREAWID,
                    System.Globalization.NumberStyles.HexNumber);
                return width;
            }
            /// <summary>
            /// Pickup HEATINGTEMPERTURE
            /// </summary>
            /// <returns>HEATINGTEMPERTURE</returns>
            public String PickupHeatingTemperture()
            {
                // LEC2 parses no 08 or 09 records.
                return null;
            }
            /// <summary>
            /// Pickup HEATINGCONTROL
            /// </summary>
            /// <returns>HEATINGCONTROL</returns>
            public String PickupHeatingControl()
            {
                return null;
            }
            /// <summary>
            /// Pickup CONTROLINFO
            /// </summary>
            /// <returns>CONTROLINFO</returns>
            public String PickupControlInfo()
            {
                // Raw record FF, or null if absent.
                return this.deviceIDValue.STATUS.CONTROLINFO;
            }
            #endregion
            /// <summary>
            /// SDeviceIDValue Structure
            /// </summary>
            private struct SDeviceIDValue
            {
                public String MFG;
                public String CMD;
                public String MDL;
                public String DES;
                public String CLASS;
                public String VER;
                public SSTATUS STATUS;
                public String SID;
                public String MODE;
                public String FMI;
                public String LASTEVENT;
                public String CAPABILITY;
                
                public struct SSTATUS
                {
                    public String STATUSVERSION;
                    public UInt32 OPERATINGSTATE;
                    public String NOWSTATE;
                    public String COMMCHANNELBUSY;
                    public String INKTYPE;
                    public String INKTYPEARRAY;
                    public String INKEMPTY;
                    public String INKCAPACITY;
                    public String INKREMAIN;
                    public String PRINTAREAWID;
                    public String MEDIAREMAIN;
                    public String CONTROLINFO;
                }
            }
        }
        /// <summary>
        /// LEJPrinterInformation
        /// </summary>
        private class LEJPrinterInformation : IPrinterInfo
        {
            /// <summary>
            /// Same ten-piece layout as LEC. LEJ-640 uses four characters per ink code, with the
            /// code in the first two, and is the only model this parser treats that way.
            /// </summary>
            private SDeviceIDValue deviceIDValue;
            /// <summary>
            /// The single LEJ model has the identity order over six slots.
            /// </summary>
            private Dictionary<String, Int32[]> CARTRIDGE2HEAD = new Dictionary<String, Int32[]>()
            {
                { "LEJ-640", new Int32[] {0, 1, 2, 3, 4, 5}},
            };
            /// <summary>
            /// Constructor
            /// </summary>
            public LEJPrinterInformation()
            {
                this.deviceIDValue.STATUS.INKTYPE = "UNKNOWN";
            }
            /// <summary>
            /// Set DeviceID
            /// </summary>
            /// <param name="printerinfo">DeviceID String</param>
            public void Packet2DeviceIDValue(String[] printerinfo)
            {
                // Ten pieces in the LEC order; MDL is assigned before the status at index 5 so
                // that the ink-type builder can test it.
                this.deviceIDValue.MFG = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[0]);
                this.deviceIDValue.CMD = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[1]);
                this.deviceIDValue.MDL = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[2]);
                this.deviceIDValue.CLASS = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[3]);
                this.deviceIDValue.VER = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[4]);
                this.deviceIDValue.STATUS = this.DeviceIDValue2DeviceIDState(PrinterPacketAnalysis.getDeviceIDValue(printerinfo[5]));
                this.deviceIDValue.SN = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[6]);
                this.deviceIDValue.FMI = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[7]);
                this.deviceIDValue.LASTEVENT = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[8]);
                this.deviceIDValue.NIF = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[9]);
            }
            /// <summary>
            /// Get DeviceIDValue
            /// </summary>
            /// <param name="strStatus">status partion</param>
            /// <returns>DeviceIDValue</returns>
            private SDeviceIDValue.SSTATUS DeviceIDValue2DeviceIDState(String strStatus)
            {
                // Same ids as LEC: 00 to 07, 0A and FF.
                int length = strStatus.Length;
                SDeviceIDValue.SSTATUS status;
                status = new SDeviceIDValue.SSTATUS();
                while (length > 0)
                {
                    String id = strStatus.Substring(0, 2);
                    Byte count = Byte.Parse(strStatus.Substring(2, 2),
                        System.Globalization.NumberStyles.HexNumber);
                    // A record that overruns the text stops the walk.
                    if (count + 4 > length)
                    {
                        break;
                    }

                    switch (id)
                    {
                        case "00":
                            status.STATUSVERSION = strStatus.Substring(4, count);
                            break;
                        case "01":
                            status.OPERATINGSTATE = UInt32.Parse(strStatus.Substring(4, count),
                                System.Globalization.NumberStyles.HexNumber);
                            status.NOWSTATE = PrinterPacketAnalysis.Operatingstate2NowState(status.OPERATINGSTATE);
                            break;
                        case "02":
                            status.COMMCHANNELBUSY = strStatus.Substring(4, count);
                            break;
                        case "03":
                            status.INKTYPEARRAY = strStatus.Substring(4, count);
                            status.INKTYPE = this.DeviceIDValue2InkType(strStatus.Substring(4, count));
                            break;
                        case "04":
                            status.INKEMPTY = strStatus.Substring(4, count);
                            break;
                        case "05":
                            status.INKCAPACITY = strStatus.Substring(4, count);
                            break;
                        case "06":
                            status.INKREMAIN = strStatus.Substring(4, count);
                            break;
                        case "07":
                            status.PRINTAREAWID = strStatus.Substring(4, count);
                            break;
                        case "0A":
                            status.MEDIAREMAIN = strStatus.Substring(4, count);
                            break;
                        case "FF":
                            status.CONTROLINFO = strStatus.Substring(4, count);
                            break;
                        default:
                            break;
                    }
                    // Advances past the header and value of the record just read.
                    strStatus = strStatus.Remove(0, count + 4);
                    length = strStatus.Length;
                }
                return status;
            }
            /// <summary>
            /// Get InkTypeName
            /// </summary>
            /// <param name="deviceIDValue">deviceID information</param>
            /// <returns>InkTypeName</returns>
            private String InkTypeArray2InkTypeName(String deviceIDValue)
            {
                // Adds the A0 to A8 codes, named ECOS, to the code set used by LEC.
                String colorCode = deviceIDValue.Substring(0, 2);
                switch (colorCode)
                {
                    case "90":
                    {
                        return ("ECO-K");
                    }
                    case "91":
                    {
                        return ("ECO-C");
                    }
                    case "92":
                    {
                        return ("ECO-M");
                    }
                    case "93":
                    {
                        return ("ECO-Y");
                    }
                    case "98":
                    {
                        return ("ECO-W");
                    }
                    case "99":
                    {
                        return ("ECO-Gl");
                    }
                    case "9D":
                    {
                        return ("ECO-Pr");
                    }
                    case "A0":
                    {
                        return ("ECOS-K");
                    }
                    case "A1":
                    {
                        return ("ECOS-C");
                    }
                    case "A2":
                    {
                        return ("ECOS-M");
                    }
                    case "A3":
                    {
                        return ("ECOS-Y");
                    }
                    case "A8":
                    {
                        return ("ECOS-W");
                    }
                    case "D0":
                    {
                        return ("ECO4-K");
                    }
                    case "D1":
                    {
                        return ("ECO4-C");
                    }
                    case "D2":
                    {
                        return ("ECO4-M");
                    }
                    case "D3":
                    {
                        return ("ECO4-Y");
                    }
                    case "D8":
                    {
                        return ("ECO4-W");
                    }
                    case "D9":
                    {
                        return ("ECO4-Gl");
                    }
                    case "E0":
                    {
                        return ("ECO3-K");
                    }
                    case "E1":
                    {
                        return ("ECO3-C");
                    }
                    case "E2":
                    {
                        return ("ECO3-M");
                    }
                    case "E3":
                    {
                        return ("ECO3-Y");
                    }
                    case "E8":
                    {
                        return ("ECO3-W");
                    }
                    case "E9":
                    {
                        return ("ECO3-Gl");
                    }
                    default:
                    {
                        return null;
                    }
                }
            }
            /// <summary>
            /// Get InkTypeColor
            /// </summary>
            /// <param name="deviceIDValue">deviceID information</param>
            /// <returns>InkTypeColor</returns>
            private String InkTypeArray2InkTypeColor(String deviceIDValue)
            {
                // Several code families give the same colour; for example, 90, A0, D0 and E0 all
                // give BK.
                String colorCode = deviceIDValue.Substring(0, 2);
                switch (colorCode)
                {
                    case "90":
                    {
                        return ("BK");
                    }
                    case "91":
                    {
                        return ("CY");
                    }
                    case "92":
                    {
                        return ("MG");
                    }
                    case "93":
                    {
                        return ("YE");
                    }
                    case "98":
                    {
                        return ("WH");
                    }
                    case "99":
                    {
                        return ("GL");
                    }
                    case "9D":
                    {
                        return ("PR");
                    }
                    case "A0":
                    {
                        return ("BK");
                    }
                    case "A1":
                    {
                        return ("CY");
                    }
                    case "A2":
                    {
                        return ("MG");
                    }
                    case "A3":
                    {
                        return ("YE");
                    }
                    case "A8":
                    {
                        return ("WH");
                    }
                    case "D0":
                    {
                        return ("BK");
                    }
                    case "D1":
                    {
                        return ("CY");
                    }
                    case "D2":
                    {
                        return ("MG");
                    }
                    case "D3":
                    {
                        return ("YE");
                    }
                    case "D8":
                    {
                        return ("WH");
                    }
                    case "D9":
                    {
                        return ("GL");
                    }
                    case "E0":
                    {
                        return ("BK");
                    }
                    case "E1":
                    {
                        return ("CY");
                    }
                    case "E2":
                    {
                        return ("MG");
                    }
                    case "E3":
                    {
                        return ("YE");
                    }
                    case "E8":
                    {
                        return ("WH");
                    }
                    case "E9":
                    {
                        return ("GL");
                    }
                    default:
                    {
                        return null;
                    }
                }
            }
            /// <summary>
            /// Get InkType
            /// </summary>
            /// <param name="InkTypeArray">InkTypeArray</param>
            /// <returns>InkType</returns>
            private String DeviceIDValue2InkType(String InkTypeArray)
            {
                // Two characters per code, with two more dropped for LEJ-640. Example for LEJ-640:
                // a 24-character array gives six names such as
                // "ECO-C,ECO-M,ECO-Y,ECO-K,ECO-W,ECO-W", which becomes "ECO-UV CMYKWW".
                int Length = InkTypeArray.Length;
                String InkTypeArrayName = "";
                while (Length >= 2)
                {
                    InkTypeArrayName += this.InkTypeArray2InkTypeName(InkTypeArray.Substring(0, 2));
                    InkTypeArray = InkTypeArray.Remove(0, 2);
                    // For LEJ-640 the array must hold whole four-character groups, or Remove
                    // throws on the last one.
                    if(PickupMDL() == "LEJ-640")
                    {
                        InkTypeArray = InkTypeArray.Remove(0, 2);
                    }
                    Length = InkTypeArray.Length;
                    if (Length >= 2) 
                    {
                        InkTypeArrayName += ",";
                    }
                }
                // Ten known six-code lists, each in C, M, Y, K order followed by two inks that are
                // W or Gl.
                switch (InkTypeArrayName)
                {
                    case "ECO-C,ECO-M,ECO-Y,ECO-K,ECO-Gl,ECO-W":
                    {
                        return ("ECO-UV CMYKGlW");
                    }
                    case "ECO-C,ECO-M,ECO-Y,ECO-K,ECO-Gl,ECO-Gl":
                    {
                        return ("ECO-UV CMYKGlGl");
                    }
                    case "ECO-C,ECO-M,ECO-Y,ECO-K,ECO-W,ECO-W":
                    {
                        return ("ECO-UV CMYKWW");
                    }
                    case "ECOS-C,ECOS-M,ECOS-Y,ECOS-K,ECOS-W,ECOS-W":
                    {
                        return ("ECO-UVS CMYKWW");
                    }
                    case "ECO3-C,ECO3-M,ECO3-Y,ECO3-K,ECO3-Gl,ECO3-W":
                    {
                        return ("ECO-UV3 CMYKGlW");
                    }
                    case "ECO3-C,ECO3-M,ECO3-Y,ECO3-K,ECO3-Gl,ECO3-Gl":
                    {
                        return ("ECO-UV3 CMYKGlGl");
                    }
                    case "ECO3-C,ECO3-M,ECO3-Y,ECO3-K,ECO3-W,ECO3-W":
                    {
                        return ("ECO-UV3 CMYKWW");
                    }
                    case "ECO4-C,ECO4-M,ECO4-Y,ECO4-K,ECO4-Gl,ECO4-W":
                    {
                        return ("ECO-UV4 CMYKGlW");
                    }
                    case "ECO4-C,ECO4-M,ECO4-Y,ECO4-K,ECO4-Gl,ECO4-Gl":
                    {
                        return ("ECO-UV4 CMYKGlGl");
                    }
                    case "ECO4-C,ECO4-M,ECO4-Y,ECO4-K,ECO4-W,ECO4-W":
                    {
                        return ("ECO-UV4 CMYKWW");
                    }
                    default:
                    {
                        return this.deviceIDValue.STATUS.INKTYPE;
                    }
                }
            }
            #region IPrinterInfo 멤버
            /// <summary>
            /// Pickup MFG
            /// </summary>
            /// <returns>MFG</returns>
            public String PickupMFG()
            {
                return this.deviceIDValue.MFG;
            }
            /// <summary>
            /// Pickup CMD
            /// </summary>
            /// <returns>CMD</returns>
            public String PickupCMD()
            {
                return this.deviceIDValue.CMD;
            }
            /// <summary>
            /// Pickup MDL
            /// </summary>
            /// <returns>MDL</returns>
            public String PickupMDL()
            {
                // Stored without prefix and compared against "LEJ-640" elsewhere in this class.
                return this.deviceIDValue.MDL;
            }
            /// <summary>
            /// Pickup DES
            /// </summary>
            /// <returns>DES</returns>
            public String PickupDES()
            {
                return null;
            }
            /// <summary>
            /// Pickup CLASS
            /// </summary>
            /// <returns>CLASS</returns>
            public String PickupCLASS()
            {
                return this.deviceIDValue.CLASS;
            }
            /// <summary>
            /// Pickup VER
            /// </summary>
            /// <returns>VER</returns>
            public String PickupVER()
            {
                return this.deviceIDValue.VER;
            }
            /// <summary>
            /// Pickup SID
            /// </summary>
            /// <returns>SID</returns>
            public String PickupSID()
            {
                // The SN piece serves as the SID for this series.
                return this.deviceIDValue.SN;
            }
            /// <summary>
            /// Pickup MODE
            /// </summary>
            /// <returns>MODE</returns>
            public String PickupMODE()
            {
                // There is no MODE piece in this layout, so a fixed value is returned.
                return "APPLICATION";
            }
            /// <summary>
            /// Pickup FMI
            /// </summary>
            /// <returns>FMI</returns>
            public String PickupFMI()
            {
                return this.deviceIDValue.FMI;
            }
            /// <summary>
            /// Pickup LASTEVENT
            /// </summary>
            /// <returns>LASTEVENT</returns>
            public String PickupLastEvent()
            {
                return this.deviceIDValue.LASTEVENT;
            }
            /// <summary>
            /// Pickup CAPABILITY
            /// </summary>
            /// <returns>CAPABILITY</returns>
            public String PickupCAPABILITY()
            {
                // The NIF piece serves as CAPABILITY for this series.
                return this.deviceIDValue.NIF;
            }
            /// <summary>
            /// Pickup STATUSVERSION
            /// </summary>
            /// <returns>STATUSVERSION</returns>
            public String PickupStatusVersion()
            {
                return this.deviceIDValue.STATUS.STATUSVERSION;
            }
            /// <summary>
            /// Pickup OPERATINGSTATE
            /// </summary>
            /// <returns>OPERATINGSTATE</returns>
            public UInt32 PickupOperationgState()
            {
                return this.deviceIDValue.STATUS.OPERATINGSTATE;
            }
            /// <summary>
            /// Pickup NOWSTATE
            /// </summary>
            /// <returns>NOWSTATE</returns>
            public String PickupNowState()
            {
                return this.deviceIDValue.STATUS.NOWSTATE;
            }
            /// <summary>
            /// Pickup IsReady
            /// </summary>
            /// <returns>IsReady</returns>
            public Boolean PickupIsReady()
            {
                return (this.deviceIDValue.STATUS.OPERATINGSTATE & 0x40000000) == 0;
            }
            /// <summary>
            /// Pickup COMMCHANNELBUSY
            /// </summary>
            /// <returns>COMMCHANNELBUSY</returns>
            public String PickupComandChannelBusy()
            {
                return this.deviceIDValue.STATUS.COMMCHANNELBUSY;
            }
            /// <summary>
            /// Pickup INKTYPE
            /// </summary>
            /// <returns>INKTYPE</returns>
            public String PickupInkType()
            {
                return this.deviceIDValue.STATUS.INKTYPE;
            }
            /// <summary>
            /// Pickup SlotNum
            /// </summary>
            /// <returns>SlotNum</returns>
            public int PickupSlotNum()
            {
                // LEJ-640 is fixed at six slots; any other model name counts two characters per
                // slot.
                if(PickupMDL() == "LEJ-640")
                {
                    return 6;
                }
                return (this.deviceIDValue.STATUS.INKTYPEARRAY.Length / 2);
            }
            /// <summary>
            /// Pickup InkName
            /// </summary>
            /// <param name="slot">Slot Number</param>
            /// <returns>InkName</returns>
            public String PickupInkName(int slot)
            {
                if (slot >= PickupSlotNum())
                {
                    return null;
                }
                if(PickupMDL() == "LEJ-640")
                {
                    // For LEJ-640, slot n starts at n*4, and only its first two characters are
                    // read.
                    return this.InkTypeArray2InkTypeName(this.deviceIDValue.STATUS.INKTYPEARRAY.Substring(slot * 4));
                }
                return this.InkTypeArray2InkTypeName(this.deviceIDValue.STATUS.INKTYPEARRAY.Substring(slot * 2));
            }
            /// <summary>
            /// Pickup InkColor
            /// </summary>
            /// <param name="slot">Slot Number</param>
            /// <returns>InkColor</returns>
            public String PickupInkColor(int slot)
            {
                if (slot >= PickupSlotNum())
                {
                    return null;
                }
                if(PickupMDL() == "LEJ-640")
                {
                    // The identity order leaves the slot unchanged before the four-character
                    // stride is applied.
                    return this.InkTypeArray2InkTypeColor(this.deviceIDValue.STATUS.INKTYPEARRAY.Substring(CARTRIDGE2HEAD[PickupMDL()][slot] * 4));
                }
                return this.InkTypeArray2InkTypeColor(this.deviceIDValue.STATUS.INKTYPEARRAY.Substring(CARTRIDGE2HEAD[PickupMDL()][slot] * 2));
            }
            /// <summary>
            /// Pickup Now State on Ink Ends Cartridge
            /// </summary>
            /// <returns>Ink Ends Cartridge State</returns>
            public String PickupInkEmpty()
            {
                return this.deviceIDValue.STATUS.INKEMPTY;
            }
            /// <summary>
            /// Pickup InkCapacity
            /// </summary>
            /// <param name="slot">Slot Number</param>
            /// <returns>InkCapacity</returns>
            public UInt16 PickupInkCapacity(int slot)
            {
                if (slot >= PickupSlotNum())
                {
                    return 0xFFFF;
                }
                // Four hex characters per slot from record 05, independent of the ink-code stride.
                return UInt16.Parse(this.deviceIDValue.STATUS.INKCAPACITY.Substring(slot * 4, 4),
                    System.Globalization.NumberStyles.HexNumber);
            }
            /// <summary>
            /// Pickup InkRemain
            /// </summary>
            /// <param name="slot">Slot Number</param>
            /// <returns>InkRemain</returns>
            public UInt16 PickupInkRemain(int slot)
            {
                if(slot >= PickupSlotNum())
                {
                    return 0xFFFF;
                }
                // Four hex characters per slot from record 06.
                return UInt16.Parse(this.deviceIDValue.STATUS.INKREMAIN.Substring(slot * 4, 4),
                    System.Globalization.NumberStyles.HexNumber);
            }
            /// <summary>
            /// Pickup PrintAreaLength
            /// </summary>
            /// <returns>PrintAreaLength</returns>
            public Double PickupPrintAreaLength()
            {
                // Record 0A read whole and unscaled.
                Double length = UInt16.Parse(this.deviceIDValue.STATUS.MEDIAREMAIN,
                    System.Globalization.NumberStyles.HexNumber);
                return length;
            }
            /// <summary>
            /// Pickup PrintAreaWidth
            /// </summary>
            /// <returns>PrintAreaWidth</returns>
            public Double PickupPrintAreaWidth()
            {
                Double width = UInt16.Parse(this.deviceIDValue.STATUS.PRINTAREAWID,
                    System.Globalization.NumberStyles.HexNumber);
                return width;
            }
            /// <summary>
            /// Pickup HEATINGTEMPERTURE
            /// </summary>
            /// <returns>HEATINGTEMPERTURE</returns>
            public String PickupHeatingTemperture()
            {
                // LEJ parses no heating records.
                return null;
            }
            /// <summary>
            /// Pickup HEATINGCONTROL
            /// </summary>
            /// <returns>HEATINGCONTROL</returns>
            public String PickupHeatingControl()
            {
                return null;
            }
            /// <summary>
            /// Pickup CONTROLINFO
            /// </summary>
            /// <returns>CONTROLINFO</returns>
            public String PickupControlInfo()
            {
                // Raw record FF, or null.
                return this.deviceIDValue.STATUS.CONTROLINFO;
            }
            #endregion
            /// <summary>
            /// SDeviceIDValue Structure
            /// </summary>
            private struct SDeviceIDValue
            {
                public String MFG;
                public String CMD;
                public String MDL;
                public String CLASS;
                public String VER;
                public SSTATUS STATUS;
                public String SN;
                public String FMI;
                public String LASTEVENT;
                public String NIF;

                public struct SSTATUS
                {
                    public String STATUSVERSION;
                    public UInt32 OPERATINGSTATE;
                    public String NOWSTATE;
                    public String COMMCHANNELBUSY;
                    public String INKTYPE;
                    public String INKTYPEARRAY;
                    public String INKEMPTY;
                    public String INKCAPACITY;
                    public String INKREMAIN;
                    public String PRINTAREAWID;
                    public String MEDIAREMAIN;
                    public String CONTROLINFO;
                }
            }
        }
        /// <summary>
        /// SPIPrinterInformation
        /// </summary>
        private class SPIPrinterInformation : IPrinterInfo
        {
            /// <summary>
            /// Eight-piece layout with two-character ink codes and four slots per model. FMI,
            /// LASTEVENT and CAPABILITY are not in the layout, so they come back as empty strings.
            /// </summary>
            private SDeviceIDValue deviceIDValue;
            /// <summary>
            /// Identity order over four slots for both SPI models.
            /// </summary>
            private Dictionary<String, Int32[]> CARTRIDGE2HEAD = new Dictionary<String, Int32[]>()
            {
                { "SP-300i", new Int32[] {0, 1, 2, 3}},
                { "SP-540i", new Int32[] {0, 1, 2, 3}},
            };
            /// <summary>
            /// Constructor
            /// </summary>
            public SPIPrinterInformation()
            {
                // Seed returned by the ink-type builder until a combination matches.
                this.deviceIDValue.STATUS.INKTYPE = "UNKNOWN";
            }
            /// <summary>
            /// Set DeviceID
            /// </summary>
            /// <param name="printerinfo">DeviceID String</param>
            public void Packet2DeviceIDValue(String[] printerinfo)
            {
                // Eight pieces: MFG, CMD, MDL, CLASS, VER, the status at index 5, SN and MODE. A
                // reply with more pieces is accepted and the extra ones are ignored.
                this.deviceIDValue.MFG = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[0]);
                this.deviceIDValue.CMD = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[1]);
                this.deviceIDValue.MDL = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[2]);
                this.deviceIDValue.CLASS = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[3]);
                this.deviceIDValue.VER = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[4]);
                this.deviceIDValue.STATUS = this.DeviceIDValue2DeviceIDState(PrinterPacketAnalysis.getDeviceIDValue(printerinfo[5]));
                this.deviceIDValue.SN = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[6]);
                this.deviceIDValue.MODE = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[7]);
            }
            /// <summary>
            /// Get DeviceIDValue
            /// </summary>
            /// <param name="strStatus">status partion</param>
            /// <returns>DeviceIDValue</returns>
            private SDeviceIDValue.SSTATUS DeviceIDValue2DeviceIDState(String strStatus)
            {
                // SPI knows the widest set of ids, 00 to 0A plus FF.
                int length = strStatus.Length;
                SDeviceIDValue.SSTATUS status;
                status = new SDeviceIDValue.SSTATUS();
                while (length > 0)
                {
                    String id = strStatus.Substring(0, 2);
                    Byte count = Byte.Parse(strStatus.Substring(2, 2),
                        System.Globalization.NumberStyles.HexNumber);
                    // A record longer than the remaining text stops parsing; earlier records stay
                    // filled.
                    if (count + 4 > length)
                    {
                        break;
                    }

                    switch (id)
                    {
                        case "00":
                            status.STATUSVERSION = strStatus.Substring(4, count);
                            break;
                        case "01":
                            status.OPERATINGSTATE = UInt32.Parse(strStatus.Substring(4, count),
                                System.Globalization.NumberStyles.HexNumber);
                            status.NOWSTATE = PrinterPacketAnalysis.Operatingstate2NowState(status.OPERATINGSTATE);
                            break;
                        case "02":
                            status.COMMCHANNELBUSY = strStatus.Substring(4, count);
                            break;
                        case "03":
                            status.INKTYPEARRAY = strStatus.Substring(4, count);
                            status.INKTYPE = this.DeviceIDValue2InkType(strStatus.Substring(4, count));
                            break;
                        case "04":
                            status.INKEMPTY = strStatus.Substring(4, count);
                            break;
                        case "05":
                            status.INKCAPACITY = strStatus.Substring(4, count);
                            break;
                        case "06":
                            status.INKREMAIN = strStatus.Substring(4, count);
                            break;
                        case "07":
                            status.PRINTAREAWID = strStatus.Substring(4, count);
                            break;
                        case "08":
                            status.HEATINGTEMPER = strStatus.Substring(4, count);
                            break;
                        case "09":
                            status.HEATINGCONTROL = strStatus.Substring(4, count);
                            break;
                        case "0A":
                            status.MEDIAREMAIN = strStatus.Substring(4, count);
                            break;
                        case "FF":
                            status.CONTROLINFO = strStatus.Substring(4, count);
                            break;
                        default:
                            break;
                    }
                    // Moves to the next record.
                    strStatus = strStatus.Remove(0, count + 4);
                    length = strStatus.Length;
                }
                return status;
            }
            /// <summary>
            /// Get InkTypeName
            /// </summary>
            /// <param name="deviceIDValue">deviceID information</param>
            /// <returns>InkTypeName</returns>
            private String InkTypeArray2InkTypeName(String deviceIDValue)
            {
                // Two families of two-character codes are known, 50 to 53 and 80 to 83; others
                // give null.
                String colorCode = deviceIDValue.Substring(0, 2);
                switch (colorCode)
                {
                    case "50":
                    {
                        return ("ECOSOL-MAX-K");
                    }
                    case "51":
                    {
                        return ("ECOSOL-MAX-C");
                    }
                    case "52":
                    {
                        return ("ECOSOL-MAX-M");
                    }
                    case "53":
                    {
                        return ("ECOSOL-MAX-Y");
                    }
                    case "80":
                    {
                        return ("ECOSOL-MAX3-K");
                    }
                    case "81":
                    {
                        return ("ECOSOL-MAX3-C");
                    }
                    case "82":
                    {
                        return ("ECOSOL-MAX3-M");
                    }
                    case "83":
                    {
                        return ("ECOSOL-MAX3-Y");
                    }
                    default:
                    {
                        return null;
                    }
                }
            }
            /// <summary>
            /// Get InkTypeColor
            /// </summary>
            /// <param name="deviceIDValue">deviceID information</param>
            /// <returns>InkTypeColor</returns>
            private String InkTypeArray2InkTypeColor(String deviceIDValue)
            {
                // 50 and 80 both give BK, and so on for C, M and Y.
                String colorCode = deviceIDValue.Substring(0, 2);
                switch (colorCode)
                {
                    case "50":
                    {
                        return ("BK");
                    }
                    case "51":
                    {
                        return ("CY");
                    }
                    case "52":
                    {
                        return ("MG");
                    }
                    case "53":
                    {
                        return ("YE");
                    }
                    case "80":
                    {
                        return ("BK");
                    }
                    case "81":
                    {
                        return ("CY");
                    }
                    case "82":
                    {
                        return ("MG");
                    }
                    case "83":
                    {
                        return ("YE");
                    }
                    default:
                    {
                        return null;
                    }
                }
            }
            /// <summary>
            /// Get InkType
            /// </summary>
            /// <param name="InkTypeArray">InkTypeArray</param>
            /// <returns>InkType</returns>
            private String DeviceIDValue2InkType(String InkTypeArray)
            {
                // Example: "50515253" gives "ECOSOL-MAX-K,ECOSOL-MAX-C,ECOSOL-MAX-M,ECOSOL-MAX-Y"
                // and so "ECO-SOL MAX CMYK". The SPI lists are in K, C, M, Y order, unlike the SG
                // lists.
                int Length = InkTypeArray.Length;
                String InkTypeArrayName = "";
                while (Length >= 2)
                {
                    InkTypeArrayName += this.InkTypeArray2InkTypeName(InkTypeArray.Substring(0, 2));
                    InkTypeArray = InkTypeArray.Remove(0, 2);
                    Length = InkTypeArray.Length;
                    if (Length >= 2) 
                    {
                        InkTypeArrayName += ",";
                    }
                }
                switch (InkTypeArrayName)
                {
                    case "ECOSOL-MAX-K,ECOSOL-MAX-C,ECOSOL-MAX-M,ECOSOL-MAX-Y":
                    {
                        return ("ECO-SOL MAX CMYK");
                    }
                    case "ECOSOL-MAX3-K,ECOSOL-MAX3-C,ECOSOL-MAX3-M,ECOSOL-MAX3-Y":
                    {
                        return ("ECO-SOL MAX3 CMYK");
                    }
                    default:
                    {
                        // No match keeps the previous INKTYPE.
                        return this.deviceIDValue.STATUS.INKTYPE;
                    }
                }
            }
            #region IPrinterInfo 멤버
            /// <summary>
            /// Pickup MFG
            /// </summary>
            /// <returns>MFG</returns>
            public String PickupMFG()
            {
                return this.deviceIDValue.MFG;
            }
            /// <summary>
            /// Pickup CMD
            /// </summary>
            /// <returns>CMD</returns>
            public String PickupCMD()
            {
                return this.deviceIDValue.CMD;
            }
            /// <summary>
            /// Pickup MDL
            /// </summary>
            /// <returns>MDL</returns>
            public String PickupMDL()
            {
                return this.deviceIDValue.MDL;
            }
            /// <summary>
            /// Pickup DES
            /// </summary>
            /// <returns>DES</returns>
            public String PickupDES()
            {
                return null;
            }
            /// <summary>
            /// Pickup CLASS
            /// </summary>
            /// <returns>CLASS</returns>
            public String PickupCLASS()
            {
                return this.deviceIDValue.CLASS;
            }
            /// <summary>
            /// Pickup VER
            /// </summary>
            /// <returns>VER</returns>
            public String PickupVER()
            {
                return this.deviceIDValue.VER;
            }
            /// <summary>
            /// Pickup SID
            /// </summary>
            /// <returns>SID</returns>
            public String PickupSID()
            {
                // The SN piece serves as the SID for this series.
                return this.deviceIDValue.SN;
            }
            /// <summary>
            /// Pickup MODE
            /// </summary>
            /// <returns>MODE</returns>
            public String PickupMODE()
            {
                // The MODE piece, at index 7, is the last piece this layout reads.
                return this.deviceIDValue.MODE;
            }
            /// <summary>
            /// Pickup FMI
            /// </summary>
            /// <returns>FMI</returns>
            public String PickupFMI()
            {
                // Returns String.Empty rather than null, as do LASTEVENT and CAPABILITY below.
                return String.Empty;
            }
            /// <summary>
            /// Pickup LASTEVENT
            /// </summary>
            /// <returns>LASTEVENT</returns>
            public String PickupLastEvent()
            {
                return String.Empty;
            }
            /// <summary>
            /// Pickup CAPABILITY
            /// </summary>
            /// <returns>CAPABILITY</returns>
            public String PickupCAPABILITY()
            {
                return String.Empty;
            }
            /// <summary>
            /// Pickup STATUSVERSION
            /// </summary>
            /// <returns>STATUSVERSION</returns>
            public String PickupStatusVersion()
            {
                return this.deviceIDValue.STATUS.STATUSVERSION;
            }
            /// <summary>
            /// Pickup OPERATINGSTATE
            /// </summary>
            /// <returns>OPERATINGSTATE</returns>
            public UInt32 PickupOperationgState()
            {
                return this.deviceIDValue.STATUS.OPERATINGSTATE;
            }
            /// <summary>
            /// Pickup NOWSTATE
            /// </summary>
            /// <returns>NOWSTATE</returns>
            public String PickupNowState()
            {
                return this.deviceIDValue.STATUS.NOWSTATE;
            }
            /// <summary>
            /// Pickup IsReady
            /// </summary>
            /// <returns>IsReady</returns>
            public Boolean PickupIsReady()
            {
                // Same single-bit readiness test as the other parsers.
                return (this.deviceIDValue.STATUS.OPERATINGSTATE & 0x40000000) == 0;
            }
            /// <summary>
            /// Pickup COMMCHANNELBUSY
            /// </summary>
            /// <returns>COMMCHANNELBUSY</returns>
            public String PickupComandChannelBusy()
            {
                return this.deviceIDValue.STATUS.COMMCHANNELBUSY;
            }
            /// <summary>
            /// Pickup INKTYPE
            /// </summary>
            /// <returns>INKTYPE</returns>
            public String PickupInkType()
            {
                return this.deviceIDValue.STATUS.INKTYPE;
            }
            /// <summary>
            /// Pickup SlotNum
            /// </summary>
            /// <returns>SlotNum</returns>
            public int PickupSlotNum()
            {
                // Two characters per slot; for example, 8 characters give 4 slots. Record 03 must
                // have been read.
                return (this.deviceIDValue.STATUS.INKTYPEARRAY.Length / 2);
            }
            /// <summary>
            /// Pickup InkName
            /// </summary>
            /// <param name="slot">Slot Number</param>
            /// <returns>InkName</returns>
            public String PickupInkName(int slot)
            {
                if (slot >= PickupSlotNum())
                {
                    return null;
                }
                // Slot n starts at character n*2.
                return this.InkTypeArray2InkTypeName(this.deviceIDValue.STATUS.INKTYPEARRAY.Substring(slot * 2));
            }
            /// <summary>
            /// Pickup InkColor
            /// </summary>
            /// <param name="slot">Slot Number</param>
            /// <returns>InkColor</returns>
            public String PickupInkColor(int slot)
            {
                if (slot >= PickupSlotNum())
                {
                    return null;
                }
                // The identity order leaves the slot unchanged; slot 3 reads characters 6 and 7.
                return this.InkTypeArray2InkTypeColor(this.deviceIDValue.STATUS.INKTYPEARRAY.Substring(CARTRIDGE2HEAD[PickupMDL()][slot] * 2));
            }
            /// <summary>
            /// Pickup Now State on Ink Ends Cartridge
            /// </summary>
            /// <returns>Ink Ends Cartridge State</returns>
            public String PickupInkEmpty()
            {
                return this.deviceIDValue.STATUS.INKEMPTY;
            }
            /// <summary>
            /// Pickup InkCapacity
            /// </summary>
            /// <param name="slot">Slot Number</param>
            /// <returns>InkCapacity</returns>
            public UInt16 PickupInkCapacity(int slot)
            {
                if (slot >= PickupSlotNum())
                {
                    return 0xFFFF;
                }
                // Four hex characters per slot from record 05, twice the width of the ink codes.
                return UInt16.Parse(this.deviceIDValue.STATUS.INKCAPACITY.Substring(slot * 4, 4),
                    System.Globalization.NumberStyles.HexNumber);
            }
            /// <summary>
            /// Pickup InkRemain
            /// </summary>
            /// <param name="slot">Slot Number</param>
            /// <returns>InkRemain</returns>
            public UInt16 PickupInkRemain(int slot)
            {
                if(slot >= PickupSlotNum())
                {
                    return 0xFFFF;
                }
                // Four hex characters per slot from record 06.
                return UInt16.Parse(this.deviceIDValue.STATUS.INKREMAIN.Substring(slot * 4, 4),
                    System.Globalization.NumberStyles.HexNumber);
            }
            /// <summary>
            /// Pickup PrintAreaLength
            /// </summary>
            /// <returns>PrintAreaLength</returns>
            public Double PickupPrintAreaLength()
            {
                // Record 0A read whole, unscaled.
                Double length = UInt16.Parse(this.deviceIDValue.STATUS.MEDIAREMAIN,
                    System.Globalization.NumberStyles.HexNumber);
                return length;
            }
            /// <summary>
            /// Pickup PrintAreaWidth
            /// </summary>
            /// <returns>PrintAreaWidth</returns>
            public Double PickupPrintAreaWidth()
            {
                Double width = UInt16.Parse(this.deviceIDValue.STATUS.PRINTAREAWID,
                    System.Globalization.NumberStyles.HexNumber);
                return width;
            }
            /// <summary>
            /// Pickup HEATINGTEMPERTURE
            /// </summary>
            /// <returns>HEATINGTEMPERTURE</returns>
            public String PickupHeatingTemperture()
            {
                // Raw record 08, or null if the reply had none.
                return this.deviceIDValue.STATUS.HEATINGTEMPER;
            }
            /// <summary>
            /// Pickup HEATINGCONTROL
            /// </summary>
            /// <returns>HEATINGCONTROL</returns>
            public String PickupHeatingControl()
            {
                // Raw record 09, or null.
                return this.deviceIDValue.STATUS.HEATINGCONTROL;
            }
            /// <summary>
            /// Pickup CONTROLINFO
            /// </summary>
            /// <returns>CONTROLINFO</returns>
            public String PickupControlInfo()
            {
                // Raw record FF, or null.
                return this.deviceIDValue.STATUS.CONTROLINFO;
            }
            #endregion
            /// <summary>
            /// SDeviceIDValue Structure
            /// </summary>
            private struct SDeviceIDValue
            {
                /// <summary>
                /// Eight fields, one per piece of the SPI layout.
                /// </summary>
                public String MFG;
                public String CMD;
                public String MDL;
                public String CLASS;
                public String VER;
                public SSTATUS STATUS;
                public String SN;
                public String MODE;

                public struct SSTATUS
                {
                    public String STATUSVERSION;
                    public UInt32 OPERATINGSTATE;
                    public String NOWSTATE;
                    public String COMMCHANNELBUSY;
                    public String INKTYPE;
                    public String INKTYPEARRAY;
                    public String INKEMPTY;
                    public String INKCAPACITY;
                    public String INKREMAIN;
                    public String PRINTAREAWID;
                    public String HEATINGTEMPER;
                    public String HEATINGCONTROL;
                    public String MEDIAREMAIN;
                    public String CONTROLINFO;
                }
            }
        }
        /// <summary>
        /// PrinterPacketAnalysis
        /// </summary>
        public static class PrinterPacketAnalysis
        {
            /// <summary>
            /// Initialize OperatingStateList
            /// </summary>
            private static readonly List<UInt32> OpratingStateList = new List<UInt32>()
            {
                0x80000000,
                0x00040000,
                0x00000800,
                0x00020000,
                0x00400000,
                0x00200000,
                0x00001000,
                0x00004000,
                0x00080000,
                0x00800000,
                0x00010000,
                0x01000000,
                0x00002000,
                0x00100000,
                0x02000000,
                0x04000000,
                0x10000000,
                0x08000000,
                0x40000000,
                0x00008000,
                0x20000000,
            };
            /// <summary>
            /// Initialize OperatingNumber2OpratingID
            /// </summary>
            private static readonly Dictionary<UInt32, String> OpratingNumber2OpratingID = new Dictionary<UInt32, string>()
            {
                { 0x80000000,"SECONDARY_POWER_OFF"},
                { 0x00040000,"EMERGENCY_STOP"},
                { 0x00000800,"STOP_BY_ERROR"},
                { 0x00020000, "INK_NOT_READY"},
                { 0x00400000, "STOP_BY_NO_CARTRIDGE"},
                { 0x00200000, "STOP_BY_INK_EMPTY"},
                { 0x00001000, "STOP_BY_WARNING"},
                { 0x00004000, "CLEANING"},
                { 0x00080000, "SLEEPING"},
                { 0x00800000, "MENU"},
                { 0x00010000, "END_OF_MEDIA"},
                { 0x01000000, "CANCELING"},
                { 0x00002000, "STOP_BY_PRINT_NOT_READY"},
                { 0x00100000, "STOP_BY_HEAD_HEIGHT"},
                { 0x02000000, "PAUSE"},
                { 0x04000000, "DRYING"},
                { 0x10000000, "PRINTING"},
                { 0x08000000, "CUTTING"},
                { 0x40000000, "NOT_READY"},
                { 0x00008000, "HEATER_READY"},
                { 0x20000000, "READY"},
            };
            /// <summary>
            /// Pickup NowState by OPERATINGSTATE
            /// </summary>
            /// <param name="OPERATINGSTATE">OPERATINGSTATE</param>
            /// <returns>NowState(ID)</returns>
            public static String Operatingstate2NowState(UInt32 OPERATINGSTATE)
            {
                // Scans OpratingStateList in its fixed order and returns the name of the first bit
                // found set, so the list order is the priority when several bits are on. Example:
                // 0x30000000 has both 0x10000000 and 0x20000000 set; 0x10000000 comes first in the
                // list, so the result is PRINTING, not READY.
                foreach (UInt32 ope in OpratingStateList)
                {
                    if ((OPERATINGSTATE & ope) != 0)
                    {
                        // Every entry in the list must also be a key of OpratingNumber2OpratingID,
                        // or this lookup throws KeyNotFoundException.
                        return OpratingNumber2OpratingID[ope];
                    }
                }
                // When no listed bit is set, including a state of 0, the result is NOT_CONNECT,
                // the same text PrinterInfo.PickupNowState returns when no parser is chosen.
                return "NOT_CONNECT";
            }
            /// <summary>
            /// Get printer model
            /// </summary>
            /// <param name="deviceID">DeviceID</param>
            /// <returns>PRINTERMODEL</returns>
            public static PRINTERMODEL getPrinterModel(String deviceID)
            {
                // Starts from EXCLUDED, so text that matches none of the seven lists reports
                // EXCLUDED rather than UNKNOWN. The lists share no names, so the order of the
                // checks does not change the result.
                PRINTERMODEL model = PRINTERMODEL.EXCLUDED;

                // The input is the raw third piece, for example "MDL:LEF-12", so the "MDL:" prefix
                // is part of the match.
                if(IsLEFSeries(deviceID))
                {
                    model = PRINTERMODEL.LEF;
                }
                else if(IsLECSeries(deviceID))
                {
                    model = PRINTERMODEL.LEC;
                }
                else if(IsLEC2Series(deviceID))
                {
                    model = PRINTERMODEL.LEC2;
                }
                else if(IsLEJSeries(deviceID))
                {
                    model = PRINTERMODEL.LEJ;
                }
                else if(IsSPISeries(deviceID))
                {
                    model = PRINTERMODEL.SPI;
                }
                else if(IsVGSeries(deviceID))
                {
                    model = PRINTERMODEL.VG;
                }
                else if(IsSGSeries(deviceID))
                {
                    model = PRINTERMODEL.SG;
                }
                return model;
            }
            /// <summary>
            /// Get PrinterInformation
            /// </summary>
            /// <param name="packet">packet data</param>
            /// <returns>value</returns>
            public static String getDeviceIDValue(String packet)
            {
                // Cuts at the first colon only. Example: "MDL:SG-300" gives "SG-300", and "A:B:C"
                // gives "B:C". Without a colon, IndexOf gives -1, point becomes 0 and the piece is
                // returned whole; a null piece throws.
                int point = packet.IndexOf(":");
                point += 1;
                String value = packet.Remove(0, point);
                return value;
            }

            /// <summary>
            /// Different printer models
            /// </summary>
            public enum PRINTERMODEL
            {
                /// <summary>
                /// UNKNOWN is the default of an unset field. EXCLUDED is what getPrinterModel
                /// returns for unmatched text, and the series switch in DeviceIDPacketAnalysis
                /// rejects both.
                /// </summary>
                UNKNOWN = 0,
                LEF = 1,
                LEC = 2,
                LEC2 = 3,
                LEJ = 4,
                SPI = 5,
                VG = 6,
                SG = 7,
                EXCLUDED = 8,
            }
        }
        /// <summary>
        /// LEFPrinterInformation
        /// </summary>
        private class LEFPrinterInformation : IPrinterInfo
        {
            /// <summary>
            /// Eleven-piece layout with two-character ink codes. Its status uses records 0B and 0C
            /// for print-area length and width instead of 0A and 07, and both are divided by ten.
            /// PickupMDL renames two models so that the tables keyed by model name find them.
            /// </summary>
            private SDeviceIDValue deviceIDValue;
            /// <summary>
            /// Orders differ by model. Example: for LEF-20, slot 0 reads code 5 (characters 10 and
            /// 11); for LEF2-300, slot 4 reads code 0. LEF-300 and LEF2-300 have seven entries to
            /// match their fixed slot count.
            /// </summary>
            private Dictionary<String, Int32[]> CARTRIDGE2HEAD = new Dictionary<String, Int32[]>()
            {
                { "LEF-12", new Int32[] {2, 3, 4, 5, 1, 0}},
                { "LEF-12i", new Int32[] {2, 3, 4, 5, 1, 0}},
                { "LEF-20", new Int32[] {5, 4, 3, 2, 1, 0}},
                { "LEF-200", new Int32[] {5, 4, 3, 2, 1, 0}},
                { "LEF-300", new Int32[] {0, 1, 2, 3, 4, 5, 6}},
                { "LEF2-200", new Int32[] {5, 4, 3, 2, 1, 0}},
                { "LEF2-300", new Int32[] {2, 3, 4, 5, 0, 1, 6}},
            };
            /// <summary>
            /// Constructor
            /// </summary>
            public LEFPrinterInformation()
            {
                // Seed returned by the ink-type builder until a combination matches.
                this.deviceIDValue.STATUS.INKTYPE = "UNKNOWN";
            }
            /// <summary>
            /// Set DeviceID
            /// </summary>
            /// <param name="printerinfo">DeviceID String</param>
            public void Packet2DeviceIDValue(String[] printerinfo)
            {
                // Eleven pieces: MFG, CMD, MDL, CLASS, VER, the status at index 5, SN, MODE, FMI,
                // LASTEVENT and CAPABILITY. The raw MDL is stored; renaming happens only in
                // PickupMDL.
                this.deviceIDValue.MFG = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[0]);
                this.deviceIDValue.CMD = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[1]);
                this.deviceIDValue.MDL = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[2]);
                this.deviceIDValue.CLASS = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[3]);
                this.deviceIDValue.VER = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[4]);
                this.deviceIDValue.STATUS = this.DeviceIDValue2DeviceIDState(PrinterPacketAnalysis.getDeviceIDValue(printerinfo[5]));
                this.deviceIDValue.SN = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[6]);
                this.deviceIDValue.MODE = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[7]);
                this.deviceIDValue.FMI = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[8]);
                this.deviceIDValue.LASTEVENT = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[9]);
                this.deviceIDValue.CAPABILITY = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[10]);
            }
            /// <summary>
            /// Get DeviceIDValue
            /// </summary>
            /// <param name="strStatus">status partion</param>
            /// <returns>DeviceIDValue</returns>
            private SDeviceIDValue.SSTATUS DeviceIDValue2DeviceIDState(String strStatus)
            {
                // LEF knows ids 00 to 06, 0B, 0C and FF; 07 and 0A are skipped here, so the fields
                // read from them by other series stay unused in this struct.
                int length = strStatus.Length;
                SDeviceIDValue.SSTATUS status;
                status = new SDeviceIDValue.SSTATUS();
                while (length > 0)
                {
                    String id = strStatus.Substring(0, 2);
                    Byte count = Byte.Parse(strStatus.Substring(2, 2),
                        System.Globalization.NumberStyles.HexNumber);
                    // A record longer than the remaining text stops the walk.
                    if(count + 4 > length)
                    {
                        break;
                    }

                    switch (id)
                    {
                        case "00":
                            status.STATUSVERSION = strStatus.Substring(4, count);
                            break;
                        case "01":
                            status.OPERATINGSTATE = UInt32.Parse(strStatus.Substring(4, count),
                                System.Globalization.NumberStyles.HexNumber);
                            status.NOWSTATE = PrinterPacketAnalysis.Operatingstate2NowState(status.OPERATINGSTATE);
                            break;
                        case "02":
                            status.COMMCHANNELBUSY = strStatus.Substring(4, count);
                            break;
                        case "03":
                            status.INKTYPEARRAY = strStatus.Substring(4, count);
                            status.INKTYPE = this.DeviceIDValue2InkType(strStatus.Substring(4, count));
                            break;
                        case "04":
                            status.INKEMPTY = strStatus.Substring(4, count);
                            break;
                        case "05":
                            status.INKCAPACITY = strStatus.Substring(4, count);
                            break;
                        case "06":
                            status.INKREMAIN = strStatus.Substring(4, count);
                            break;
                        case "0B":
                            status.PRINTAREALEN = strStatus.Substring(4, count);
                            break;
                        case "0C":
                            status.PRINTAREAWID = strStatus.Substring(4, count);
                            break;
                        case "FF":
                            status.CONTROLINFO = strStatus.Substring(4, count);
                            break;
                        default:
                            break;
                    }
                    // Advances by header plus value length.
                    strStatus = strStatus.Remove(0, count + 4);
                    length = strStatus.Length;
                }
                return status;
            }
            /// <summary>
            /// Get InkTypeName
            /// </summary>
            /// <param name="deviceIDValue">deviceID information</param>
            /// <returns>InkTypeName</returns>
            private String InkTypeArray2InkTypeName(String deviceIDValue)
            {
                // Same two-character code set as LEC: the 90 group, the D group (ECO4) and the E
                // group (ECO3).
                String colorCode = deviceIDValue.Substring(0, 2);
                switch (colorCode)
                {
                    case "90":
                        {
                            return ("ECO-K");
                        }
                    case "91":
                        {
                            return ("ECO-C");
                        }
                    case "92":
                        {
                            return ("ECO-M");
                        }
                    case "93":
                        {
                            return ("ECO-Y");
                        }
                    case "98":
                        {
                            return ("ECO-W");
                        }
                    case "99":
                        {
                            return ("ECO-Gl");
                        }
                    case "9D":
                        {
                            return ("ECO-Pr");
                        }
                    case "D0":
                        {
                            return ("ECO4-K");
                        }
                    case "D1":
                        {
                            return ("ECO4-C");
                        }
                    case "D2":
                        {
                            return ("ECO4-M");
                        }
                    case "D3":
                        {
                            return ("ECO4-Y");
                        }
                    case "D8":
                        {
                            return ("ECO4-W");
                        }
                    case "D9":
                        {
                            return ("ECO4-Gl");
                        }
                    case "E0":
                    {
                        return ("ECO3-K");
                    }
                    case "E1":
                    {
                        return ("ECO3-C");
                    }
                    case "E2":
                    {
                        return ("ECO3-M");
                    }
                    case "E3":
                    {
                        return ("ECO3-Y");
                    }
                    case "E8":
                    {
                        return ("ECO3-W");
                    }
                    case "E9":
                    {
                        return ("ECO3-Gl");
                    }
                    default:
                        {
                            return null;
                        }
                }
            }
            /// <summary>
            /// Get InkTypeColor
            /// </summary>
            /// <param name="deviceIDValue">deviceID information</param>
            /// <returns>InkTypeColor</returns>
            private String InkTypeArray2InkTypeColor(String deviceIDValue)
            {
                // 90, D0 and E0 all give BK, and so on for the other colours.
                String colorCode = deviceIDValue.Substring(0, 2);
                switch (colorCode)
                {
                    case "90":
                        {
                            return ("BK");
                        }
                    case "91":
                        {
                            return ("CY");
                        }
                    case "92":
                        {
                            return ("MG");
                        }
                    case "93":
                        {
                            return ("YE");
                        }
                    case "98":
                        {
                            return ("WH");
                        }
                    case "99":
                        {
                            return ("GL");
                        }
                    case "9D":
                        {
                            return ("PR");
                        }
                    case "D0":
                        {
                            return ("BK");
                        }
                    case "D1":
                        {
                            return ("CY");
                        }
                    case "D2":
                        {
                            return ("MG");
                        }
                    case "D3":
                        {
                            return ("YE");
                        }
                    case "D8":
                        {
                            return ("WH");
                        }
                    case "D9":
                        {
                            return ("GL");
                        }
                    case "E0":
                    {
                        return ("BK");
                    }
                    case "E1":
                    {
                        return ("CY");
                    }
                    case "E2":
                    {
                        return ("MG");
                    }
                    case "E3":
                    {
                        return ("YE");
                    }
                    case "E8":
                    {
                        return ("WH");
                    }
                    case "E9":
                    {
                        return ("GL");
                    }
                    default:
                        {
                            return null;
                        }
                }
            }
            /// <summary>
            /// Get InkType
            /// </summary>
            /// <param name="InkTypeArray">InkTypeArray</param>
            /// <returns>InkType</returns>
            private String DeviceIDValue2InkType(String InkTypeArray)
            {
                // Lists of six or eight codes, two characters each; several sets appear in more
                // than one order and map to the same name. Example: "989890939291" gives
                // "ECO-W,ECO-W,ECO-K,ECO-Y,ECO-M,ECO-C", which, like the C, M, Y, K, W, W order,
                // becomes "ECO-UV CMYKWW".
                int Length = InkTypeArray.Length;
                String InkTypeArrayName = "";
                while (Length >= 2)
                {
                    InkTypeArrayName += this.InkTypeArray2InkTypeName(InkTypeArray.Substring(0, 2));
                    InkTypeArray = InkTypeArray.Remove(0, 2);
                    Length = InkTypeArray.Length;
                    if (Length >= 2)
                    {
                        InkTypeArrayName += ",";
                    }
                }
                // Each case is an exact ordered list, so every order a printer may report needs
                // its own case.
                switch (InkTypeArrayName)
                {
                    case "ECO-C,ECO-M,ECO-Y,ECO-K,ECO-W,ECO-W":
                        {
                            return ("ECO-UV CMYKWW");
                        }
                    case "ECO-C,ECO-M,ECO-Y,ECO-K,ECO-Pr,ECO-W":
                        {
                            return ("ECO-UV CMYKPrW");
                        }
                    case "ECO-C,ECO-M,ECO-Y,ECO-K,ECO-Gl,ECO-W":
                        {
                            return ("ECO-UV CMYKGlW");
                        }
                    case "ECO3-C,ECO3-M,ECO3-Y,ECO3-K,ECO3-W,ECO3-W":
                    {
                        return ("ECO-UV3 CMYKWW");
                    }
                    case "ECO3-C,ECO3-M,ECO3-Y,ECO3-K,ECO3-Pr,ECO3-W":
                    {
                        return ("ECO-UV3 CMYKPrW");
                    }
                    case "ECO3-C,ECO3-M,ECO3-Y,ECO3-K,ECO3-Gl,ECO3-W":
                    {
                        return ("ECO-UV3 CMYKGlW");
                    }
                    case "ECO4-C,ECO4-M,ECO4-Y,ECO4-K,ECO4-W,ECO4-W":
                        {
                            return ("ECO-UV4 CMYKWW");
                        }
                    case "ECO4-C,ECO4-M,ECO4-Y,ECO4-K,ECO-Pr,ECO4-W":
                        {
                            return ("ECO-UV4 CMYKPrW");
                        }
                    case "ECO4-C,ECO4-M,ECO4-Y,ECO4-K,ECO4-Gl,ECO4-W":
                        {
                            return ("ECO-UV4 CMYKGlW");
                        }
                    case "ECO-C,ECO-M,ECO-Y,ECO-K,ECO-Pr,ECO-Gl,ECO-W,ECO-W":
                    {
                        return ("ECO-UV PrGlWW");
                    }
                    case "ECO-C,ECO-M,ECO-Y,ECO-K,ECO-Gl,ECO-Gl,ECO-W,ECO-W":
                    {
                        return ("ECO-UV GlGlWW");
                    }
                    case "ECO4-C,ECO4-M,ECO4-Y,ECO4-K,ECO-Pr,ECO4-Gl,ECO4-W,ECO4-W":
                    {
                        return ("ECO-UV4 PrGlWW");
                    }
                    case "ECO4-C,ECO4-M,ECO4-Y,ECO4-K,ECO4-Gl,ECO4-Gl,ECO4-W,ECO4-W":
                    {
                        return ("ECO-UV4 GlGlWW");
                    }
                    case "ECO-W,ECO-W,ECO-K,ECO-Y,ECO-M,ECO-C":
                    {
                        return ("ECO-UV CMYKWW");
                    }
                    case "ECO3-W,ECO3-W,ECO3-K,ECO3-Y,ECO3-M,ECO3-C":
                    {
                        return ("ECO-UV3 CMYKWW");
                    }
                    case "ECO4-W,ECO4-W,ECO4-K,ECO4-Y,ECO4-M,ECO4-C":
                    {
                        return ("ECO-UV4 CMYKWW");
                    }
                    case "ECO-W,ECO-Gl,ECO-K,ECO-Y,ECO-M,ECO-C":
                    {
                        return ("ECO-UV CMYKGlW");
                    }
                    case "ECO3-W,ECO3-Gl,ECO3-K,ECO3-Y,ECO3-M,ECO3-C":
                    {
                        return ("ECO-UV3 CMYKGlW");
                    }
                    case "ECO4-W,ECO4-Gl,ECO4-K,ECO4-Y,ECO4-M,ECO4-C":
                    {
                        return ("ECO-UV4 CMYKGlW");
                    }
                    case "ECO-W,ECO-Pr,ECO-K,ECO-Y,ECO-M,ECO-C":
                    {
                        return ("ECO-UV CMYKPrW");
                    }
                    case "ECO3-W,ECO3-Pr,ECO3-K,ECO3-Y,ECO3-M,ECO3-C":
                    {
                        return ("ECO-UV3 CMYKPrW");
                    }
                    case "ECO4-W,ECO-Pr,ECO4-K,ECO4-Y,ECO4-M,ECO4-C":
                    {
                        return ("ECO-UV4 CMYKPrW");
                    }
                    case "ECO-Pr,ECO-Gl,ECO-C,ECO-M,ECO-Y,ECO-K,ECO-W,ECO-W":
                    {
                        return ("ECO-UV PrGlWW");
                    }
                    case "ECO-Gl,ECO-Gl,ECO-C,ECO-M,ECO-Y,ECO-K,ECO-W,ECO-W":
                    {
                        return ("ECO-UV GlGlWW");
                    }
                    case "ECO-Pr,ECO4-Gl,ECO4-C,ECO4-M,ECO4-Y,ECO4-K,ECO4-W,ECO4-W":
                    {
                        return ("ECO-UV4 PrGlWW");
                    }
                    case "ECO4-Gl,ECO4-Gl,ECO4-C,ECO4-M,ECO4-Y,ECO4-K,ECO4-W,ECO4-W":
                    {
                        return ("ECO-UV4 GlGlWW");
                    }
                    default:
                    {
                        // No match keeps the INKTYPE stored from the previous reply.
                        return this.deviceIDValue.STATUS.INKTYPE;
                    }
                }
            }
            #region IPrinterInfo 멤버
            /// <summary>
            /// Pickup MFG
            /// </summary>
            /// <returns>MFG</returns>
            public String PickupMFG()
            {
                return this.deviceIDValue.MFG;
            }
            /// <summary>
            /// Pickup CMD
            /// </summary>
            /// <returns>CMD</returns>
            public String PickupCMD()
            {
                return this.deviceIDValue.CMD;
            }
            /// <summary>
            /// Pickup MDL
            /// </summary>
            /// <returns>MDL</returns>
            public String PickupMDL()
            {
                // LEF-300M is reported as LEF-300, and SF-200 as LEF2-200. PickupSlotNum and
                // PickupInkColor both go through here, so these two models use the slot count and
                // CARTRIDGE2HEAD entry of the name they are mapped to; the raw MDL stays in the
                // struct.
                if (this.deviceIDValue.MDL == "LEF-300M")
                {
                    return "LEF-300";
                }
                if (this.deviceIDValue.MDL == "SF-200")
                {
                    return "LEF2-200";
                }
                return this.deviceIDValue.MDL;
            }
            /// <summary>
            /// Pickup DES
            /// </summary>
            /// <returns>DES</returns>
            public String PickupDES()
            {
                return null;
            }
            /// <summary>
            /// Pickup CLASS
            /// </summary>
            /// <returns>CLASS</returns>
            public String PickupCLASS()
            {
                return this.deviceIDValue.CLASS;
            }
            /// <summary>
            /// Pickup VER
            /// </summary>
            /// <returns>VER</returns>
            public String PickupVER()
            {
                return this.deviceIDValue.VER;
            }
            /// <summary>
            /// Pickup SID
            /// </summary>
            /// <returns>SID</returns>
            public String PickupSID()
            {
                // The SN piece serves as the SID for this series.
                return this.deviceIDValue.SN;
            }
            /// <summary>
            /// Pickup MODE
            /// </summary>
            /// <returns>MODE</returns>
            public String PickupMODE()
            {
                return this.deviceIDValue.MODE;
            }
            /// <summary>
            /// Pickup FMI
            /// </summary>
            /// <returns>FMI</returns>
            public String PickupFMI()
            {
                return this.deviceIDValue.FMI;
            }
            /// <summary>
            /// Pickup LASTEVENT
            /// </summary>
            /// <returns>LASTEVENT</returns>
            public String PickupLastEvent()
            {
                return this.deviceIDValue.LASTEVENT;
            }
            /// <summary>
            /// Pickup CAPABILITY
            /// </summary>
            /// <returns>CAPABILITY</returns>
            public String PickupCAPABILITY()
            {
                return this.deviceIDValue.CAPABILITY;
            }
            /// <summary>
            /// Pickup STATUSVERSION
            /// </summary>
            /// <returns>STATUSVERSION</returns>
            public String PickupStatusVersion()
            {
                return this.deviceIDValue.STATUS.STATUSVERSION;
            }
            /// <summary>
            /// Pickup OPERATINGSTATE
            /// </summary>
            /// <returns>OPERATINGSTATE</returns>
            public UInt32 PickupOperationgState()
            {
                return this.deviceIDValue.STATUS.OPERATINGSTATE;
            }
            /// <summary>
            /// Pickup NOWSTATE
            /// </summary>
            /// <returns>NOWSTATE</returns>
            public String PickupNowState()
            {
                return this.deviceIDValue.STATUS.NOWSTATE;
            }
            /// <summary>
            /// Pickup IsReady
            /// </summary>
            /// <returns>IsReady</returns>
            public Boolean PickupIsReady()
            {
                // Same single-bit readiness test as the other parsers.
                return (this.deviceIDValue.STATUS.OPERATINGSTATE & 0x40000000) == 0;
            }
            /// <summary>
            /// Pickup COMMCHANNELBUSY
            /// </summary>
            /// <returns>COMMCHANNELBUSY</returns>
            public String PickupComandChannelBusy()
            {
                return this.deviceIDValue.STATUS.COMMCHANNELBUSY;
            }
            /// <summary>
            /// Pickup INKTYPE
            /// </summary>
            /// <returns>INKTYPE</returns>
            public String PickupInkType()
            {
                return this.deviceIDValue.STATUS.INKTYPE;
            }
            /// <summary>
            /// Pickup SlotNum
            /// </summary>
            /// <returns>SlotNum</returns>
            public int PickupSlotNum()
            {
                // LEF-300 (and so LEF-300M) and LEF2-300 are fixed at seven slots; other models
                // count two characters per slot.
                if(PickupMDL() == "LEF-300")
                {
                    return 7;
                }
                if(PickupMDL() == "LEF2-300")
                {
                    return 7;
                }
                // Record 03 must have been read for the remaining models, as its Length is used.
                return (this.deviceIDValue.STATUS.INKTYPEARRAY.Length / 2);
            }
            /// <summary>
            /// Pickup InkName
            /// </summary>
            /// <param name="slot">Slot Number</param>
            /// <returns>InkName</returns>
            public String PickupInkName(int slot)
            {
                if (slot >= PickupSlotNum())
                {
                    return null;
                }
                // Names are read in array order at slot*2, without the remap used for colours.
                return this.InkTypeArray2InkTypeName(this.deviceIDValue.STATUS.INKTYPEARRAY.Substring(slot * 2));
            }
            /// <summary>
            /// Pickup InkColor
            /// </summary>
            /// <param name="slot">Slot Number</param>
            /// <returns>InkColor</returns>
            public String PickupInkColor(int slot)
            {
                if (slot >= PickupSlotNum())
                {
                    return null;
                }
                // Example for LEF-12: slot 4 maps to code 1, which is read at characters 2 and 3.
                // The mapped name must be a key of CARTRIDGE2HEAD.
                return this.InkTypeArray2InkTypeColor(this.deviceIDValue.STATUS.INKTYPEARRAY.Substring(CARTRIDGE2HEAD[PickupMDL()][slot] * 2));
            }
            /// <summary>
            /// Pickup Now State on Ink Ends Cartridge
            /// </summary>
            /// <returns>Ink Ends Cartridge State</returns>
            public String PickupInkEmpty()
            {
                return this.deviceIDValue.STATUS.INKEMPTY;
            }
            /// <summary>
            /// Pickup InkCapacity
            /// </summary>
            /// <param name="slot">Slot Number</param>
            /// <returns>InkCapacity</returns>
            public UInt16 PickupInkCapacity(int slot)
            {
                if (slot >= PickupSlotNum())
                {
                    return 0xFFFF;
                }
                // Four hex characters per slot from record 05, twice the width of the ink codes.
                return UInt16.Parse(this.deviceIDValue.STATUS.INKCAPACITY.Substring(slot * 4, 4), 
                    System.Globalization.NumberStyles.HexNumber);
            }
            /// <summary>
            /// Pickup InkRemain
            /// </summary>
            /// <param name="slot">Slot Number</param>
            /// <returns>InkRemain</returns>
            public UInt16 PickupInkRemain(int slot)
            {
                if(slot >= PickupSlotNum())
                {
                    return 0xFFFF;
                }
                // Four hex characters per slot from record 06.
                return UInt16.Parse(this.deviceIDValue.STATUS.INKREMAIN.Substring(slot * 4, 4),
                    System.Globalization.NumberStyles.HexNumber);
            }
            /// <summary>
            /// Pickup PrintAreaLength
            /// </summary>
            /// <returns>PrintAreaLength</returns>
            public Double PickupPrintAreaLength()
            {
                // The value is in tenths. Example: "04D2" is 1234 and gives 123.4. Record 0B must
                // have been present.
                Double length = UInt16.Parse(this.deviceIDValue.STATUS.PRINTAREALEN,
                    System.Globalization.NumberStyles.HexNumber) / 10.0;
                return length;
            }
            /// <summary>
            /// Pickup PrintAreaWidth
            /// </summary>
            /// <returns>PrintAreaWidth</returns>
            public Double PickupPrintAreaWidth()
            {
                // Record 0C is in tenths in the same way. Example: "0065" is 101 and gives 10.1.
                Double width = UInt16.Parse(this.deviceIDValue.STATUS.PRINTAREAWID,
                    System.Globalization.NumberStyles.HexNumber) / 10.0;
                return width;
            }
            /// <summary>
            /// Pickup HEATINGTEMPERTURE
            /// </summary>
            /// <returns>HEATINGTEMPERTURE</returns>
            public String PickupHeatingTemperture()
            {
                // LEF parses no heating records, so both heating methods return null.
                return null;
            }
            /// <summary>
            /// Pickup HEATINGCONTROL
            /// </summary>
            /// <returns>HEATINGCONTROL</returns>
            public String PickupHeatingControl()
            {
                return null;
            }
            /// <summary>
            /// Pickup CONTROLINFO
            /// </summary>
            /// <returns>CONTROLINFO</returns>
            public String PickupControlInfo()
            {
                // Raw record FF, or null.
                return this.deviceIDValue.STATUS.CONTROLINFO;
            }
            #endregion
            /// <summary>
            /// SDeviceIDValue Structure
            /// </summary>
            private struct SDeviceIDValue
            {
                public String MFG;
                public String CMD;
                public String MDL;
                public String CLASS;
                public String VER;
                public SSTATUS STATUS;
                public String SN;
                public String MODE;
                public String FMI;
                public String LASTEVENT;
                public String CAPABILITY;
                
                public struct SSTATUS
                {
                    public String STATUSVERSION;
                    public UInt32 OPERATINGSTATE;
                    public String NOWSTATE;
                    public String COMMCHANNELBUSY;
                    public String INKTYPE;
                    public String INKTYPEARRAY;
                    public String INKEMPTY;
                    public String INKCAPACITY;
                    public String INKREMAIN;
                    /// <summary>
                    /// Only this parser has a separate length field, filled from record 0B; the
                    /// others take length from record 0A.
                    /// </summary>
                    public String PRINTAREALEN;
                    public String PRINTAREAWID;
                    public String CONTROLINFO;
                }
            }
        }
        /// <summary>
        /// VGPrinterInformation
        /// </summary>
        public class VGPrinterInformation : IPrinterInfo
        {
            /// <summary>
            /// Twelve-piece layout like SG, with four-character ink codes and an eight-slot colour
            /// order. The order differs between the first VG models and the later ones.
            /// </summary>
            private SDeviceIDValue deviceIDValue;
            /// <summary>
            /// VG-640 and VG-540 share one order; the VG2, VF2 and VG3 models share another.
            /// Example: slot 0 reads code 2 (characters 8 to 11) on VG-640, but code 7 (characters
            /// 28 to 31) on VG2-640.
            /// </summary>
            private Dictionary<String, Int32[]> CARTRIDGE2HEAD = new Dictionary<String, Int32[]>()
            {
                { "VG-640", new Int32[] {2, 5, 0, 7, 6, 1, 4, 3}},
                { "VG-540", new Int32[] {2, 5, 0, 7, 6, 1, 4, 3}},
                { "VG2-640", new Int32[] {7, 0, 2, 5, 6, 1, 4, 3}},
                { "VG2-540", new Int32[] {7, 0, 2, 5, 6, 1, 4, 3}},
                { "VF2-640", new Int32[] {7, 0, 2, 5, 6, 1, 4, 3}},
                { "VG3-640", new Int32[] {7, 0, 2, 5, 6, 1, 4, 3}},
                { "VG3-540", new Int32[] {7, 0, 2, 5, 6, 1, 4, 3}},
            };
            /// <summary>
            /// Constructor
            /// </summary>
            public VGPrinterInformation()
            {
                // Seed returned by the ink-type builder until a combination matches.
                this.deviceIDValue.STATUS.INKTYPE = "UNKNOWN";
            }
            /// <summary>
            /// Set DeviceID
            /// </summary>
            /// <param name="printerinfo">DeviceID String</param>
            public void Packet2DeviceIDValue(String[] printerinfo)
            {
                // Same twelve-piece order as SG, with the status at index 6.
                this.deviceIDValue.MFG = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[0]);
                this.deviceIDValue.CMD = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[1]);
                this.deviceIDValue.MDL = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[2]);
                this.deviceIDValue.DES = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[3]);
                this.deviceIDValue.CLASS = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[4]);
                this.deviceIDValue.VER = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[5]);
                this.deviceIDValue.STATUS = this.DeviceIDValue2DeviceIDState(PrinterPacketAnalysis.getDeviceIDValue(printerinfo[6]));
                this.deviceIDValue.SID = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[7]);
                this.deviceIDValue.MODE = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[8]);
                this.deviceIDValue.FMI = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[9]);
                this.deviceIDValue.LASTEVENT = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[10]);
                this.deviceIDValue.CAPABILITY = PrinterPacketAnalysis.getDeviceIDValue(printerinfo[11]);
            }
            /// <summary>
            /// Get DeviceIDValue
            /// </summary>
            /// <param name="strStatus">status partion</param>
            /// <returns>DeviceIDValue</returns>
            private SDeviceIDValue.SSTATUS DeviceIDValue2DeviceIDState(String strStatus)
            {
                // VG knows ids 00 to 0A and has no FF case, so a control-info record is skipped.
                int length = strStatus.Length;
                SDeviceIDValue.SSTATUS status;
                status = new SDeviceIDValue.SSTATUS();
                while (length > 0)
                {
                    String id = strStatus.Substring(0, 2);
                    Byte count = Byte.Parse(strStatus.Substring(2, 2),
                        System.Globalization.NumberStyles.HexNumber);
                    // A record that overruns the text ends the walk.
                    if (count + 4 > length)
                    {
                        break;
                    }

                    switch (id)
                    {
                        case "00":
                            status.STATUSVERSION = strStatus.Substring(4, count);
                            break;
                        case "01":
                            status.OPERATINGSTATE = UInt32.Parse(strStatus.Substring(4, count),
                                System.Globalization.NumberStyles.HexNumber);
                            status.NOWSTATE = PrinterPacketAnalysis.Operatingstate2NowState(status.OPERATINGSTATE);
                            break;
                        case "02":
                            status.COMMCHANNELBUSY = strStatus.Substring(4, count);
                            break;
                        case "03":
                            status.INKTYPEARRAY = strStatus.Substring(4, count);
                            status.INKTYPE = this.DeviceIDValue2InkType(strStatus.Substring(4, count));
                            break;
                        case "04":
                            status.INKEMPTY = strStatus.Substring(4, count);
                            break;
                        case "05":
                            status.INKCAPACITY = strStatus.Substring(4, count);
                            break;
                        case "06":
                            status.INKREMAIN = strStatus.Substring(4, count);
                            break;
                        case "07":
                            status.PRINTAREAWID = strStatus.Substring(4, count);
                            break;
                        case "08":
                            status.HEATINGTEMPER = strStatus.Substring(4, count);
                            break;
                        case "09":
                            status.HEATINGCONTROL = strStatus.Substring(4, count);
                            break;
                        case "0A":
                            status.MEDIAREMAIN = strStatus.Substring(4, count);
                            break;
                        default:
                            break;
                    }
                    // Advances by header plus value length.
                    strStatus = strStatus.Remove(0, count + 4);
                    length = strStatus.Length;
                }
                return status;
            }
            /// <summary>
            /// Get InkTypeName
            /// </summary>
            /// <param name="deviceIDValue">deviceID information</param>
            /// <returns>InkTypeName</returns>
            private String InkTypeArray2InkTypeName(String deviceIDValue)
            {
                // The SG code set plus 1307 and the 1404 to 140B codes.
                String colorCode = deviceIDValue.Substring(0, 4);
                switch (colorCode)
                {
                    case "1000":
                    {
                        return ("TR-K");
                    }
                    case "1001":
                    {
                        return ("TR-C");
                    }
                    case "1002":
                    {
                        return ("TR-M");
                    }
                    case "1003":
                    {
                        return ("TR-Y");
                    }
                    case "1004":
                    {
                        return ("TR-Lc");
                    }
                    case "1005":
                    {
                        return ("TR-Lm");
                    }
                    case "1008":
                    {
                        return ("TR-W");
                    }
                    case "100B":
                    {
                        return ("TR-Lk");
                    }
                    case "1100":
                    {
                        return ("TE-K");
                    }
                    case "1101":
                    {
                        return ("TE-C");
                    }
                    case "1102":
                    {
                        return ("TE-M");
                    }
                    case "1103":
                    {
                        return ("TE-Y");
                    }
                    case "1200":
                    {
                        return ("TM-K");
                    }
                    case "1201":
                    {
                        return ("TM-C");
                    }
                    case "1202":
                    {
                        return ("TM-M");
                    }
                    case "1203":
                    {
                        return ("TM-Y");
                    }
                    case "1300":
                    {
                        return ("TR2-K");
                    }
                    case "1301":
                    {
                        return ("TR2-C");
                    }
                    case "1302":
                    {
                        return ("TR2-M");
                    }
                    case "1303":
                    {
                        return ("TR2-Y");
                    }
                    case "1304":
                    {
                        return ("TR2-Lc");
                    }
                    case "1305":
                    {
                        return ("TR2-Lm");
                    }
                    case "1306":
                    {
                        return ("TR2-Or");
                    }
                    case "1307":
                    {
                        return ("TR2-Gr");
                    }
                    case "1308":
                    {
                        return ("TR2-Wh");
                    }
                    case "130B":
                    {
                        return ("TR2-Lk");
                    }
                    case "1400":
                    {
                        return ("TE2-K");
                    }
                    case "1401":
                    {
                        return ("TE2-C");
                    }
                    case "1402":
                    {
                        return ("TE2-M");
                    }
                    case "1403":
                    {
                        return ("TE2-Y");
                    }
                    case "1404":
                    {
                        return ("TE2-Lc");
                    }
                    case "1405":
                    {
                        return ("TE2-Lm");
                    }
                    case "1406":
                    {
                        return ("TE2-Or");
                    }
                    case "140B":
                    {
                        return ("TE2-Lk");
                    }
                    default:
                    {
                        return null;
                    }
                }
            }
            /// <summary>
            /// Get InkTypeColor
            /// </summary>
            /// <param name="deviceIDValue">deviceID information</param>
            /// <returns>InkTypeColor</returns>
            private String InkTypeArray2InkTypeColor(String deviceIDValue)
            {
                // Codes from different families share a colour; for example, 1306 and 1406 both
                // give OR.
                String colorCode = deviceIDValue.Substring(0, 4);
                switch (colorCode)
                {
                    case "1000":
                    {
                        return ("BK");
                    }
                    case "1001":
                    {
                        return ("CY");
                    }
                    case "1002":
                    {
                        return ("MG");
                    }
                    case "1003":
                    {
                        return ("YE");
                    }
                    case "1004":
                    {
                        return ("LC");
                    }
                    case "1005":
                    {
                        return ("LM");
                    }
                    case "1008":
                    {
                        return ("WH");
                    }
                    case "100B":
                    {
                        return ("LK");
                    }
                    case "1100":
                    {
                        return ("BK");
                    }
                    case "1101":
                    {
                        return ("CY");
                    }
                    case "1102":
                    {
                        return ("MG");
                    }
                    case "1103":
                    {
                        return ("YE");
                    }
                    case "1200":
                    {
                        return ("BK");
                    }
                    case "1201":
                    {
                        return ("CY");
                    }
                    case "1202":
                    {
                        return ("MG");
                    }
                    case "1203":
                    {
                        return ("YE");
                    }
                    case "1300":
                    {
                        return ("BK");
                    }
                    case "1301":
                    {
                        return ("CY");
                    }
                    case "1302":
                    {
                        return ("MG");
                    }
                    case "1303":
                    {
                        return ("YE");
                    }
                    case "1304":
                    {
                        return ("LC");
                    }
                    case "1305":
                    {
                        return ("LM");
                    }
                    case "1306":
                    {
                        return ("OR");
                    }
                    case "1307":
                    {
                        return ("GR");
                    }
                    case "1308":
                    {
                        return ("WH");
                    }
                    case "130B":
                    {
                        return ("LK");
                    }
                    case "1400":
                    {
                        return ("BK");
                    }
                    case "1401":
                    {
                        return ("CY");
                    }
                    case "1402":
                    {
                        return ("MG");
                    }
                    case "1403":
                    {
                        return ("YE");
                    }
                    case "1404":
                    {
                        return ("LC");
                    }
                    case "1405":
                    {
                        return ("LM");
                    }
                    case "1406":
                    {
                        return ("OR");
                    }
                    case "140B":
                    {
                        return ("LK");
                    }
                    default:
                    {
                        return null;
                    }
                }
            }
            /// <summary>
            /// Get InkType
            /// </summary>
            /// <param name="InkTypeArray">InkTypeArray</param>
            /// <returns>InkType</returns>
            private String DeviceIDValue2InkType(String InkTypeArray)
            {
                // Eight-code lists. Example: "13021303130113001300130113031302" gives M, Y, C, K,
                // K, C, Y, M of TR2 and so "TR2 4C".
                int Length = InkTypeArray.Length;
                String InkTypeArrayName = "";
                while (Length >= 4)
                {
                    InkTypeArrayName += this.InkTypeArray2InkTypeName(InkTypeArray.Substring(0, 4));
                    InkTypeArray = InkTypeArray.Remove(0, 4);
                    Length = InkTypeArray.Length;
                    if (Length >= 4) 
                    {
                        InkTypeArrayName += ",";
                    }
                }
                // Each case is one exact ordered list; the same inks in another order fall to
                // default.
                switch (InkTypeArrayName)
                {
                    case "TR-M,TR-Y,TR-C,TR-K,TR-K,TR-C,TR-Y,TR-M":
                    {
                        return ("TR 4C");
                    }
                    case "TR-C,TR-M,TR-Y,TR-K,TR-Lm,TR-Lc,TR-Lk,TR-M":
                    {
                        return ("TR 7C");
                    }
                    case "TR-C,TR-M,TR-Y,TR-K,TR-Lm,TR-Lc,TR-Lk,TR-W":
                    {
                        return ("TR LkW");
                    }
                    case "TE-M,TE-Y,TE-C,TE-K,TE-K,TE-C,TE-Y,TE-M":
                    {
                        return ("TE 4C");
                    }
                    case "TM-M,TM-Y,TM-C,TM-K,TM-K,TM-C,TM-Y,TM-M":
                    {
                        return ("TM 4C");
                    }
                    case "TR2-M,TR2-Y,TR2-C,TR2-K,TR2-K,TR2-C,TR2-Y,TR2-M":
                    {
                        return ("TR2 4C");
                    }
                    case "TR2-C,TR2-M,TR2-Y,TR2-K,TR2-Lm,TR2-Lc,TR2-Lk,TR2-Wh":
                    {
                        return ("TR2 LkW");
                    }
                    case "TR2-C,TR2-M,TR2-Y,TR2-K,TR2-Lm,TR2-Lc,TR2-Lk,TR2-Or":
                    {
                        return ("TR2 LkOr");
                    }
                    case "TR2-C,TR2-M,TR2-Y,TR2-K,TR2-Gr,TR2-Or,TR2-Lk,TR2-Wh":
                    {
                        return ("TR2 LkOrGrW");
                    }
                    case "TR2-C,TR2-M,TR2-Y,TR2-K,TR2-Gr,TR2-Or,TR2-Lk,TR2-M":
                    {
                        return ("TR2 LkOrGr");
                    }
                    case "TE2-M,TE2-Y,TE2-C,TE2-K,TE2-K,TE2-C,TE2-Y,TE2-M":
                    {
                        return ("TE2 4C");
                    }
                    case "TE2-C,TE2-M,TE2-Y,TE2-K,TE2-Lm,TE2-Lc,TE2-Lk,TE2-Or":
                    {
                        return ("TE2 LkOr");
                    }
                    default:
                    {
                        // No match keeps the previous INKTYPE.
                        return this.deviceIDValue.STATUS.INKTYPE;
                    }
                }
            }
            #region IPrinterInfo 멤버
            /// <summary>
            /// Pickup MFG
            /// </summary>
            /// <returns>MFG</returns>
            public String PickupMFG()
            {
                return this.deviceIDValue.MFG;
            }
            /// <summary>
            /// Pickup CMD
            /// </summary>
            /// <returns>CMD</returns>
            public String PickupCMD()
            {
                return this.deviceIDValue.CMD;
            }
            /// <summary>
            /// Pickup MDL
            /// </summary>
            /// <returns>MDL</returns>
            public String PickupMDL()
            {
                // Stored without prefix; used as the key into this class's CARTRIDGE2HEAD.
                return this.deviceIDValue.MDL;
            }
            /// <summary>
            /// Pickup DES
            /// </summary>
            /// <returns>DES</returns>
            public String PickupDES()
            {
                return this.deviceIDValue.DES;
            }
            /// <summary>
            /// Pickup CLASS
            /// </summary>
            /// <returns>CLASS</returns>
            public String PickupCLASS()
            {
                return this.deviceIDValue.CLASS;
            }
            /// <summary>
            /// Pickup VER
            /// </summary>
            /// <returns>VER</returns>
            public String PickupVER()
            {
                return this.deviceIDValue.VER;
            }
            /// <summary>
            /// Pickup SID
            /// </summary>
            /// <returns>SID</returns>
            public String PickupSID()
            {
                return this.deviceIDValue.SID;
            }
            /// <summary>
            /// Pickup MODE
            /// </summary>
            /// <returns>MODE</returns>
            public String PickupMODE()
            {
                return this.deviceIDValue.MODE;
            }
            /// <summary>
            /// Pickup FMI
            /// </summary>
            /// <returns>FMI</returns>
            public String PickupFMI()
            {
                return this.deviceIDValue.FMI;
            }
            /// <summary>
            /// Pickup LASTEVENT
            /// </summary>
            /// <returns>LASTEVENT</returns>
            public String PickupLastEvent()
            {
                return this.deviceIDValue.LASTEVENT;
            }
            /// <summary>
            /// Pickup CAPABILITY
            /// </summary>
            /// <returns>CAPABILITY</returns>
            public String PickupCAPABILITY()
            {
                return this.deviceIDValue.CAPABILITY;
            }
            /// <summary>
            /// Pickup STATUSVERSION
            /// </summary>
            /// <returns>STATUSVERSION</returns>
            public String PickupStatusVersion()
            {
                return this.deviceIDValue.STATUS.STATUSVERSION;
            }
            /// <summary>
            /// Pickup OPERATINGSTATE
            /// </summary>
            /// <returns>OPERATINGSTATE</returns>
            public UInt32 PickupOperationgState()
            {
                return this.deviceIDValue.STATUS.OPERATINGSTATE;
            }
            /// <summary>
            /// Pickup NOWSTATE
            /// </summary>
            /// <returns>NOWSTATE</returns>
            public String PickupNowState()
            {
                return this.deviceIDValue.STATUS.NOWSTATE;
            }
            /// <summary>
            /// Pickup IsReady
            /// </summary>
            /// <returns>IsReady</returns>
            public Boolean PickupIsReady()
            {
                // Same single-bit readiness test as the other parsers.
                return (this.deviceIDValue.STATUS.OPERATINGSTATE & 0x40000000) == 0;
            }
            /// <summary>
            /// Pickup COMMCHANNELBUSY
            /// </summary>
            /// <returns>COMMCHANNELBUSY</returns>
            public String PickupComandChannelBusy()
            {
                return this.deviceIDValue.STATUS.COMMCHANNELBUSY;
            }
            /// <summary>
            /// Pickup INKTYPE
            /// </summary>
            /// <returns>INKTYPE</returns>
            public String PickupInkType()
            {
                return this.deviceIDValue.STATUS.INKTYPE;
            }
            /// <summary>
            /// Pickup SlotNum
            /// </summary>
            /// <returns>SlotNum</returns>
            public int PickupSlotNum()
            {
                // Four characters per slot; 32 characters give 8 slots.
                return (this.deviceIDValue.STATUS.INKTYPEARRAY.Length / 4);
            }
            /// <summary>
            /// Pickup InkName
            /// </summary>
            /// <param name="slot">Slot Number</param>
            /// <returns>InkName</returns>
            public String PickupInkName(int slot)
            {
                if (slot >= PickupSlotNum())
                {
                    return null;
                }
                // Names are read in array order at slot*4.
                return this.InkTypeArray2InkTypeName(this.deviceIDValue.STATUS.INKTYPEARRAY.Substring(slot * 4));
            }
            /// <summary>
            /// Pickup InkColor
            /// </summary>
            /// <param name="slot">Slot Number</param>
            /// <returns>InkColor</returns>
            public String PickupInkColor(int slot)
            {
                if (slot >= PickupSlotNum())
                {
                    return null;
                }
                // The slot must be below the eight entries of the model's order.
                return this.InkTypeArray2InkTypeColor(this.deviceIDValue.STATUS.INKTYPEARRAY.Substring(CARTRIDGE2HEAD[PickupMDL()][slot] * 4));
            }
            /// <summary>
            /// Pickup Now State on Ink Ends Cartridge
            /// </summary>
            /// <returns>Ink Ends Cartridge State</returns>
            public String PickupInkEmpty()
            {
                return this.deviceIDValue.STATUS.INKEMPTY;
            }
            /// <summary>
            /// Pickup InkCapacity
            /// </summary>
            /// <param name="slot">Slot Number</param>
            /// <returns>InkCapacity</returns>
            public UInt16 PickupInkCapacity(int slot)
            {
                if (slot >= PickupSlotNum())
                {
                    return 0xFFFF;
                }
                // Four hex characters per slot from record 05.
                return UInt16.Parse(this.deviceIDValue.STATUS.INKCAPACITY.Substring(slot * 4, 4),
                    System.Globalization.NumberStyles.HexNumber);
            }
            /// <summary>
            /// Pickup InkRemain
            /// </summary>
            /// <param name="slot">Slot Number</param>
            /// <returns>InkRemain</returns>
            public UInt16 PickupInkRemain(int slot)
            {
                if(slot >= PickupSlotNum())
                {
                    return 0xFFFF;
                }
                // Four hex characters per slot from record 06.
                return UInt16.Parse(this.deviceIDValue.STATUS.INKREMAIN.Substring(slot * 4, 4),
                    System.Globalization.NumberStyles.HexNumber);
            }
            /// <summary>
            /// Pickup PrintAreaLength
            /// </summary>
            /// <returns>PrintAreaLength</returns>
            public Double PickupPrintAreaLength()
            {
                // Record 0A read whole, unscaled.
                Double length = UInt16.Parse(this.deviceIDValue.STATUS.MEDIAREMAIN,
                    System.Globalization.NumberStyles.HexNumber);
                return length;
            }
            /// <summary>
            /// Pickup PrintAreaWidth
            /// </summary>
            /// <returns>PrintAreaWidth</returns>
            public Double PickupPrintAreaWidth()
            {
                Double width = UInt16.Parse(this.deviceIDValue.STATUS.PRINTAREAWID,
                    System.Globalization.NumberStyles.HexNumber);
                return width;
            }
            /// <summary>
            /// Pickup HEATINGTEMPERTURE
            /// </summary>
            /// <returns>HEATINGTEMPERTURE</returns>
            public String PickupHeatingTemperture()
            {
                // Raw record 08, or null.
                return this.deviceIDValue.STATUS.HEATINGTEMPER;
            }
            /// <summary>
            /// Pickup HEATINGCONTROL
            /// </summary>
            /// <returns>HEATINGCONTROL</returns>
            public String PickupHeatingControl()
            {
                // Raw record 09, or null.
                return this.deviceIDValue.STATUS.HEATINGCONTROL;
            }
            /// <summary>
            /// Pickup CONTROLINFO
            /// </summary>
            /// <returns>CONTROLINFO</returns>
            public String PickupControlInfo()
            {
                // VG's status parser has no FF record, so null is returned.
                return null;
            }
            #endregion
            /// <summary>
            /// SDeviceIDValue Structure
            /// </summary>
            private struct SDeviceIDValue
            {
                public String MFG;
                public String CMD;
                public String MDL;
                public String DES;
                public String CLASS;
                public String VER;
                public SSTATUS STATUS;
                public String SID;
                public String MODE;
                public String FMI;
                public String LASTEVENT;
                public String CAPABILITY;
                
                public struct SSTATUS
                {
                    public String STATUSVERSION;
                    public UInt32 OPERATINGSTATE;
                    public String NOWSTATE;
                    public String COMMCHANNELBUSY;
                    public String INKTYPE;
                    public String INKTYPEARRAY;
                    public String INKEMPTY;
                    public String INKCAPACITY;
                    public String INKREMAIN;
                    public String PRINTAREAWID;
                    public String HEATINGTEMPER;
                    public String HEATINGCONTROL;
                    public String MEDIAREMAIN;
                }
            }
        }
        /// <summary>
        /// IPrinterInfo interface
        /// </summary>
        private interface IPrinterInfo
        {
            /// <summary>
            /// Set DeviceID
            /// </summary>
            /// <param name="printerinfo">DeviceID String</param>
            void Packet2DeviceIDValue(String[] printerinfo);
            /// <summary>
            /// Pickup MFG
            /// </summary>
            /// <returns>MFG</returns>
            String PickupMFG();
            /// <summary>
            /// Pickup CMD
            /// </summary>
            /// <returns>CMD</returns>
            String PickupCMD();
            /// <summary>
            /// Pickup MDL
            /// </summary>
            /// <returns>MDL</returns>
            String PickupMDL();
            /// <summary>
            /// Pickup DES
            /// </summary>
            /// <returns>DES</returns>
            String PickupDES();
            /// <summary>
            /// Pickup CLASS
            /// </summary>
            /// <returns>CLASS</returns>
            String PickupCLASS();
            /// <summary>
            /// Pickup VER
            /// </summary>
            /// <returns>VER</returns>
            String PickupVER();
            /// <summary>
            /// Pickup SID
            /// </summary>
            /// <returns>SID</returns>
            String PickupSID();
            /// <summary>
            /// Pickup MODE
            /// </summary>
            /// <returns>MODE</returns>
            String PickupMODE();
            /// <summary>
            /// Pickup FMI
            /// </summary>
            /// <returns>FMI</returns>
            String PickupFMI();
            /// <summary>
            /// Pickup LASTEVENT
            /// </summary>
            /// <returns>LASTEVENT</returns>
            String PickupLastEvent();
            /// <summary>
            /// Pickup CAPABILITY
            /// </summary>
            /// <returns>CAPABILITY</returns>
            String PickupCAPABILITY();
            /// <summary>
            /// Pickup STATUSVERSION
            /// </summary>
            /// <returns>STATUSVERSION</returns>
            String PickupStatusVersion();
            /// <summary>
            /// Pickup OPERATINGSTATE
            /// </summary>
            /// <returns>OPERATINGSTATE</returns>
            UInt32 PickupOperationgState();
            /// <summary>
            /// Pickup NOWSTATE
            /// </summary>
            /// <returns>NOWSTATE</returns>
            String PickupNowState();
            /// <summary>
            /// Pickup IsReady
            /// </summary>
            /// <returns>IsReady</returns>
            Boolean PickupIsReady();
            /// <summary>
            /// Pickup COMMCHANNELBUSY
            /// </summary>
            /// <returns>COMMCHANNELBUSY</returns>
            String PickupComandChannelBusy();
            /// <summary>
            /// Pickup INKTYPE
            /// </summary>
            /// <returns>INKTYPE</returns>
            String PickupInkType();
            /// <summary>
            /// Pickup SlotNum
            /// </summary>
            /// <returns>SlotNum</returns>
            int PickupSlotNum();
            /// <summary>
            /// Pickup InkName
            /// </summary>
            /// <param name="slot">Slot Number</param>
            /// <returns>InkName</returns>
            String PickupInkName(int slot);
            /// <summary>
            /// Pickup InkColor
            /// </summary>
            /// <param name="slot">Slot Number</param>
            /// <returns>InkColor</returns>
            String PickupInkColor(int slot);
            /// <summary>
            /// Pickup Now State on Ink Ends Cartridge
            /// </summary>
            /// <returns>Ink Ends Cartridge State</returns>
            String PickupInkEmpty();
            /// <summary>
            /// Pickup InkCapacity
            /// </summary>
            /// <param name="slot">Slot Number</param>
            /// <returns>InkCapacity</returns>
            UInt16 PickupInkCapacity(int slot);
            /// <summary>
            /// Pickup InkRemain
            /// </summary>
            /// <param name="slot">Slot Number</param>
            /// <returns>InkRemain</returns>
            UInt16 PickupInkRemain(int slot);
            /// <summary>
            /// Pickup PrintAreaLength
            /// </summary>
            /// <returns>PrintAreaLength</returns>
            Double PickupPrintAreaLength();
            /// <summary>
            /// Pickup PrintAreaWidth
            /// </summary>
            /// <returns>PrintAreaWidth</returns>
            Double PickupPrintAreaWidth();
            /// <summary>
            /// Pickup HEATINGTEMPERTURE
            /// </summary>
            /// <returns>HEATINGTEMPERTURE</returns>
            String PickupHeatingTemperture();
            /// <summary>
            /// Pickup HEATINGCONTROL
            /// </summary>
            /// <returns>HEATINGCONTROL</returns>
            String PickupHeatingControl();
            /// <summary>
            /// Pickup CONTROLINFO
            /// </summary>
            /// <returns>CONTROLINFO</returns>
            String PickupControlInfo();
        }
        #endregion
    }
}
