/*
 * Lays out one tile per visible device in a grid of PrinterColumnNum star-width columns. The grid
 * is drawn when the control loads and rebuilt from scratch whenever the shared monitor view model
 * raises Redraw.
 */
using System.Windows;
using System.Windows.Controls;
using DralaRia.ViewModels;

namespace DralaRia.Views
{
    /// <summary>
    /// 機器状態一覧ウィンドウを表すユーザコントロール
    /// </summary>
    public partial class SimpleMonitor 
    {
        public SimpleMonitor()
        {
            InitializeComponent();
            // The handler is attached before DataContext is assigned below, so that assignment
            // raises DataContextChanged and hooks Redraw.
            DataContextChanged += (o, e) =>
            {
                var vm = DataContext as VmSimpleMonitor;
                if (vm != null)
                {
                    vm.Redraw += (sender, arg) =>
                    {
                        RedrawPrinterList();
                    };
                }
            };

            DataContext = VmSimpleMonitor.VMSimpleMonitor;
        }

        /// <summary>
        /// ロードしたら、機器一覧の表示を行う。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            DrawPrinterList();
        }

        /// <summary>
        /// 現在のモニタリング状態を反映して、機器一覧の表示を行う。
        /// </summary>
        private void DrawPrinterList()
        {
            int fSize = VmSimpleMonitor.VMSimpleMonitor.IDList.Count;
            int fCount = 0;

            for (int i = 0; i < VmSimpleMonitor.VMSimpleMonitor.PrinterColumnNum; i++)
            {
                PrinterListGrid.ColumnDefinitions.Add(new ColumnDefinition{ Width = new GridLength(1, GridUnitType.Star) });
            }
            // The grid gets size / columns + 1 Auto rows. For example, 5 devices in 2 columns give
            // 3 rows, and 4 devices also give 3, with the last one empty.
            for (int i = 0; i <= fSize / VmSimpleMonitor.VMSimpleMonitor.PrinterColumnNum; i++)
            {
                PrinterListGrid.RowDefinitions.Add(new RowDefinition{ Height = new GridLength(1, GridUnitType.Auto) });
            }

            for (int i = 0; i < fSize; i++)
            {
                // Hidden devices are skipped, but fCount advances only for placed tiles, so
                // visible tiles pack without gaps; the fourth placed tile (fCount 3) in 2 columns
                // lands at column 1, row 1.
                if (VmSimpleMonitor.VMSimpleMonitor.PrinterSimpleMonitor[VmSimpleMonitor.VMSimpleMonitor.IDList[i]].IsViewSimpleStatus)
                {
                    var fGrid = new Grid();
                    Grid.SetColumn(fGrid, fCount % VmSimpleMonitor.VMSimpleMonitor.PrinterColumnNum);
                    Grid.SetRow(fGrid, fCount++ / VmSimpleMonitor.VMSimpleMonitor.PrinterColumnNum);
                    // The tile receives i, its index into IDList rather than its grid slot, so it
                    // finds its own device.
                    var fMiniStatus = new PrinterSimpleStatus(i);
                    fGrid.Children.Add(fMiniStatus);
                    PrinterListGrid.Children.Add(fGrid);
                }
            }
        }

        /// <summary>
        /// 現在のモニタリング状態を反映して、機器一覧の表示を行う。
        /// </summary>
        private void RedrawPrinterList()
        {
            // DrawPrinterList only appends, so definitions and tiles are cleared first; otherwise
            // they would pile up on every redraw.
            PrinterListGrid.ColumnDefinitions.Clear();
            PrinterListGrid.RowDefinitions.Clear();
            PrinterListGrid.Children.Clear();
            DrawPrinterList();
        }


    }
}
