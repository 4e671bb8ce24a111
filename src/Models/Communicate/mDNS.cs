/*
 * Sends one multicast DNS query out of every active IPv4 adapter and collects the raw replies for
 * a time window. It then parses each reply into records grouped by sender address, keeping the A,
 * PTR, TXT and SRV types. getmDNSInfo builds the query with MakemDNSQueryPacket, joins the
 * multicast group on a receive socket, sends through one socket per adapter, and gathers datagrams
 * into the static mdnsResults list on a background task. Once receiving ends, getmDNSList checks
 * each header and walks its records, using getDomainName for compressed names and
 * DNSRecordItemBase.AnalysisPacket for typed items. RDGmDNSRecord reduces one sender's items to an
 * address, model and domain name. Because mdnsResults and receiveEndPoint are static, overlapping
 * calls to getmDNSInfo share the same result list and bind port.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Diagnostics;

namespace DralaRia.Models.Communicate
{
    internal static class mDNS
    {
        /// <summary>
        /// 5353 is the standard mDNS port. It is the receiver's bind port, each sender's source
        /// port and the query's destination port.
        /// </summary>
        static readonly UInt16 MDNS_PORT = 5353;

        static readonly System.Net.IPAddress MDNS_ADDRESS_Ipv4 = new System.Net.IPAddress(new byte[] { 224, 0, 0, 251 });
        static readonly System.Net.IPEndPoint MdnsEndpointIpv4 = new System.Net.IPEndPoint(MDNS_ADDRESS_Ipv4, MDNS_PORT);

        /// <summary>
        /// Dotted service names in the form MakemDNSQueryPacket expects: no trailing dot, because
        /// the root label is appended there.
        /// </summary>
        public static readonly System.String PRINTER_QNAME = "_printer._tcp.local";
        public static readonly System.String DATASTREAM_QNAME = "_pdl-datastream._tcp.local";

        /// <summary>
        /// Each *_FIELD is a mask over the 16-bit flags word of the DNS header and each *_SHIFT is
        /// its lowest bit. The numbered values come pre-shifted, e.g. DNS_OPCODE_2 = 2 &lt;&lt; 11
        /// = 0x1000 and DNS_QR_1 = 0x8000.
        /// </summary>
        public static readonly System.UInt16 DNS_QR_FIELD = 0x8000;
        public static readonly System.Byte DNS_QR_SHIFT = 15;
        public static readonly System.UInt16 DNS_QR_0 = (System.UInt16)(0 << DNS_QR_SHIFT);
        public static readonly System.UInt16 DNS_QR_1 = (System.UInt16)(1 << DNS_QR_SHIFT);

        public static readonly System.UInt16 DNS_OPCODE_FIELD = 0x7800;
        public static readonly System.Byte DNS_OPCODE_SHIFT = 11;
        public static readonly System.UInt16 DNS_OPCODE_0 = (System.UInt16)(0 << DNS_OPCODE_SHIFT);
        public static readonly System.UInt16 DNS_OPCODE_1 = (System.UInt16)(1 << DNS_OPCODE_SHIFT);
        public static readonly System.UInt16 DNS_OPCODE_2 = (System.UInt16)(2 << DNS_OPCODE_SHIFT);
        public static readonly System.UInt16 DNS_OPCODE_4 = (System.UInt16)(4 << DNS_OPCODE_SHIFT);
        public static readonly System.UInt16 DNS_OPCODE_5 = (System.UInt16)(5 << DNS_OPCODE_SHIFT);

        /// <summary>
        /// AA, TC and RA have only a mask and a shift, so getmDNSList shifts literal 0 or 1 into
        /// place when it compares them.
        /// </summary>
        public static readonly System.UInt16 DNS_AA_FIELD = 0x0400;
        public static readonly System.Byte DNS_AA_SHIFT = 10;

        public static readonly System.UInt16 DNS_TC_FIELD = 0x0200;
        public static readonly System.Byte DNS_TC_SHIFT = 9;

        public static readonly System.UInt16 DNS_RD_FIELD = 0x0100;
        public static readonly System.Byte DNS_RD_SHIFT = 8;
        public static readonly System.UInt16 DNS_RD_0 = (System.UInt16)(0 << DNS_RD_SHIFT);
        public static readonly System.UInt16 DNS_RD_1 = (System.UInt16)(1 << DNS_RD_SHIFT);

        public static readonly System.UInt16 DNS_RA_FIELD = 0x0080;
        public static readonly System.Byte DNS_RA_SHIFT = 7;

        /// <summary>
        /// Bits 4 to 6 of the flags word must be zero in any reply that getmDNSList accepts.
        /// </summary>
        public static readonly System.UInt16 DNS_ZERO_FIELD = 0x0070;

        /// <summary>
        /// RCODE sits in the low four bits, so its shift is 0 and its values are stored unshifted.
        /// </summary>
        public static readonly System.UInt16 DNS_RCODE_FIELD = 0x000F;
        public static readonly System.Byte DNS_RCODE_SHIFT = 0;
        public static readonly System.UInt16 DNS_RCODE_0 = 0;
        public static readonly System.UInt16 DNS_RCODE_1 = 1;
        public static readonly System.UInt16 DNS_RCODE_2 = 2;
        public static readonly System.UInt16 DNS_RCODE_3 = 3;
        public static readonly System.UInt16 DNS_RCODE_4 = 4;
        public static readonly System.UInt16 DNS_RCODE_5 = 5;
        public static readonly System.UInt16 DNS_RCODE_6 = 6;
        public static readonly System.UInt16 DNS_RCODE_7 = 7;
        public static readonly System.UInt16 DNS_RCODE_8 = 8;
        public static readonly System.UInt16 DNS_RCODE_9 = 9;
        public static readonly System.UInt16 DNS_RCODE_10 = 10;
        /// <summary>
        /// Record type codes as defined for DNS. AnalysisPacket turns only A, PTR, TXT and SRV into
        /// items; the query asks for type 255.
        /// </summary>
        public static readonly System.UInt16 DNS_TYPE_A = 1;
        public static readonly System.UInt16 DNS_TYPE_NS = 2;
        public static readonly System.UInt16 DNS_TYPE_MD = 3;
        public static readonly System.UInt16 DNS_TYPE_MF = 4;
        public static readonly System.UInt16 DNS_TYPE_CNAME = 5;
        public static readonly System.UInt16 DNS_TYPE_SOA = 6;
        public static readonly System.UInt16 DNS_TYPE_MB = 7;
        public static readonly System.UInt16 DNS_TYPE_MG = 8;
        public static readonly System.UInt16 DNS_TYPE_MR = 9;
        public static readonly System.UInt16 DNS_TYPE_NULL = 10;
        public static readonly System.UInt16 DNS_TYPE_WKS = 11;
        public static readonly System.UInt16 DNS_TYPE_PTR = 12;
        public static readonly System.UInt16 DNS_TYPE_HINFO = 13;
        public static readonly System.UInt16 DNS_TYPE_MINFO = 14;
        public static readonly System.UInt16 DNS_TYPE_MX = 15;
        public static readonly System.UInt16 DNS_TYPE_TXT = 16;
        public static readonly System.UInt16 DNS_TYPE_AAAA = 28;
        public static readonly System.UInt16 DNS_TYPE_SRV = 33;
        public static readonly System.UInt16 DNS_TYPE_OPT = 41;
        public static readonly System.UInt16 DNS_TYPE_NSEC = 47;
        public static readonly System.UInt16 DNS_TYPE_AXFR = 252;
        public static readonly System.UInt16 DNS_TYPE_MAILB = 253;
        public static readonly System.UInt16 DNS_TYPE_MAILA = 254;
        public static readonly System.UInt16 DNS_TYPE_ALL = 255;
        /// <summary>
        /// Class codes; the query is sent with class IN (1).
        /// </summary>
        public static readonly System.UInt16 DNS_CLASS_IN = 1;
        public static readonly System.UInt16 DNS_CLASS_CS = 2;
        public static readonly System.UInt16 DNS_CLASS_CH = 3;
        public static readonly System.UInt16 DNS_CLASS_HS = 4;
        public static readonly System.UInt16 DND_CLASS_ALL = 255;

        /// <summary>
        /// In mDNS the top bit of the class field means unicast-response in a question and
        /// cache-flush in an answer, so both masks are 0x8000.
        /// </summary>
        public static readonly System.UInt16 DNS_CLASS_UR = 0x8000;
        public static readonly System.UInt16 DNS_CLASS_CF = 0x8000;

        /// <summary>
        /// The receive socket binds to any local IPv4 address on 5353.
        /// </summary>
        public static System.Net.IPEndPoint receiveEndPoint = new System.Net.IPEndPoint(System.Net.IPAddress.Any, MDNS_PORT);
        /// <summary>
        /// Holds (sender address, raw datagram) pairs. getmDNSInfo clears it, the receive task
        /// appends to it, and getmDNSList parses it after the receive task has finished.
        /// </summary>
        private static System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<System.Net.IPAddress, byte[]>> mdnsResults = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<System.Net.IPAddress, byte[]>>();

        /// <summary>
        /// Writes a DNS query into packet and returns the number of bytes written, or 0 as soon as
        /// the next field would not fit. The layout is a 12-byte header with ID 0, flags 0, one
        /// question and zero other counts, then the name as length-prefixed labels, a zero root
        /// byte, and type ALL with class IN. For "_printer._tcp.local": 12 + (1+8) + (1+4) + (1+5)
        /// + 1 + 4 = 37 bytes.
        /// </summary>
        private static int MakemDNSQueryPacket(byte[] packet, string question_domain)
        {
            int pos = 0;

            if(packet.Length < pos + 2)
            {
                return 0;
            }
            // ID 0 matters because getmDNSList discards any reply whose ID is not 0.
            UInt16 id = 0;
            packet[pos++] = (byte)((id >> 8) & 0xff);
            packet[pos++] = (byte)((id >> 0) & 0xff);
			
            //QR Opcode AA TC RD
            if(packet.Length < pos + 2)
            {
                return 0;
            }
            // All flags are zero: a standard query (QR 0, opcode 0) with recursion not requested.
            packet[pos++] = 0;
            packet[pos++] = 0;
			
            if(packet.Length < pos + 2)
            {
                return 0;
            }
            int qdcount = 1;
            packet[pos++] = (byte)((qdcount >> 8) & 0xff);
            packet[pos++] = (byte)((qdcount >> 0) & 0xff);
            if(packet.Length < pos + 2)
            {
                return 0;
            }
            int ancount = 0;
            packet[pos++] = (byte)((ancount >> 8) & 0xff);
            packet[pos++] = (byte)((ancount >> 0) & 0xff);
            if(packet.Length < pos + 2)
            {
                return 0;
            }
            int nscount = 0;
            packet[pos++] = (byte)((nscount >> 8) & 0xff);
            packet[pos++] = (byte)((nscount >> 0) & 0xff);
            if(packet.Length < pos + 2)
            {
                return 0;
            }
            int arcount = 0;
            packet[pos++] = (byte)((arcount >> 8) & 0xff);
            packet[pos++] = (byte)((arcount >> 0) & 0xff);

            // Each dot-separated part becomes one label, written as a one-byte length followed by
            // its ASCII bytes. An empty part, such as one from a trailing dot, writes a lone 0
            // byte, which a reader takes as the end of the name.
            foreach(string scheme in question_domain.Split('.'))
            {
                byte[] scheme_bytes = System.Text.Encoding.ASCII.GetBytes(scheme);
                if(packet.Length < pos + 1 + scheme_bytes.Length)
                {
                    return 0;
                }
                packet[pos++] = (byte)scheme_bytes.Length;
                for(int scheme_i = 0; scheme_i < scheme_bytes.Length; scheme_i++)
                {
                    packet[pos++] = scheme_bytes[scheme_i];
                }
            }
            if(packet.Length < pos + 1)
            {
                return 0;
            }
            // A zero-length root label ends the name.
            packet[pos++] = 0;

            // Type 255 asks responders for records of every type.
            int question_type = DNS_TYPE_ALL;
            if(packet.Length < pos + 2)
            {
                return 0;
            }
            packet[pos++] = (byte)((question_type >> 8) & 0xff);
            packet[pos++] = (byte)((question_type >> 0) & 0xff);
            int question_class = DNS_CLASS_IN;
            if(packet.Length < pos + 2)
            {
                return 0;
            }
            packet[pos++] = (byte)((question_class >> 8) & 0xff);
            packet[pos++] = (byte)((question_class >> 0) & 0xff);

            return pos;
        }

        /// <summary>
        /// Reads a domain name that may be compressed, starting at pos, and returns its labels
        /// joined by dots. Returns null on any read past the packet or any pointer that does not go
        /// strictly backwards; returns an empty string for the root name alone. pos ends just past
        /// the name where it sits, which means two bytes after the first compression pointer.
        /// Example: at offset 40 the bytes 04 h o s t C0 0C read "host", jump to offset 12 for the
        /// rest of the name, and leave pos at 47.
        /// </summary>
        static string getDomainName(byte[] packet, ref int pos)
        {
            int origin_pos = pos;

            bool change_offset = false;
            string domain_name = String.Empty;
            int value = 0;
            // Each pointer must land before both the previous jump target and the pointer itself.
            // Targets therefore strictly decrease, which bounds the number of jumps so a looping
            // pointer cannot spin forever.
            int pointer_limit = origin_pos;
            do {
                {
                    if(origin_pos < 0 || packet.Length <= origin_pos)
                    {
                        return null;
                    }
                    value = packet[origin_pos++] & 0xff;
                    // A length byte with both top bits set starts a two-byte, 14-bit offset from
                    // the start of the packet. For example, C0 0C gives (0x00 << 8) | 0x0C = 12.
                    if((value & 0xC0) == 0xC0)//pointer
                    {
                        if(packet.Length <= origin_pos)
                        {
                            return null;
                        }
                        int second_oct = packet[origin_pos++] & 0xff;
                        int new_pos = ((value & 0x3f) << 8) | second_oct;

                        //a pointer refers only to a prior occurrence of a name
                        if(pointer_limit <= new_pos || origin_pos - 2 <= new_pos)
                        {
                            return null;
                        }
                        pointer_limit = new_pos;

                        // Only the first pointer sets the caller's position; later jumps move the
                        // read cursor alone.
                        if( ! change_offset)
                        {
                            pos = origin_pos;
                        }
                        origin_pos = new_pos;
                        change_offset = true;
                    }
                    else if(value == 0x00)
                    {
                        // The zero byte ends the name. The caller's position moves past it only if
                        // no pointer has been followed.
                        if( ! change_offset)
                        {
                            pos = origin_pos;
                        }
                    }
                    else//string
                    {
                        // Any other length byte is a plain label, which must fit inside the packet
                        // or the whole name is rejected.
                        if(packet.Length < origin_pos + value)
                        {
                            return null;
                        }
                        ASCIIEncoding asc = new ASCIIEncoding();
                        string read_name = asc.GetString(packet, origin_pos, value);
                        // The first label is taken as-is; later labels are appended after a dot.
                        if(domain_name == String.Empty)
                        {
                            domain_name = read_name;
                        }
                        else
                        {
                            domain_name = string.Format("{0}.{1}", domain_name, read_name);
                        }
                        origin_pos += value;
                        if( ! change_offset)
                        {
                            pos = origin_pos;
                        }
                    }
                }
            } while(value != 0x00);

            return domain_name;
        }

        /// <summary>
        /// Builds one DNSRecordItemHolder per distinct sender address and fills it with the records
        /// parsed from that sender's datagrams, dropping duplicates. A datagram is skipped if it is
        /// shorter than the 12-byte header, its ID is not 0, or its flags are not exactly QR 1,
        /// opcode 0, AA 1, TC 0, RD 0, RA 0, Z 0. RCODE is not checked.
        /// </summary>
        private static System.Collections.Generic.List<DNSRecordItemHolder> getmDNSList(System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<System.Net.IPAddress, byte[]>> receive_datas)
        {
            System.Collections.Generic.List<DNSRecordItemHolder> items = new System.Collections.Generic.List<DNSRecordItemHolder>();

            foreach(System.Collections.Generic.KeyValuePair<System.Net.IPAddress, System.Byte[]> receive_data in receive_datas)
            {
                // 8 + 4 = 12, the size of the fixed DNS header.
                if(receive_data.Value.Length < 8 + 4)
                {
                    continue;
                }

                UInt16 id = (UInt16)(receive_data.Value[0] << 8 | receive_data.Value[1]);
                if(id != 0)
                {
                    continue;
                }

                UInt16 bit16 = (UInt16)(receive_data.Value[2] << 8 | receive_data.Value[3]);
                // For example, flags 0x8400 (a response with AA set) pass, while 0x8000 (AA clear)
                // or 0x8600 (TC set) fail.
                if(((bit16 & DNS_QR_FIELD) != DNS_QR_1) || ((bit16 & DNS_OPCODE_FIELD) != DNS_OPCODE_0) || ((bit16 & DNS_AA_FIELD) != 1 << DNS_AA_SHIFT) || ((bit16 & DNS_TC_FIELD) != 0 << DNS_TC_SHIFT) || ((bit16 & DNS_RD_FIELD) != DNS_RD_0) || ((bit16 & DNS_RA_FIELD) != 0 << DNS_RA_SHIFT) || ((bit16 & DNS_ZERO_FIELD) != 0))
                {
                    continue;
                }
                UInt16 qdcount = (UInt16)(receive_data.Value[4] << 8 | receive_data.Value[5]);
                UInt16 ancount = (UInt16)(receive_data.Value[6] << 8 | receive_data.Value[7]);
                UInt16 nscount = (UInt16)(receive_data.Value[8] << 8 | receive_data.Value[9]);
                UInt16 arcount = (UInt16)(receive_data.Value[10] << 8 | receive_data.Value[11]);

                // An existing holder for the same address is reused. A new one is added before any
                // record is read, so a sender whose header passes still appears even if its
                // ItemList stays empty.
                DNSRecordItemHolder itemHolder = new DNSRecordItemHolder();
                itemHolder.address = null;
                foreach(DNSRecordItemHolder item in items)
                {
                    if(object.Equals(item.address, receive_data.Key))
                    {
                        itemHolder = item;
                        break;
                    }
                }
                if(itemHolder.address == null)
                {
                    itemHolder.address = receive_data.Key;
                    items.Add(itemHolder);
                }

                // Records start right after the 12-byte header, and offset moves forward through
                // each section in order.
                int offset = 12;
                bool malformed = false;

                // A question needs a readable name plus 4 bytes for type and class. If either
                // fails, the datagram is marked malformed, which also skips its answer loop.
                for(int i_qd = 0; i_qd < qdcount; i_qd++)
                {
                    string question_domain_name = getDomainName(receive_data.Value, ref offset);
                    if(question_domain_name == null || receive_data.Value.Length < offset + 4)
                    {
                        malformed = true;
                        break;
                    }
                    
                    UInt16 question_type = (UInt16)(receive_data.Value[offset] << 8 | receive_data.Value[offset + 1]);
                    offset += 2;
                    Byte question_class = receive_data.Value[offset];
                    Byte unicast = receive_data.Value[offset + 1];
                    offset += 2;

                    // A question has no data length and no data after its type and class.
                    int question_length = 0;

                    // A question has zero data length, so A, SRV, PTR and type-255 questions yield
                    // null. A TXT question yields an item with no pairs.
                    DNSRecordItemBase item = DNSRecordItemBase.AnalysisPacket(question_domain_name, question_type, receive_data.Value, offset, question_length);
                    bool dup = false;
                    foreach(DNSRecordItemBase item_dup in itemHolder.ItemList)
                    {
                        if(item_dup.Equals(item))
                        {
                            dup = true;
                        }
                    }
                    if( ! dup && item != null)
                    {
                        itemHolder.ItemList.Add(item);
                    }
                }
                // Answer, authority and additional records share one layout, so they are read as a
                // single run of ancount + nscount + arcount records. The loop stops at the first
                // unreadable name or at a header with fewer than 10 bytes left.
                for(int i_an = 0; ! malformed && i_an < ancount + nscount + arcount; i_an++)
                {
                    string answer_domain_name = getDomainName(receive_data.Value, ref offset);
                    if(answer_domain_name == null || receive_data.Value.Length < offset + 10)
                    {
                        break;
                    }

                    // The fixed 10 bytes after the owner name are type (2), class (2), TTL (4) and
                    // data length (2).
                    UInt16 answer_type = (UInt16)(receive_data.Value[offset] << 8 | receive_data.Value[offset + 1]);
                    offset += 2;
                    UInt16 answer_class = (UInt16)(receive_data.Value[offset] << 8 | receive_data.Value[offset + 1]);
                    offset += 2;
                    UInt32 answer_ttl = (UInt32)(receive_data.Value[offset] << 24 | receive_data.Value[offset + 1] << 16 | receive_data.Value[offset + 2] << 8 | receive_data.Value[offset + 3]);
                    offset += 4;
                    int answer_length = receive_data.Value[offset] << 8 | receive_data.Value[offset + 1];
                    offset += 2;
                    // The whole packet is passed along with the data offset because names inside
                    // the data, as in PTR and SRV, may point back to earlier bytes.
                    DNSRecordItemBase item = DNSRecordItemBase.AnalysisPacket(answer_domain_name, answer_type, receive_data.Value, offset, answer_length);

                    // The offset advances by the declared data length whether or not an item was
                    // built, so unsupported types are skipped. If that length runs past the
                    // packet, the next getDomainName returns null and the loop stops.
                    offset += answer_length;

                    if(item != null)
                    {
                        bool dup = false;
                        foreach(DNSRecordItemBase item_dup in itemHolder.ItemList)
                        {
                            // object.Equals dispatches to the overridden Equals, so what counts as
                            // a duplicate depends on each record class.
                            if(object.Equals(item_dup, item))
                            {
                                dup = true;
                            }
                        }
                        if( ! dup)
                        {
                            itemHolder.ItemList.Add(item);
                        }
                    }
                }
            }
            return items;
        }

        /// <summary>
        /// Groups the record items parsed from every datagram sent by one address.
        /// </summary>
        public class DNSRecordItemHolder
        {
            public System.Net.IPAddress address;

            public System.Collections.Generic.List<DNSRecordItemBase> ItemList = new System.Collections.Generic.List<DNSRecordItemBase>();
        }
        /// <summary>
        /// Base for parsed record types. A derived constructor sets enable to say whether its data
        /// was read. Equals requires the same runtime type and the same owner name, and subclasses
        /// then compare their own fields.
        /// </summary>
        public class DNSRecordItemBase
        {
            /// <summary>
            /// Only derived constructors set this; AnalysisPacket discards any item left with
            /// false.
            /// </summary>
            public bool enable { get; protected set; }

            public string name { get; private set; }

            public DNSRecordItemBase(string name)
            {
                this.name = name;
            }

            public override bool Equals(object obj)
            {
                // Comparing runtime types here means that once this returns true, a subclass can
                // cast obj to its own type.
                if(obj == null || this.GetType() != obj.GetType())
                {
                    return false;
                }

                var other = (DNSRecordItemBase)obj;
                return object.Equals(this.name, other.name);
            }
            public override int GetHashCode()
            {
                return name.GetHashCode();
            }
            /// <summary>
            /// Returns null when pos + length runs past the packet, when the type is not A, PTR,
            /// TXT or SRV, or when the built item has enable false.
            /// </summary>
            public static DNSRecordItemBase AnalysisPacket(string name, UInt16 type, byte[] packet, int pos, int length)
            {
                if(packet.Length < pos + length)
                {
                    return null;
                }

                DNSRecordItemBase item = null;

                if(type == mDNS.DNS_TYPE_A)
                {
                    item = new DNSARecordItem(name, packet, pos, length);
                }
                else if(type == mDNS.DNS_TYPE_PTR)
                {
                    item = new DNSPTRRecordItem(name, packet, pos, length);
                }
                else if(type == mDNS.DNS_TYPE_TXT)
                {
                    item = new DNSTXTRecordItem(name, packet, pos, length);
                }
                else if(type == mDNS.DNS_TYPE_SRV)
                {
                    item = new DNSSRVRecordItem(name, packet, pos, length);
                }

                if((item != null) && ! item.enable)
                {
                    item = null;
                }

                return item;
            }
        }
        /// <summary>
        /// An IPv4 address record.
        /// </summary>
        public class DNSARecordItem : DNSRecordItemBase
        {
            public System.Net.IPAddress ip_address { get; private set; }

            public DNSARecordItem(string name, byte[] packet, int pos, int length):base(name)
            {
                // At least 4 data bytes are required; when there are more, only the first 4 are
                // read as the address.
                this.enable = (4 <= length) && (pos + 4 <= packet.Length);
                if( ! this.enable)
                {
                    return;
                }
                byte[] ip_bytes = new byte[4];
                Array.Copy(packet, pos, ip_bytes, 0, 4);
                this.ip_address = new System.Net.IPAddress(ip_bytes);
            }
            public override bool Equals(object obj)
            {
                if( ! base.Equals(obj))
                {
                    return false;
                }

                // The cast is valid because base.Equals has already matched the runtime types.
                var other = (DNSARecordItem)obj;
                return object.Equals(this.ip_address, other.ip_address);
            }
            public override int GetHashCode()
            {
                return ip_address.GetHashCode();
            }
        }
        /// <summary>
        /// A pointer record whose data is a single domain name.
        /// </summary>
        public class DNSPTRRecordItem : DNSRecordItemBase
        {
            public string domain_name { get; private set; }

            public DNSPTRRecordItem(string name, byte[] packet, int pos, int length):base(name)
            {
                int origin_pos = pos;

                this.domain_name = getDomainName(packet, ref pos);
                
                // Enabled only when the name ends exactly at the end of the data. For example,
                // data of length 2 holding C0 0C passes, because getDomainName leaves pos two
                // bytes after a pointer.
                if(this.domain_name != null && (origin_pos + length) == pos)
                {
                    this.enable = true;
                }
                else
                {
                    this.enable = false;
                }
            }

            public override bool Equals(object obj)
            {
                if( ! base.Equals(obj))
                {
                    return false;
                }

                var other = (DNSPTRRecordItem)obj;
                return object.Equals(this.domain_name, other.domain_name);
            }
            public override int GetHashCode()
            {
                return domain_name.GetHashCode();
            }
        }
        /// <summary>
        /// Reads a TXT record's data as a run of length-prefixed strings, each split at '=' into a
        /// key and a value.
        /// </summary>
        public class DNSTXTRecordItem : DNSRecordItemBase
        {
            public System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> txt_pair { get; private set; }

            public DNSTXTRecordItem(string name, byte[] packet, int pos, int length) : base(name)
            {
                this.txt_pair = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>();

                // Parsing stops at the end of the data. A string whose length byte runs past that
                // end stops the loop, and pairs read before it are kept.
                int next_pos = pos + length;
                while(pos < next_pos)
                {
                    Int32 size = packet[pos++] & 0xff;

                    if((next_pos < pos + size))
                    {
                        break;
                    }

                    ASCIIEncoding asc = new ASCIIEncoding();
                    string txt = asc.GetString(packet, pos, size);
                    // "a=b" gives ("a", "b"). "a=b=c" keeps only ("a", "b"). "flag" with no '='
                    // gives ("flag", ""). A zero-length string gives ("", "").
                    string[] split_txt = txt.Split('=');

                    if(2 <= split_txt.Length)
                    {
                        System.Collections.Generic.KeyValuePair<string, string> text_pair = new System.Collections.Generic.KeyValuePair<string, string>(split_txt[0], split_txt[1]);
                        this.txt_pair.Add(text_pair);
                    }
                    else if(split_txt.Length == 1)
                    {
                        System.Collections.Generic.KeyValuePair<string, string> text_pair = new System.Collections.Generic.KeyValuePair<string, string>(split_txt[0], String.Empty);
                        this.txt_pair.Add(text_pair);
                    }
                    pos += size;
                }

                // A TXT item is always enabled, even with no pairs.
                this.enable = true;
            }
            /// <summary>
            /// Two TXT items are equal only when they share a name and both have a non-empty UUID
            /// value that matches. An item with no UUID pair never equals anything, itself
            /// included, so such records are never dropped as duplicates.
            /// </summary>
            public override bool Equals(object obj)
            {
                if( ! base.Equals(obj))
                {
                    return false;
                }

                var other = (DNSTXTRecordItem)obj;
                string this_uuid = String.Empty;
                foreach(System.Collections.Generic.KeyValuePair<string, string> pair in this.txt_pair)
                {
                    if(object.Equals(pair.Key, "UUID"))
                    {
                        this_uuid = pair.Value;
                        break;
                    }
                }
                if(this_uuid == String.Empty)
                {
                    return false;
                }

                string other_uuid = String.Empty;
                foreach(System.Collections.Generic.KeyValuePair<string, string> pair in other.txt_pair)
                {
                    if(object.Equals(pair.Key, "UUID"))
                    {
                        other_uuid = pair.Value;
                        break;
                    }
                }
                if(other_uuid == String.Empty)
                {
                    return false;
                }

                return object.Equals(this_uuid, other_uuid);
            }
            /// <summary>
            /// The hash uses the UUID value, or an empty string when there is none.
            /// </summary>
            public override int GetHashCode()
            {
                string this_uuid = String.Empty;
                foreach(System.Collections.Generic.KeyValuePair<string, string> pair in this.txt_pair)
                {
                    if(object.Equals(pair.Key, "UUID"))
                    {
                        this_uuid = pair.Value;
                        break;
                    }
                }

                return this_uuid.GetHashCode();
            }
        }
        /// <summary>
        /// A service record: priority, weight and port as big-endian 16-bit values, followed by the
        /// target host name.
        /// </summary>
        public class DNSSRVRecordItem : DNSRecordItemBase
        {
            public UInt16 priority { get; private set; }
            public UInt16 weight { get; private set; }
            public UInt16 port { get; private set; }
            public string target { get; private set; }

            public DNSSRVRecordItem(string name, byte[] packet, int pos, int length):base(name)
            {
                // The three 16-bit fields need 6 bytes. The target name after them may be
                // compressed, so it is read with getDomainName.
                if(length < 6 || packet.Length < pos + 6)
                {
                    this.enable = false;
                    return;
                }

                this.priority = (UInt16)((packet[pos] << 8) | packet[pos + 1]);
                pos += 2;
                this.weight = (UInt16)((packet[pos] << 8) | packet[pos + 1]);
                pos += 2;
                this.port = (UInt16)((packet[pos] << 8) | packet[pos + 1]);
                pos += 2;
                this.target = getDomainName(packet, ref pos);

                this.enable = (this.target != null);
            }

            public override bool Equals(object obj)
            {
                if( ! base.Equals(obj))
                {
                    return false;
                }

                var other = (DNSSRVRecordItem)obj;
                // Beyond the owner name, only the target is compared; priority, weight and port
                // are ignored.
                return object.Equals(this.target, other.target);
            }
            public override int GetHashCode()
            {
                return this.target.GetHashCode();
            }
        }

        /// <summary>
        /// Reduces one sender's items to a summary. When several items of one kind exist, the last
        /// one in ItemList sets ip_address or domain_name. enable becomes true only if a TXT pair
        /// has key usb_MFG and a value equal to one fixed manufacturer string.
        /// </summary>
        public class RDGmDNSRecord
        {
            public RDGmDNSRecord(DNSRecordItemHolder itemHolder)
            {
                this.enable = false;
                this.ip_address = null;

                foreach(DNSRecordItemBase item in itemHolder.ItemList)
                {
                    if(item is DNSARecordItem)
                    {
                        this.ip_address = ((DNSARecordItem)item).ip_address;
                    }
                    else if(item is DNSPTRRecordItem)
                    {
                        this.domain_name = ((DNSPTRRecordItem)item).domain_name;
                    }
                    else if(item is DNSTXTRecordItem)
                    {
                        foreach(System.Collections.Generic.KeyValuePair<string, string> pair in ((DNSTXTRecordItem)item).txt_pair)
                        {
                            // Keys are matched case-sensitively, and any other key is ignored.
                            switch(pair.Key)
                            {
                                case "usb_MFG":
                                    if(object.Equals(pair.Value, "Welsalio DG"))
                                    {
                                        this.enable = true;
                                    }
                                    break;
                                case "usb_MDL":
                                    this.mdl = pair.Value;
                                    break;
                            }
                        }
                    }
                }
            }

            public bool enable { get; private set; }
            public System.Net.IPAddress ip_address { get; private set; }
            public string mdl { get; private set; }
            public string domain_name { get; private set; }
        }

        /// <summary>
        /// Queries question_domain from every up, non-loopback IPv4 address and replaces items with
        /// the parsed replies. Returns -1 when no network interfaces are found and 0 otherwise,
        /// including when no replies arrive. send_timeout is the per-socket send timeout;
        /// reseach_time is the number of milliseconds after which the next received datagram ends
        /// collection.
        /// </summary>
        public static int getmDNSInfo(string question_domain, ref System.Collections.Generic.List<DNSRecordItemHolder> items, int send_timeout = 2000, int reseach_time = 2000)
        {
            // If the query does not fit in 1024 bytes, MakemDNSQueryPacket returns 0 and each send
            // then carries zero bytes.
            byte[] send_packet = new byte[1024];

            int mDNSlen = mDNS.MakemDNSQueryPacket(send_packet, question_domain);
            UdpClient receiver = new UdpClient(AddressFamily.InterNetwork);
            // ReuseAddress is set before Bind so the receiver can share port 5353 with other mDNS
            // sockets on the host.
            receiver.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            IPEndPoint remote = new IPEndPoint(IPAddress.Any, mDNS.MDNS_PORT);
            
            receiver.Client.Bind(receiveEndPoint);
            // With this fixed 2000 ms timeout, Receive throws SocketException after 2 s without a
            // datagram, and that exception ends the receive task.
            receiver.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, 2000);

            System.Collections.Generic.List<UdpClient> senders = new System.Collections.Generic.List<UdpClient>();
            NetworkInterface[] Interfaces = NetworkInterface.GetAllNetworkInterfaces();
            if(Interfaces == null || 1 > Interfaces.Length)
            {
                receiver.Close();
                return -1;
            }

            System.Collections.Generic.List<IPAddress> Ip4List = new System.Collections.Generic.List<System.Net.IPAddress>();
            // Collects the distinct IPv4 unicast addresses of adapters that are up and not
            // loopback.
            foreach(NetworkInterface adapter in Interfaces)
            {
                if(adapter.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                {
                    continue;
                }
                var adapterProperties = adapter.GetIPProperties();
                var addresses = adapterProperties.UnicastAddresses;
                if(adapter.OperationalStatus != OperationalStatus.Up || addresses == null)
                {
                    continue;
                }
                foreach(UnicastIPAddressInformation i in addresses)
                {
                    if(i.Address.AddressFamily == AddressFamily.InterNetwork && ! Ip4List.Contains(i.Address))
                    {
                        Ip4List.Add(i.Address);
                    }
                }
            }
            foreach(IPAddress ip in Ip4List)
            {
                // For each address, the receiver selects that interface and joins the group on it,
                // so multicast replies arriving on any adapter reach this one socket.
                receiver.Client.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastInterface, ip.GetAddressBytes());
                receiver.Client.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.AddMembership, new MulticastOption(MDNS_ADDRESS_Ipv4, ip));

                IPEndPoint senderEndpoint = new IPEndPoint(ip, MDNS_PORT);
                // Each sender binds to its adapter's address on port 5353, so its query leaves
                // through that adapter with source port 5353.
                UdpClient sender = new UdpClient(AddressFamily.InterNetwork);
                sender.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendTimeout, send_timeout);
                sender.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                sender.Client.Bind(senderEndpoint);
                sender.Client.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.AddMembership, new MulticastOption(MDNS_ADDRESS_Ipv4));
                sender.Client.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastLoopback, true);
                senders.Add(sender);
            }

            // Emptied before the receive task starts, so the list holds only this call's
            // datagrams.
            mdnsResults.Clear();


            // The collection window is measured from here, before any query is sent.
            Stopwatch sw = new Stopwatch();
            sw.Start();

            System.Threading.Tasks.Task receive_task = System.Threading.Tasks.Task.Run(() =>
            {
                try
                {
                    bool isExit = false;
                    while( ! isExit)
                    {
                        // Blocks until a datagram arrives or the receive timeout throws; remote is
                        // overwritten with each sender's endpoint.
                        byte[] data = receiver.Receive(ref remote);
                        mdnsResults.Add(new System.Collections.Generic.KeyValuePair<System.Net.IPAddress, byte[]>(remote.Address, data));

                        // Elapsed time is checked only after a datagram arrives, so the datagram
                        // that crosses the window is still kept.
                        if(reseach_time < sw.ElapsedMilliseconds)
                        {
                            sw.Stop();
                            isExit = true;
                        }
                    }
                }
                catch(System.Net.Sockets.SocketException)
                {
                    ////マルチキャストパケットを受信している状態でブロードキャストパケットを転送しようとすると、"ブロードキャストアドレスが許可されていない"旨の例外が発生する、OSの挙動らしい。Windowsでの出来事。
                    sw.Stop();
                }
            });

            foreach(UdpClient sender in senders)//全ネットワークアダプタへ向けて送信するために順次実施
            {
                // Each send runs on its own task, with its own copy of the query, and closes its
                // socket afterwards. These tasks are not awaited.
                byte[] adapter_packet = (byte[])send_packet.Clone();
                System.Threading.Tasks.Task.Run(() =>
                {
                    try
                    {
                        sender.Send(adapter_packet, mDNSlen, MdnsEndpointIpv4);//パケット送信
                    }
                    catch(System.Net.Sockets.SocketException)
                    {
                        adapter_packet[0] = 0xff;//送信失敗したアダプタのデータを無効化する。
                    }

                    sender.Client.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.DropMembership, new MulticastOption(MDNS_ADDRESS_Ipv4));
                    sender.Close();
                    return;
                });
            }

            // Only the receive task is awaited; the send tasks may still be running at this point.
            receive_task.Wait();//受信完了待ち

            // Each per-interface membership joined above is dropped before the receiver is closed.
            foreach(IPAddress ip in Ip4List)
            {
                receiver.Client.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.DropMembership, new MulticastOption(MDNS_ADDRESS_Ipv4, ip));
            }
            receiver.Close();

            // Parsing starts only after the receive task has finished, so mdnsResults is no longer
            // being appended to.
            items = getmDNSList(mdnsResults);

            // 0 means the query was sent and collection finished, not that any reply was found.
            return 0;
        }
    }
}
