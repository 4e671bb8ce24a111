/*
 * Shows one device tile in the status list and opens that device's detail window when the tile is
 * clicked. The tile knows its device only by its position in the shared monitor's ID list. The
 * shared per-device entry records whether a detail window is open, so repeated clicks do not open
 * another.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DralaRia.ViewModels;

namespace DralaRia.Views
{
    /// <summary>
    /// 機器状態一覧ウィンドウの1機器ステータスを表示するためのユーザコントロール
    /// </summary>
    public partial class PrinterSimpleStatus
    {
        VmPrinterSimpleStatus ViewModel = null;

        /// <summary>
        /// 機器のIDリストの何番目かを表す。
        /// </summary>
        private int m_number;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="number">IDリストの何番目か</param>
        public PrinterSimpleStatus(int number)
        {
            InitializeComponent();

            m_number = number;

            ViewModel = new VmPrinterSimpleStatus(number);
            this.DataContext = ViewModel;
        }

        /// <summary>
        /// ロードしたら、マウスイベントのハンドラを登録する。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            
            PrinterGrid.MouseLeftButtonDown += StatusMouseDown;
        }

        /// <summary>
        /// 機器状態の簡易表示をクリックしたときの処理を行う。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void StatusMouseDown(object sender, MouseButtonEventArgs e)
        {
            PrinterDetailStatus fWindow;
            // A window opens only while IsDisplayDetailStatus is false; the flag is set before the
            // window is created, so later clicks skip this block.
            if (!VmSimpleMonitor.VMSimpleMonitor.PrinterSimpleMonitor[VmSimpleMonitor.VMSimpleMonitor.IDList[m_number]].IsDisplayDetailStatus)
            {
                VmSimpleMonitor.VMSimpleMonitor.PrinterSimpleMonitor[VmSimpleMonitor.VMSimpleMonitor.IDList[m_number]].IsDisplayDetailStatus = true;
                fWindow = new PrinterDetailStatus(VmSimpleMonitor.VMSimpleMonitor.IDList[m_number]);
                // The window is stored on the device entry so it can be reached from there, and
                // Owner keeps it above the window hosting this tile.
                VmSimpleMonitor.VMSimpleMonitor.PrinterSimpleMonitor[VmSimpleMonitor.VMSimpleMonitor.IDList[m_number]].DetailStatusDisplay = fWindow;
                fWindow.Owner = Window.GetWindow(this);
                fWindow.Show();
            }
        }
        
    }
}
