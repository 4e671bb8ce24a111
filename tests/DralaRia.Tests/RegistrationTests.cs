using System.Linq;
using System.Threading.Tasks;
using DralaRia.Models.Communicate;
using DralaRia.ViewModels;
using Xunit;

namespace DralaRia.Tests
{
    [Collection("DralaRia")]
    public class RegistrationTests
    {
        /// <summary>
        /// Connecting on the registration page: a printer that answers with a known model, an
        /// address where nothing answers, and a printer whose model is in no family.
        /// </summary>
        [Fact]
        public async Task ConnectReadsThePrinterOrSaysWhyNot()
        {
            var controller = ControllerCommunicate.Controller;
            using (var known = new TestPrinter("127.0.0.21", "LEC-540"))
            using (var unknown = new TestPrinter("127.0.0.22", "XX-100-unknown-model"))
            {
                controller.PrinterRegistration("New printer", "");

                Assert.Equal(0, await controller.RegistrationPrinter.ConnectRegstration("New printer", known.Address));
                Assert.Equal("LEC-540", controller.RegistrationPrinter.Printer.PickupMDL());
                Assert.Equal("New printer", controller.RegistrationPrinter.Printer.Nickname);

                Assert.Equal(-3, await controller.RegistrationPrinter.ConnectRegstration("New printer", "127.0.0.23"));

                Assert.Equal(-4, await controller.RegistrationPrinter.ConnectRegstration("New printer", unknown.Address));
            }
        }

        /// <summary>
        /// Up and Down leave the printer order as it is while a new printer is being entered.
        /// </summary>
        [Fact]
        public void UpAndDownSkipANewPrinter()
        {
            var controller = ControllerCommunicate.Controller;
            var page = VmPrinterRegistration.VMPrinterRegistration;
            string id = page.ID;
            Assert.True(controller.AddPrinter("MoveFirst", "First", "", ""));
            Assert.True(controller.AddPrinter("MoveSecond", "Second", "", ""));
            try
            {
                page.IsNewPrinter = true;
                page.ID = "MoveNew";
                var order = controller.IDList.ToList();

                page.ListUpCommand.Execute(null);
                page.ListDownCommand.Execute(null);
                Assert.Equal(order, controller.IDList);
            }
            finally
            {
                page.IsNewPrinter = false;
                page.ID = id;
                controller.RemovePrinter("MoveFirst");
                controller.RemovePrinter("MoveSecond");
            }
        }
    }
}
