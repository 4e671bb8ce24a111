using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using DralaRia.Models.Communicate;
using DralaRia.ViewModels;
using Xunit;

namespace DralaRia.Tests
{
    [Collection("DralaRia")]
    public class SearchTests
    {
        /// <summary>
        /// The addresses of the printer hosts in the network namespace that tests/run.sh makes.
        /// </summary>
        private const string HostsVariable = "DRALARIA_PRINTER_HOSTS";

        /// <summary>
        /// The search sends multicast on every interface, so it runs only where every interface
        /// but loopback is one of the namespace's own (named drt*).
        /// </summary>
        private static string[] PrinterHosts()
        {
            string hosts = Environment.GetEnvironmentVariable(HostsVariable);
            Assert.False(string.IsNullOrEmpty(hosts), "run the tests with tests/run.sh: the printer search runs only in its network namespace");
            Assert.All(NetworkInterface.GetAllNetworkInterfaces().Where(i => i.NetworkInterfaceType != NetworkInterfaceType.Loopback),
                i => Assert.StartsWith("drt", i.Name));
            return hosts.Split(' ');
        }

        /// <summary>
        /// Of two printers announcing themselves on two networks, the one of the maker is listed,
        /// though its responses repeat the question, and a registered printer with its domain name
        /// takes its address. The search leaves no socket on the multicast DNS port.
        /// </summary>
        [Fact]
        public void SearchListsTheMakersPrinters()
        {
            string[] hosts = PrinterHosts();
            var controller = ControllerCommunicate.Controller;
            using (var other = new TestPrinter("127.0.0.41", "VG-640"))
            using (var ours = new TestPrinter("127.0.0.42", "VG-640"))
            {
                other.StandIn.AnnounceMdns(IPAddress.Parse(hosts[0]), "Other", "Other Maker", "XP-100");
                ours.StandIn.AnnounceMdns(IPAddress.Parse(hosts[1]), "Lobby VG", "Welsalio DG", "VG-640", true);
                Assert.True(controller.AddPrinter("SearchLobby", "Lobby", "0.0.0.0", "Lobby VG._printer._tcp.local"));
                try
                {
                    VmPrinterRegistration.VMPrinterRegistration.SearchPrinter();

                    var found = Assert.Single(VmSelectPrinterList.VMSelectPrinterList.SelectPrinterList);
                    Assert.Equal("Lobby VG._printer._tcp.local", found.DomainName);
                    Assert.Equal("VG-640", found.Model);
                    Assert.Equal(ours.Address, found.Port);
                    Assert.Equal(ours.Address, controller.Printers["SearchLobby"].IPAddress);
                }
                finally
                {
                    controller.RemovePrinter("SearchLobby");
                }
            }
            Assert.Equal(0, TestPrinter.UdpSockets(5353));
        }
    }
}
