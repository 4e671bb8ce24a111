using System.Threading.Tasks;
using DralaRia.Models.Communicate;
using DralaRia.Models.Thread;
using Xunit;

namespace DralaRia.Tests
{
    [Collection("DralaRia")]
    public class MonitoringTests
    {
        /// <summary>
        /// Two printers polled by the controller's loops, started as MainWindow starts them: each
        /// is read, printers registered and removed meanwhile do not stop the loops, a changed
        /// reply shows at the next poll, and a printer that stops answering loses its connection.
        /// </summary>
        [Fact]
        public void PollsEachPrinterAndFollowsItsChanges()
        {
            var controller = ControllerCommunicate.Controller;
            using (var vg = new TestPrinter("127.0.0.11", "VG-640"))
            using (var sg = new TestPrinter("127.0.0.12", "SG-540"))
            {
                try
                {
                    // 3000 ms is the lowest interval the controller accepts, so this is the
                    // fastest polling available.
                    controller.ChangeConnectionInterval(3000);
                    Assert.True(controller.AddPrinter("MonitorVG", "Lobby", vg.Address, ""));
                    Assert.True(controller.AddPrinter("MonitorSG", "Back room", sg.Address, ""));
                    // Neither printer holds a refresh yet.
                    Assert.True(controller.FinishUpdateDeviceID());
                    controller.RunStart();
                    // The tasks are kept on the ControllerThread singleton, so the test can later
                    // check that neither loop has ended.
                    ControllerThread.Controller.MainLoopTask = Task.Run(() => { return ControllerThread.Controller.Run(); });
                    ControllerThread.Controller.MainHandlerLoopTask = Task.Run(() => { return ControllerThread.Controller.RunHundler(); });

                    TestPrinter.WaitUntil(() => controller.Updater["MonitorVG"].Connection && controller.Updater["MonitorSG"].Connection, "both printers are connected");
                    Assert.Equal("VG-640", controller.Printers["MonitorVG"].PickupMDL());
                    Assert.Equal("READY", controller.Printers["MonitorVG"].PickupNowState());
                    Assert.Equal("SG-540", controller.Printers["MonitorSG"].PickupMDL());
                    Assert.Equal("READY", controller.Printers["MonitorSG"].PickupNowState());

                    // There are 500 rounds, each adding and then removing 20 printers without
                    // addresses. This changes the ID list many times while the loops are reading
                    // it.
                    for (int round = 0; round < 500; round++)
                    {
                        for (int i = 0; i < 20; i++)
                            controller.AddPrinter("MonitorExtra" + i, "Extra", "", "");
                        for (int i = 0; i < 20; i++)
                            controller.RemovePrinter("MonitorExtra" + i);
                    }
                    Assert.False(ControllerThread.Controller.MainLoopTask.IsCompleted);
                    Assert.False(ControllerThread.Controller.MainHandlerLoopTask.IsCompleted);

                    vg.Reply("VG-640-printing");
                    TestPrinter.WaitUntil(() => controller.Printers["MonitorVG"].PickupNowState() == "PRINTING", "the new state is polled");

                    sg.StandIn.Dispose();
                    TestPrinter.WaitUntil(() => !controller.Updater["MonitorSG"].Connection, "the silent printer is disconnected");
                    Assert.True(controller.Updater["MonitorVG"].Connection);
                }
                finally
                {
                    // The loops stop before the printers are unregistered, and the singleton is
                    // left without these IDs for later tests.
                    controller.FinishAll();
                    controller.RemovePrinter("MonitorVG");
                    controller.RemovePrinter("MonitorSG");
                }
            }
        }
    }
}
