/*
 * Sets up the main window: it binds it to the shared main view model, starts the controller's two
 * loops on thread-pool tasks, and restores the saved window bounds and maximized state. A saved
 * edge or size is applied only if it still fits the current screen. On closing, the window saves
 * its bounds and shuts the application down.
 */
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using DralaRia.Properties;
using DralaRia.Models.Thread;
using DralaRia.ViewModels;
using DralaRia.Models;

namespace DralaRia.Views
{
    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Main window
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();

            // Associate the view model
            DataContext = VmMainWindow.VMMainWindow;

            // Start control thread
            ControllerThread.Controller.MainLoopTask = Task.Run(
                () => { return ControllerThread.Controller.Run(); }
            );

            // Both tasks are stored on the controller, so code that owns the controller can wait
            // on them or check them.
            ControllerThread.Controller.MainHandlerLoopTask = Task.Run(
                () => { return ControllerThread.Controller.RunHundler(); }
            );

            // Make sure the window is displayed within the screen
            var settings = Settings.Default;

            // Settings to position on the screen
            if (0 <= settings.WindowLeft
                && settings.WindowLeft + settings.WindowWidth
                <= SystemParameters.VirtualScreenWidth)
            {
                Left = settings.WindowLeft;
            }
            // Accepts a negative left edge only when it is no further left than the virtual
            // screen, for a monitor placed left of the primary one. Example: a saved -1200 with
            // VirtualScreenLeft -1920 is accepted; -2500 is not, and the default position stays.
            if (settings.WindowLeft < 0
                && settings.WindowLeft >= SystemParameters.VirtualScreenLeft)
            {
                Left = settings.WindowLeft;
            }

            if (0 <= settings.WindowTop
                && settings.WindowTop + settings.WindowHeight
                <= SystemParameters.VirtualScreenHeight)
            {
                Top = settings.WindowTop;
            }
            if (settings.WindowTop < 0
                && settings.WindowTop >= SystemParameters.VirtualScreenTop)
            {
                Top = settings.WindowTop;
            }

            // Settings to position on the screen and size
            if (settings.WindowWidth > 0
                && settings.WindowWidth <= SystemParameters.WorkArea.Width)
            {
                // SystemParameters.WorkArea is the primary monitor's work area, so a saved width
                // wider than that monitor is ignored.
                Width = settings.WindowWidth;
            }

            if (settings.WindowHeight > 0
                && settings.WindowHeight <= SystemParameters.WorkArea.Height)
            {
                Height = settings.WindowHeight;
            }

            // If a setting is already maximized
            if(settings.WindowMaximized)
            {
                // Maximizing waits until Loaded, after the bounds above are set, so those bounds
                // stay as the size the window restores to.
                Loaded += (o, e) => WindowState = System.Windows.WindowState.Maximized;
            }
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~MainWindow()
        {
            // End Task
            ControllerThread.Controller.FinishAll();
        }

        #region event Handler
        /// <summary>
        /// End process
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Setting Save
            var settings = Properties.Settings.Default;
            // The maximized flag is read before the state is reset; after that reset, Left, Top,
            // Width and Height give the normal bounds instead of the maximized ones.
            settings.WindowMaximized = (WindowState == System.Windows.WindowState.Maximized);
            WindowState = System.Windows.WindowState.Normal;
            settings.WindowLeft = Left;
            settings.WindowTop = Top;
            settings.WindowWidth = Width;
            settings.WindowHeight = Height;
            settings.Save();
            Application.Current.Shutdown();
        }
        #endregion

        private void WindowIcon_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Show the system menu at the top-left corner inside the window border
            var posX = this.BorderThickness.Left;
            var posY = this.BorderThickness.Top;

            // ShowSystemMenu takes screen coordinates, so the point just inside the border is
            // converted from window coordinates first.
            var cordT = this.PointToScreen(new System.Windows.Point(posX, posY));
            SystemCommands.ShowSystemMenu(this, cordT);
        }
    }
}
