using System.Threading.Tasks;
using DralaRia.Models.Communicate;
using Xunit;

namespace DralaRia.Tests
{
    [Collection("DralaRia")]
    public class PrinterFamilyTests
    {
        /// <summary>
        /// One reply of each printer family, read from the stand-in over SNMP and parsed by the
        /// family's own rules.
        /// </summary>
        [Theory]
        [InlineData("SG-540", "TR2 4C", "1.20", "ZS12345", 4, "CY", 500, 400)]
        [InlineData("LEC-540", "ECO-UV CMYKWW", "2.10", "ZL54321", 6, "CY", 220, 200)]
        [InlineData("LEC2-640", "ECO-UV4 4Color", "1.05", "ZU98765", 8, "YE", 220, 200)]
        [InlineData("LEJ-640", "ECO-UVS CMYKWW", "1.40", "ZJ24680", 6, "CY", 220, 220)]
        [InlineData("SP-540i", "ECO-SOL MAX CMYK", "1.30", "ZP11223", 4, "BK", 440, 400)]
        [InlineData("LEF2-200", "ECO-UV4 CMYKGlW", "1.10", "ZF44556", 6, "CY", 220, 200)]
        [InlineData("VG-640", "TR 4C", "1.60", "ZV13579", 8, "CY", 500, 450)]
        public async Task EachFamilyIsParsed(string model, string inkType, string firmware, string serial, int slots, string slot0Color, int slot0Capacity, int slot0Remain)
        {
            using (var standIn = new TestPrinter("127.0.0.31", model))
            {
                var printer = new PrinterCommunicate(model, standIn.Address, "");

                Assert.True(await printer.UpdateDeviceID());
                Assert.Equal(model, printer.PickupMDL());
                Assert.Equal(inkType, printer.PickupInkType());
                Assert.Equal(firmware, printer.PickupVER());
                Assert.Equal(serial, printer.PickupSID());
                Assert.Equal("READY", printer.PickupNowState());
                Assert.Equal(slots, printer.PickupSlotNum());
                Assert.Equal(slot0Color, printer.PickupInkColor(0));
                Assert.Equal(slot0Capacity, printer.PickupInkCapacity(0));
                Assert.Equal(slot0Remain, printer.PickupInkRemain(0));
            }
        }

        /// <summary>
        /// Cartridges that only some families take: an LEC2 violet and a VG TR2 green in slot 0.
        /// </summary>
        [Theory]
        [InlineData("LEC2-640-violet", "VI")]
        [InlineData("VG-640-green", "GR")]
        public async Task RareCartridgeColoursAreNamed(string reply, string slot0Color)
        {
            // The reply name is also the file name, so "LEC2-640-violet" serves
            // DeviceIds/LEC2-640-violet.txt.
            using (var standIn = new TestPrinter("127.0.0.32", reply))
            {
                var printer = new PrinterCommunicate(reply, standIn.Address, "");

                Assert.True(await printer.UpdateDeviceID());
                Assert.Equal(slot0Color, printer.PickupInkColor(0));
            }
        }
    }
}
