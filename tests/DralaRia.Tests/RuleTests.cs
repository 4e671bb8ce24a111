using DralaRia.Models.Communicate;
using DralaRia.Models.Information;
using Xunit;

namespace DralaRia.Tests
{
    [Collection("DralaRia")]
    public class RuleTests
    {
        /// <summary>
        /// The first state bit in priority order names the state; no known bit is NOT_CONNECT.
        /// </summary>
        [Fact]
        public void StatePriority()
        {
            Assert.Equal("PRINTING", PrinterInfo.PrinterPacketAnalysis.Operatingstate2NowState(0x30000000));
            Assert.Equal("READY", PrinterInfo.PrinterPacketAnalysis.Operatingstate2NowState(0x20000000));
            Assert.Equal("SECONDARY_POWER_OFF", PrinterInfo.PrinterPacketAnalysis.Operatingstate2NowState(0x90040800));
            Assert.Equal("NOT_CONNECT", PrinterInfo.PrinterPacketAnalysis.Operatingstate2NowState(0));
        }

        /// <summary>
        /// A GET fails with -1 for an address that does not parse and when nothing answers, and
        /// leaves no socket open.
        /// </summary>
        [Fact]
        public void SnmpGetFails()
        {
            var response = new byte[1024];
            int sockets = TestPrinter.UdpSockets();
            Assert.Equal(-1, SNMP.get(response, "printer.local", "get", "1.3.6.1.4.1.25816.3.2.1.1", 300, 300, ""));
            Assert.Equal(-1, SNMP.get(response, "127.0.0.99", "get", "1.3.6.1.4.1.25816.3.2.1.1", 300, 300, ""));
            // A poll of an earlier test may still be closing its own.
            Assert.True(TestPrinter.UdpSockets() <= sockets);
        }

        /// <summary>
        /// The polling interval is never shorter than three seconds.
        /// </summary>
        [Fact]
        public void ConnectionIntervalHasAFloor()
        {
            var controller = ControllerCommunicate.Controller;
            ushort before = controller.ConnectionInterval;
            try
            {
                controller.ChangeConnectionInterval(1000);
                Assert.Equal(3000, controller.ConnectionInterval);
                controller.ChangeConnectionInterval(5000);
                Assert.Equal(5000, controller.ConnectionInterval);
            }
            finally
            {
                controller.ChangeConnectionInterval(before);
            }
        }
    }
}
