/*
 * Runs startup and shutdown: logs the start, initializes the communication controller, loads
 * printer definitions, prepares the monitor and registration view models, and forces printer
 * registration when no IDs exist. Startup stops if registration adds none; otherwise settings
 * load, communication starts and the main window opens.
 */
using System.Windows;
using DralaRia.Models;
using DralaRia.Models.Communicate;
using static DralaRia.ViewModels.VmSimpleMonitor;
using static DralaRia.ViewModels.VmPrinterRegistration;
using DralaRia.Views;

namespace DralaRia 
{
    /// <summary>
    /// App.xaml の相互作用ロジック
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// アプリケーション開始処理
        /// </summary>
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            CFileStream.LogCondition("Start Application");

            ControllerCommunicate.Controller.Initialize();

            CFileStream.LoadPrinterList();  // まずプリンター定義を読み込む


            VMSimpleMonitor.Initialize();       // 必ず起動前に
            VMPrinterRegistration.SearchPrinter();

            // With no printer IDs, the registration dialog blocks until closed, then the monitor
            // is flagged for redraw.
            if ( ControllerCommunicate.Controller.IDList.Count == 0 )
            {
                PrinterRegistration pr = new PrinterRegistration();
                pr.ShowDialog();

                ControllerCommunicate.Controller.SimpleMonitorRedraw = true;

            }
            else
            {
                VMPrinterRegistration.Initialize();
            }

            // Rechecked because the dialog can close without registering anything; startup then
            // ends before settings load or communication starts.
            if ( ControllerCommunicate.Controller.IDList.Count == 0 )
            {
                CFileStream.LogCondition("End Application without Registration");
                Current.Shutdown();
                return;
            }

            CFileStream.LoadSetting();  // 設定ファイルの読み込み

            // Communication starts after settings are loaded and before the main window appears.
            ControllerCommunicate.Controller.RunStart();

            MainWindow w = new MainWindow();
            w.Show();
        }

        protected override void OnExit(ExitEventArgs e)
        {
            CFileStream.SaveSettings(true);     // エラーは無視
            CFileStream.LogCondition("End Application");
            
            base.OnExit(e);
        }

        /// <summary>
        /// Saves settings and logs the end when the OS session ends, as OnExit does.
        /// </summary>
        private void Application_SessionEnding(object sender, SessionEndingCancelEventArgs e)
        {

            CFileStream.SaveSettings(true);     // エラーは無視
            CFileStream.LogCondition("End Application");


        }
    }
}
