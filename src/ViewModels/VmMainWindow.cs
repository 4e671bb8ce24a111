/*
 * View model for the main window, exposed as one static shared instance. It mirrors the
 * controller's current view type into IsViewSimpleMonitorScreen through a property-change
 * listener. OperatingCondition starts or stops the controller when its value changes. Its commands
 * open the printer registration and printer setting dialogs, show version information, open the
 * help file, and switch back to the simple monitor. Before opening either printer dialog it closes
 * any open detail-status windows. After the dialog closes it sets the simple-monitor redraw flag
 * and saves the settings.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using System.Windows;
using Livet;
using Livet.EventListeners;
using Livet.Messaging;
using Livet.Commands;
using DralaRia.Models;
using DralaRia.Models.Information;
using DralaRia.Views;
using DralaRia.ViewModels;

namespace DralaRia.ViewModels
{
    class VmMainWindow : ViewModelBase
    {
        #region フィールド

        /// <summary>
        /// Created when the class is first used. That runs the constructor, which subscribes to
        /// ControllerInfo.Controller, so the controller must already exist at that point.
        /// </summary>
        private static VmMainWindow m_vmMainWindow = new VmMainWindow();
        /// <summary>
        /// Starts as true and is overwritten by the Update call in the constructor.
        /// </summary>
        private bool m_bSimpleMonitor = true;
        private bool m_bPrinterSetting;
        /// <summary>
        /// Minimum window size, exposed to bindings read-only through MinWindowHeight and
        /// MinWindowWidth.
        /// </summary>
        public double m_minWindowHeight = 59;
        public double m_minWindowWidth = 274;

        /// <summary>
        /// 稼働状態
        /// </summary>
        private bool m_bOperatingCondition = true;

        #endregion

        #region プロパティ

        public static VmMainWindow VMMainWindow
        {
            get { return m_vmMainWindow; }
        }

        public VmMainWindow()
        {
            // The listener is added to CompositeDisposable, so it is detached when this view model
            // is disposed. Until then, Update runs on every CurrentViweType change.
            CompositeDisposable.Add(new PropertyChangedEventListener(ControllerInfo.Controller)
            {
                { () => ControllerInfo.Controller.CurrentViweType, (sender, e) => Update() },
            });
            // Syncs the flag once at construction, because the listener reacts only to later
            // changes.
            Update();
        }


        private void Update()
        {
            // True only when the view type is the simple monitor. Any other view type gives false.
            m_bSimpleMonitor = ControllerInfo.Controller.CurrentViweType == ControllerInfo.ViewType.VIEWTYPE_SIMPLEMONITOR;
            RaisePropertyChanged(() => IsViewSimpleMonitorScreen);
        }

        public Double MinWindowHeight
        {
            get { return this.m_minWindowHeight; }
        }

        public Double MinWindowWidth
        {
            get { return this.m_minWindowWidth; }
        }

        public Boolean IsViewSimpleMonitorScreen
        {
            get { return m_bSimpleMonitor; }
        }

        public Boolean IsViewPrinterSettingScreen
        {
            get { return m_bPrinterSetting; }
        }

        #endregion

        #region 稼働状態プロパティ

        public Boolean OperatingCondition
        {
            get { return m_bOperatingCondition; }
            set
            {
                // Returning early on an unchanged value keeps RunStart or RunStop from being
                // called twice in a row.
                if (m_bOperatingCondition == value) { return; }
                if (value)
                {
                    // The controller is called before the field changes. If RunStart or RunStop
                    // throws, the field keeps its old value and no change is raised.
                    ControllerInfo.Controller.RunStart();
                }
                else
                {
                    ControllerInfo.Controller.RunStop();
                }
                m_bOperatingCondition = value;
                RaisePropertyChanged(() => OperatingCondition);
            }
        }

        #endregion

        #region プリンタ接続・プリンタ設定・バージョン情報・ヘルプ・簡易モニタ画面遷移コマンド

        private ViewModelCommand m_printerRegistCommand;

        /// <summary>
        /// プリンタ接続コマンドプロパティ
        /// </summary>
        /// <returns></returns>
        public ViewModelCommand PrinterRegistCommand
        {
            get
            {
                if (this.m_printerRegistCommand == null)
                {
                    this.m_printerRegistCommand = new ViewModelCommand(PrinterRegister);
                }
                return this.m_printerRegistCommand;
            }
        }

        void PrinterRegister()
        {
            // Closes every open detail-status window of the simple monitor before the registration
            // dialog opens.
            foreach (VmSimpleMonitor.VmPrinterSimpleMonitor printerMonitor in VmSimpleMonitor.VMSimpleMonitor.PrinterSimpleMonitor.Values)
            {
                if (printerMonitor.IsDisplayDetailStatus)
                {
                    printerMonitor.DetailStatusDisplay.Close();
                }
            }

            // A loading box with no buttons is shown while SearchPrinter runs on this same thread,
            // and it is closed as soon as the search returns.
            MessageBoxEx messageBoxEx = new MessageBoxEx();
            messageBoxEx.Message = Properties.Resources.Loading;
            messageBoxEx.Button = null;
            messageBoxEx.Show();
            VmPrinterRegistration.VMPrinterRegistration.SearchPrinter();
            messageBoxEx.Close();

            PrinterRegistration PrinterRegistration = new PrinterRegistration();
            // ShowDialog blocks here, so the redraw flag and the settings save run only after the
            // registration dialog has closed.
            PrinterRegistration.ShowDialog();
            ControllerInfo.Controller.SimpleMonitorRedraw = true;
            CFileStream.SaveSettings(false);
        }

        private ViewModelCommand m_printerSettingCommand;

        /// <summary>
        /// プリンタ設定コマンドプロパティ
        /// </summary>
        /// <returns></returns>
        public ViewModelCommand PrinterSettingCommand
        {
            get
            {
                if (this.m_printerSettingCommand == null)
                {
                    this.m_printerSettingCommand = new ViewModelCommand(this.PrinterSetting);
                }
                return this.m_printerSettingCommand;
            }
        }

        void PrinterSetting()
        {
            foreach (VmSimpleMonitor.VmPrinterSimpleMonitor printerMonitor in VmSimpleMonitor.VMSimpleMonitor.PrinterSimpleMonitor.Values)
            {
                if (printerMonitor.IsDisplayDetailStatus)
                {
                    printerMonitor.DetailStatusDisplay.Close();
                }
            }

            // Modal like the registration dialog, so the redraw and save below wait until it
            // closes.
            var printerSetting = new PrinterSetting();
            printerSetting.ShowDialog();
            ControllerInfo.Controller.SimpleMonitorRedraw = true;
            CFileStream.SaveSettings(false);
        }

        private ViewModelCommand m_applicationVesionCommand;

        public ViewModelCommand ApplicationVesionCommand
        {
            get
            {
                if (this.m_applicationVesionCommand == null)
                {
                    this.m_applicationVesionCommand = new ViewModelCommand(this.AssemblyInformationShow);
                }
                return this.m_applicationVesionCommand;
            }
        }

        void AssemblyInformationShow()
        {
            Assembly executingAssembly = Assembly.GetExecutingAssembly();//自プログラムのアセンブリ情報

            MessageBoxEx messageBoxEx = new MessageBoxEx();
            // The icon is loaded from an application resource stream by a relative pack URI.
            messageBoxEx.ImageSource = Application.GetResourceStream(new Uri("./Views/images/RDPSM_aicon.ico", UriKind.Relative)).Stream;
            messageBoxEx.TextBlock.Inlines.Add(executingAssembly.GetName().Name);
            messageBoxEx.TextBlock.Inlines.Add("\n");
            messageBoxEx.TextBlock.Inlines.Add("Version ");
            messageBoxEx.TextBlock.Inlines.Add(executingAssembly.GetName().Version.ToString());
            messageBoxEx.TextBlock.Inlines.Add("\n");

            Assembly entryAssembly = Assembly.GetEntryAssembly();

            //AssemblyCopyrightAttribute取得
            var Copyright = (AssemblyCopyrightAttribute[])entryAssembly.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
            messageBoxEx.TextBlock.Inlines.Add(Copyright[0].Copyright);
            messageBoxEx.Button = MessageBoxButton.OK;
            messageBoxEx.ShowDialog();
        }

        private ViewModelCommand m_helpViewCommand;

        public ViewModelCommand HelpViewCommand
        {
            get
            {
                if (this.m_helpViewCommand == null)
                {
                    this.m_helpViewCommand = new ViewModelCommand(this.HelpShow);
                }
                return this.m_helpViewCommand;
            }
        }

        private void HelpShow()
        {
            // The help path is handed to Process.Start only if the file exists. Otherwise the
            // command does nothing.
            if (System.IO.File.Exists(Properties.Resources.HelpResource))
            {
                Process.Start(Properties.Resources.HelpResource);
            }
        }
        #endregion

        #region 簡易モニタ画面遷移コマンド

        private ViewModelCommand m_changeMonitorWindowCommand;

        public ViewModelCommand ChangeMonitorWindowCommand
        {
            get
            {
                if (this.m_changeMonitorWindowCommand == null)
                {
                    this.m_changeMonitorWindowCommand = new ViewModelCommand(this.ChangeMonitorWindow);
                }
                return this.m_changeMonitorWindowCommand;
            }
        }

        void ChangeMonitorWindow()
        {
            // Setting the view type also triggers Update through the constructor's listener.
            // Calling Update directly keeps the flag in sync whether or not the controller raises
            // a change here.
            ControllerInfo.Controller.CurrentViweType = ControllerInfo.ViewType.VIEWTYPE_SIMPLEMONITOR;
            Update();
        }
        #endregion
    }
}
