// Stand-in printer, as a program for trying DralaRia by hand (see StandInPrinter.cs).
using System;
using System.Net;
using System.Threading;

namespace PrinterStandIn
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length != 2 && args.Length != 6)
            {
                Console.Error.WriteLine("usage: PrinterStandIn ADDRESS DEVICE-ID-FILE [MDNS-INTERFACE-ADDRESS INSTANCE MAKER MODEL]");
                return 2;
            }
            using (var printer = new StandInPrinter(IPAddress.Parse(args[0]), args[1]))
            {
                if (args.Length == 6)
                {
                    printer.AnnounceMdns(IPAddress.Parse(args[2]), args[3], args[4], args[5]);
                }
                Console.WriteLine($"Answering SNMP on {args[0]}:161 from {args[1]}; Ctrl-C stops.");
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}
