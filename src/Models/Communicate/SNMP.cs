/*
 * Builds an SNMPv1 GetRequest or GetNextRequest for one OID as BER-encoded bytes and exchanges it
 * with a device over UDP port 161. get fills a send buffer through MakeSnmpSendPacket, sends it as
 * one datagram, waits for one reply and copies it into the caller's response buffer, returning its
 * length. Address parse, send and receive failures become -1 rather than exceptions. No state is
 * kept between calls, and each call opens and closes its own socket.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Diagnostics;


namespace DralaRia.Models.Communicate
{
    static internal class SNMP
    {
        public static readonly byte MAXOID_LEN          = 128;

        public static readonly byte    ASN_INTEGER          = 2;
        public static readonly byte    ASN_OCTET_STR        = 4;
        public static readonly byte    ASN_NULL             = 5;
        public static readonly byte    ASN_OBJECT_ID        = 6;
        public static readonly byte    ASN_SEQUENCE         = 16;
        public static readonly byte    ASN_CONSTRUCTOR      = 32;
        public static readonly byte    ASN_CONTEXT          = 128;
        public static readonly byte    ASN_LONG_LEN         = 128;

        public static readonly byte    SNMP_PORT            = 161;
        public static readonly short    SNMP_MAX_LEN           = 1500;

        // SNMP protocol version
        public static readonly byte SNMP_VERSION_1                   = 0;
        public static readonly byte SNMP_VERSION_2                   = 1;
        public static readonly byte SNMP_VERSION_3                   = 3;

        // SNMP message type
        public static readonly byte SNMP_MSG_GET                     = Convert.ToByte(ASN_CONTEXT | ASN_CONSTRUCTOR);
        /// <summary>
        /// These are context-specific constructed tags: GET is 160 (0xA0), and each later PDU type
        /// adds its number, so GETNEXT is 161.
        /// </summary>
        public static readonly byte SNMP_MSG_GETNEXT                 = Convert.ToByte(ASN_CONTEXT | ASN_CONSTRUCTOR | 1);
        public static readonly byte SNMP_MSG_GETRESPONSE             = Convert.ToByte(ASN_CONTEXT | ASN_CONSTRUCTOR | 2);
        public static readonly byte SNMP_MSG_SET                     = Convert.ToByte(ASN_CONTEXT | ASN_CONSTRUCTOR | 3);
        public static readonly byte SNMP_MSG_GETBULK                 = Convert.ToByte(ASN_CONTEXT | ASN_CONSTRUCTOR | 5);
        public static readonly byte SNMP_MSG_INFORMREQUEST           = Convert.ToByte(ASN_CONTEXT | ASN_CONSTRUCTOR | 6);
        public static readonly byte SNMP_MSG_SNMPV2_TRAP             = Convert.ToByte(ASN_CONTEXT | ASN_CONSTRUCTOR | 7);
        public static readonly byte SNMP_MSG_REPORT                  = Convert.ToByte(ASN_CONTEXT | ASN_CONSTRUCTOR | 8);

        // SNMP community
        public static readonly String DEFAULT_COMMUNITY              = "public";

        // SNMP error code
        public static readonly byte SNMP_ERR_NOERROR                 = 0;
        public static readonly byte SNMP_ERR_TOOBIG                  = 1;
        public static readonly byte SNMP_ERR_NOSUCHNAME              = 2;
        public static readonly byte SNMP_ERR_BADVALUE                = 3;
        public static readonly byte SNMP_ERR_READONLY                = 4;
        public static readonly byte SNMP_ERR_GENERR                  = 5;
        public static readonly byte MAX_SNMP_ERR                     = 5;

        /// <summary>
        /// Sends one request and waits for one reply. The request "get" selects GetRequest and any
        /// other text selects GetNextRequest; mibstring is a dotted OID such as 1.3.6.1.2.1.1.1.0,
        /// and timeouts are in milliseconds. Returns the byte count written into response, or -1
        /// when the address does not parse or when sending or receiving raises a SocketException.
        /// </summary>
        public static int get(byte[] response, string ipAddress, string request, string mibstring, int sendtimeout = 2000, int recvtimeout = 2000, string community = "" )
        {
            byte[] sendPacket = new byte[1024];

            IPAddress fIPAddress;
            IPEndPoint fEndPoint;
            EndPoint fRemote;

            if (community == "")
            {
                community = DEFAULT_COMMUNITY;
            }

            int fSendPacketBufferLength = MakeSnmpSendPacket(sendPacket, request, mibstring, community);

            // The socket is closed on every way out of the exchange.
            using (var fSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
            {
                fSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendTimeout, sendtimeout);
                // Without a receive timeout, ReceiveFrom would block for as long as the device
                // stays silent; with one, the wait ends in a SocketException and the method
                // returns -1.
                fSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, recvtimeout);

                try
                {
                    fIPAddress = IPAddress.Parse(ipAddress);
                }
                catch (Exception)
                {
                    sendPacket[0] = 0xFF;
                    return -1;
                }
                fEndPoint = new IPEndPoint(fIPAddress, SNMP_PORT);
                fRemote = fEndPoint;

                try
                {
                    fSocket.SendTo(sendPacket, fSendPacketBufferLength, SocketFlags.None, fEndPoint);
                }
                catch (SocketException)
                {
                    sendPacket[0] = 0xFF;
                    return -1;
                }

                int fReceivedLength = 0;
                try
                {
                    // Reads one datagram into response starting at index 0, and hands it back
                    // undecoded for the caller to parse.
                    fReceivedLength = fSocket.ReceiveFrom(response, ref fRemote);
                
                }
                catch(SocketException)
                {
                    sendPacket[0] = 0xFF;
                    return -1;
                }

                return fReceivedLength;
            }
        }


        /// <summary>
        /// Encodes the request into packet and returns its total length. The layout is SEQUENCE {
        /// version 0, community, PDU { request-id, error-status, error-index, SEQUENCE { SEQUENCE {
        /// OID, NULL } } } }. Every length is one byte, so Convert.ToByte throws if any exceeds
        /// 255.
        /// </summary>
        private static int MakeSnmpSendPacket(byte[] packet, string request, string mibstring, string community)
        {
            byte[] mibs = new byte[1024]; 
            string[] sMIB = mibstring.Split('.');
            int mibLen = sMIB.Length;
            int mibPos = 0;
            int subLen = mibLen;
            int i ;
            int j;


            // mibLen starts as the component count and ends as the OID content byte count plus
            // one. The first two components share a byte, which accounts for the one fewer, and
            // each extra base-128 byte adds one. For 1.3.6.1.2.1.1.1.0, nine components give eight
            // content bytes, so mibLen stays 9.
            for (i = 0; i < subLen; i++)
            {
                // Each component must parse as a 16-bit integer; otherwise Convert throws.
                int val = Convert.ToInt16(sMIB[i]);
                if (i == 0)
                {
                    // The first two components combine as first*40 + second, so 1.3 becomes 43
                    // (0x2B).
                    mibs[mibPos] = Convert.ToByte(val);
                    mibs[mibPos] *= 40;
                }
                else if (i == 1)
                {
                    mibs[mibPos++] += Convert.ToByte(val);
                }
                else
                {
                    const int k = 8;
                    var tmp = new Byte[k];
                    int tmpIndex = 0;
                    do
                    {
                        // Base-128 digits are collected least significant first, then written most
                        // significant first with the high bit set on all but the last. For 200,
                        // the digits are 72 and 1, written as 0x81 0x48.
                        tmp[tmpIndex++] = Convert.ToByte(val % 128);
                        val /= 128;
                    } while (val > 0);

                    for (j = tmpIndex - 1; j >= 0; j--)
                    {
                        mibs[mibPos] = tmp[j];
                        if (j != 0)
                        {
                            mibs[mibPos] |= 0x80;
                            mibLen++;
                        }
                        mibPos++;
                    }
                }
            }

            int packetLen;
            int communityLen = community.Length;
            // The total is 29 fixed tag and length bytes, plus the community, plus the OID content
            // (mibLen - 1). With "public" and the nine-component OID above, that gives 29 + 6 + 8
            // = 43 bytes.
            packetLen = (29 + communityLen + mibLen - 1);

            int ptr = 0;
            packet[ptr++] = Convert.ToByte(ASN_SEQUENCE | ASN_CONSTRUCTOR);
            // The outer SEQUENCE length excludes its own two-byte header.
            packet[ptr++] = Convert.ToByte(packetLen - 2);

            packet[ptr++] = ASN_INTEGER;
            packet[ptr++] = 1;
            packet[ptr++] = SNMP_VERSION_1;

            packet[ptr++] = ASN_OCTET_STR;
            packet[ptr++] = Convert.ToByte(communityLen);
            byte[] communityBytes = Encoding.ASCII.GetBytes(community);

            for (i = 0; i < communityBytes.Length; i++)
            {
                packet[ptr++] = communityBytes[i];
            }

            if (request == "get")
            {
                packet[ptr++] = SNMP_MSG_GET;
            }
            else
            {
                packet[ptr++] = SNMP_MSG_GETNEXT;
            }
            packet[ptr++] = Convert.ToByte(20 + (mibLen) - 1);

            // The process ID serves as the request-id, written big-endian in four bytes, so every
            // request from one process carries the same id.
            var requestId = (UInt32)(Process.GetCurrentProcess().Id);
            packet[ptr++] = ASN_INTEGER;
            packet[ptr++] = 4;
            packet[ptr++] = (byte)(requestId >> 24 & 255);
            packet[ptr++] = (byte)(requestId >> 16 & 255);
            packet[ptr++] = (byte)(requestId >> 8 & 255);
            packet[ptr++] = (byte)(requestId & 255);

            packet[ptr++] = ASN_INTEGER;
            packet[ptr++] = 1;
            packet[ptr++] = 0;

            packet[ptr++] = ASN_INTEGER;
            packet[ptr++] = 1;
            packet[ptr++] = 0;

            packet[ptr++] = Convert.ToByte(ASN_SEQUENCE | ASN_CONSTRUCTOR);
            // These are the binding list and its single binding; the inner length is two less
            // because it excludes the inner header.
            packet[ptr++] = Convert.ToByte(6 + mibLen - 1);
            packet[ptr++] = Convert.ToByte(ASN_SEQUENCE | ASN_CONSTRUCTOR);
            packet[ptr++] = Convert.ToByte((6 + (mibLen) - 1) - 2);

            packet[ptr++] = ASN_OBJECT_ID;
            packet[ptr++] = Convert.ToByte(mibLen - 1);
            for (i = 0; i < (mibLen - 1); i++)
            {
                packet[ptr++] = mibs[i];
            }

            // A request carries NULL as the binding's value.
            packet[ptr++] = ASN_NULL;
            packet[ptr++] = 0;

            return packetLen;
        }
    }
}
