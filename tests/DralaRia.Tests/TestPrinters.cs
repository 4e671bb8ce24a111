using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using PrinterStandIn;
using Xunit;

namespace DralaRia.Tests
{
    /// <summary>
    /// The controller and the view models are singletons, so every test runs in this one
    /// collection, one after another.
    /// </summary>
    [CollectionDefinition("DralaRia", DisableParallelization = true)]
    public class DralaRiaCollection
    {
    }

    /// <summary>
    /// A stand-in printer answering SNMP on a loopback address with a copy of one of the
    /// device-ID replies in DeviceIds/, which Reply can change while it runs.
    /// </summary>
    internal sealed class TestPrinter : IDisposable
    {
        private readonly string m_file = Path.GetTempFileName();

        public TestPrinter(string address, string reply)
        {
            Address = address;
            Reply(reply);
            StandIn = new StandInPrinter(IPAddress.Parse(address), m_file);
        }

        public string Address { get; }

        public StandInPrinter StandIn { get; }

        public void Reply(string reply)
        {
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DeviceIds", reply + ".txt"), m_file, true);
        }

        public void Dispose()
        {
            StandIn.Dispose();
            File.Delete(m_file);
        }

        /// <summary>
        /// The UDP sockets bound in this network namespace, all of them or those on one local port.
        /// </summary>
        public static int UdpSockets(int port = -1)
        {
            return File.ReadAllLines("/proc/net/udp").Skip(1).Count(line => port < 0
                || line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)[1].EndsWith(":" + port.ToString("X4")));
        }

        public static void WaitUntil(Func<bool> condition, string what, int seconds = 30)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.Elapsed.TotalSeconds < seconds, "timed out waiting until " + what);
                Thread.Sleep(50);
            }
        }
    }
}
