/*
 * A window for choosing devices, bound to the shared selection view model; its list view is bound
 * to that model's list once the window is loaded.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DralaRia.ViewModels;

namespace DralaRia.Views
{
    /// <summary>
    /// SelectPrinterList.xaml の相互作用ロジック
    /// </summary>
    public partial class SelectPrinterList : Window
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SelectPrinterList()
        {
            InitializeComponent();
            // The window is owned by whichever window is active when it is created, if any;
            // SingleOrDefault throws if more than one window reports itself active.
            Window fWindow = System.Windows.Application.Current.Windows.OfType<Window>().SingleOrDefault(x => x.IsActive);
            if (fWindow != null)
            {
                Owner = fWindow;
            }
            DataContext = VmSelectPrinterList.VMSelectPrinterList;
        }

        /// <summary>
        /// ロードしたら、機器一覧のリストに表示するデータを設定する。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            SelectPrinterListView.DataContext = VmSelectPrinterList.VMSelectPrinterList.SelectPrinterList;
        }
    }
}
