// Stand-in printer: the printers DralaRia watches are devices that these machines do not have.
// It answers the two ways the program talks to a printer:
// - SNMP v1: a GetRequest for the device-ID OID on UDP ADDRESS:161 gets a GetResponse whose value
//   is the device-ID text, read from a file at each request, so that editing the file changes the
//   printer's state. Sequences, the PDU and the value carry their lengths in the two-byte long form
//   (0x82 hi lo), as the printers write them. Any other OID gets error-status noSuchName.
// - multicast DNS (optional): a query for _printer._tcp.local, sent from the printer's own
//   network (/24), gets a response with a PTR to the instance name, a TXT record with usb_MFG and
//   usb_MDL and an A record with the SNMP address; if asked, the response repeats the question
//   first, as some printers' responses do.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace PrinterStandIn
{
    public sealed class StandInPrinter : IDisposable
    {
        public const string DeviceIdOid = "1.3.6.1.4.1.25816.3.2.1.1";
        private const int MdnsPort = 5353;
        private static readonly IPAddress MdnsGroup = IPAddress.Parse("224.0.0.251");

        private readonly IPAddress m_address;
        private readonly string m_deviceIdFile;
        private readonly List<UdpClient> m_sockets = new List<UdpClient>();

        /// <summary>
        /// Starts answering SNMP on address:161 with the text of deviceIdFile.
        /// </summary>
        public StandInPrinter(IPAddress address, string deviceIdFile)
        {
            m_address = address;
            m_deviceIdFile = deviceIdFile;
            var snmp = Open(new IPEndPoint(address, 161));
            Serve(snmp, (data, from) => AnswerSnmp(snmp, data, from));
        }

        /// <summary>
        /// Starts answering the printer search on the interface that holds interfaceAddress.
        /// </summary>
        public void AnnounceMdns(IPAddress interfaceAddress, string instance, string maker, string model, bool repeatQuestion = false)
        {
            var listener = Open(new IPEndPoint(IPAddress.Any, MdnsPort));
            listener.JoinMulticastGroup(MdnsGroup, interfaceAddress);
            var sender = Open(new IPEndPoint(interfaceAddress, MdnsPort));
            byte[] response = MdnsResponse(instance, maker, model, repeatQuestion);
            byte[] ownNetwork = interfaceAddress.GetAddressBytes();
            Serve(listener, (data, from) =>
            {
                // A printer hears only the queries sent on its own network.
                byte[] source = from.Address.GetAddressBytes();
                if (source.Length == 4 && source.Take(3).SequenceEqual(ownNetwork.Take(3))
                    && IsPrinterQuery(data))
                {
                    sender.Send(response, response.Length, new IPEndPoint(MdnsGroup, MdnsPort));
                }
            });
        }

        public void Dispose()
        {
            lock (m_sockets)
            {
                foreach (var socket in m_sockets)
                {
                    socket.Close();
                }
                m_sockets.Clear();
            }
        }

        private UdpClient Open(IPEndPoint endPoint)
        {
            var socket = new UdpClient(AddressFamily.InterNetwork);
            socket.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            socket.Client.Bind(endPoint);
            lock (m_sockets)
            {
                m_sockets.Add(socket);
            }
            return socket;
        }

        /// <summary>
        /// Hands every datagram to answer on a background thread until the socket is closed.
        /// </summary>
        private static void Serve(UdpClient socket, Action<byte[], IPEndPoint> answer)
        {
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        var from = new IPEndPoint(IPAddress.Any, 0);
                        byte[] data = socket.Receive(ref from);
                        try
                        {
                            answer(data, from);
                        }
                        catch (FormatException)
                        {
                            // Not a message this printer reads: no answer.
                        }
                    }
                }
                catch (SocketException)
                {
                }
                catch (ObjectDisposedException)
                {
                }
            }) { IsBackground = true }.Start();
        }

        private void AnswerSnmp(UdpClient socket, byte[] request, IPEndPoint from)
        {
            int pos = 0;
            var message = Ber.Read(request, ref pos, 0x30);
            pos = message.Start;
            var version = Ber.Read(request, ref pos, 0x02);
            var community = Ber.Read(request, ref pos, 0x04);
            var pdu = Ber.Read(request, ref pos, 0xA0);
            pos = pdu.Start;
            var requestId = Ber.Read(request, ref pos, 0x02);
            Ber.Read(request, ref pos, 0x02);
            Ber.Read(request, ref pos, 0x02);
            var list = Ber.Read(request, ref pos, 0x30);
            pos = list.Start;
            var varbind = Ber.Read(request, ref pos, 0x30);
            pos = varbind.Start;
            var oid = Ber.Read(request, ref pos, 0x06);

            bool known = Ber.OidText(request, oid) == DeviceIdOid;
            byte[] value = known
                ? Ber.Tlv(0x04, Encoding.ASCII.GetBytes(File.ReadAllText(m_deviceIdFile).TrimEnd('\r', '\n')), true)
                : new byte[] { 0x05, 0x00 };
            byte error = known ? (byte)0 : (byte)2;

            byte[] reply = Ber.Tlv(0x30, Ber.Concat(
                version.Whole(request),
                community.Whole(request),
                Ber.Tlv(0xA2, Ber.Concat(
                    requestId.Whole(request),
                    new byte[] { 0x02, 0x01, error },
                    new byte[] { 0x02, 0x01, (byte)(known ? 0 : 1) },
                    Ber.Tlv(0x30, Ber.Tlv(0x30, Ber.Concat(oid.Whole(request), value), true), true)), true)), true);
            socket.Send(reply, reply.Length, from);
        }

        private static bool IsPrinterQuery(byte[] data)
        {
            // A query: QR clear, at least one question, and the first question's name.
            if (data.Length < 12 || (data[2] & 0x80) != 0 || (data[4] << 8 | data[5]) == 0)
            {
                return false;
            }
            var labels = new List<string>();
            int pos = 12;
            while (pos < data.Length && data[pos] != 0)
            {
                int length = data[pos++];
                if ((length & 0xC0) != 0 || pos + length > data.Length)
                {
                    return false;
                }
                labels.Add(Encoding.ASCII.GetString(data, pos, length));
                pos += length;
            }
            return string.Equals(string.Join(".", labels), "_printer._tcp.local", StringComparison.OrdinalIgnoreCase);
        }

        private byte[] MdnsResponse(string instance, string maker, string model, bool repeatQuestion)
        {
            string service = "_printer._tcp.local";
            string name = instance + "." + service;
            var txt = new MemoryStream();
            foreach (string pair in new[] { "usb_MFG=" + maker, "usb_MDL=" + model })
            {
                byte[] bytes = Encoding.ASCII.GetBytes(pair);
                txt.WriteByte((byte)bytes.Length);
                txt.Write(bytes, 0, bytes.Length);
            }
            return Ber.Concat(
                // ID 0, flags 0x8400 (response, authoritative), the question if repeated (type ANY,
                // class IN), three answers.
                new byte[] { 0, 0, 0x84, 0x00, 0, (byte)(repeatQuestion ? 1 : 0), 0, 3, 0, 0, 0, 0 },
                repeatQuestion ? Ber.Concat(DnsName(service), new byte[] { 0, 255, 0, 1 }) : new byte[0],
                DnsRecord(service, 12, 0x0001, DnsName(name)),
                DnsRecord(name, 16, 0x8001, txt.ToArray()),
                DnsRecord(instance + ".local", 1, 0x8001, m_address.GetAddressBytes()));
        }

        private static byte[] DnsRecord(string owner, ushort type, ushort recordClass, byte[] data)
        {
            const int ttl = 120;
            return Ber.Concat(DnsName(owner), new byte[]
            {
                (byte)(type >> 8), (byte)type, (byte)(recordClass >> 8), (byte)recordClass,
                0, 0, 0, ttl, (byte)(data.Length >> 8), (byte)data.Length,
            }, data);
        }

        private static byte[] DnsName(string name)
        {
            var bytes = new MemoryStream();
            foreach (string label in name.Split('.'))
            {
                byte[] text = Encoding.ASCII.GetBytes(label);
                bytes.WriteByte((byte)text.Length);
                bytes.Write(text, 0, text.Length);
            }
            bytes.WriteByte(0);
            return bytes.ToArray();
        }
    }

    /// <summary>
    /// The few BER pieces SNMP v1 needs: reading a TLV and writing one.
    /// </summary>
    internal static class Ber
    {
        internal struct Element
        {
            public int Offset;
            public int Start;
            public int Length;

            public byte[] Whole(byte[] data)
            {
                var bytes = new byte[Start + Length - Offset];
                Array.Copy(data, Offset, bytes, 0, bytes.Length);
                return bytes;
            }
        }

        /// <summary>
        /// Reads the TLV at pos, which must carry the tag, and moves pos past it.
        /// </summary>
        public static Element Read(byte[] data, ref int pos, byte tag)
        {
            var element = new Element { Offset = pos };
            if (pos + 2 > data.Length || data[pos] != tag)
            {
                throw new FormatException("unexpected BER tag");
            }
            int length = data[pos + 1];
            pos += 2;
            if (length >= 0x80)
            {
                int count = length - 0x80;
                if (count < 1 || count > 2 || pos + count > data.Length)
                {
                    throw new FormatException("bad BER length");
                }
                length = 0;
                for (int i = 0; i < count; i++)
                {
                    length = length << 8 | data[pos++];
                }
            }
            if (pos + length > data.Length)
            {
                throw new FormatException("BER value past the end");
            }
            element.Start = pos;
            element.Length = length;
            pos += length;
            return element;
        }

        public static string OidText(byte[] data, Element oid)
        {
            if (oid.Length == 0)
            {
                return string.Empty;
            }
            var parts = new List<long> { data[oid.Start] / 40, data[oid.Start] % 40 };
            long part = 0;
            for (int i = oid.Start + 1; i < oid.Start + oid.Length; i++)
            {
                part = part << 7 | (uint)(data[i] & 0x7F);
                if ((data[i] & 0x80) == 0)
                {
                    parts.Add(part);
                    part = 0;
                }
            }
            return string.Join(".", parts);
        }

        /// <summary>
        /// A TLV with a short length, or with the two-byte long form (0x82 hi lo).
        /// </summary>
        public static byte[] Tlv(byte tag, byte[] content, bool longForm)
        {
            byte[] head = longForm
                ? new byte[] { tag, 0x82, (byte)(content.Length >> 8), (byte)content.Length }
                : new byte[] { tag, (byte)content.Length };
            return Concat(head, content);
        }

        public static byte[] Concat(params byte[][] parts)
        {
            return parts.SelectMany(p => p).ToArray();
        }
    }
}
