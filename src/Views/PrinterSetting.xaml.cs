using System.Linq;
using System.Windows;
using DralaRia.ViewModels;

namespace DralaRia.Views
{
    /// <summary>
    /// The display settings dialog.
    /// </summary>
    public partial class PrinterSetting : Window
    {
        public PrinterSetting()
        {
            InitializeComponent();

            // With no active window, the dialog stays unowned.
            var ownerActiveWindow =
                Application.Current.Windows.OfType<Window>().SingleOrDefault(x => x.IsActive);
            if (ownerActiveWindow != null)
                Owner = ownerActiveWindow;

            VmPrinterSetting.VMPrinterSetting.Initialize();
            DataContext = VmPrinterSetting.VMPrinterSetting;

            // StatusColorSetting is a field, which a binding cannot read: one row per state,
            // labelled with the state's text.
            ColorList.ItemsSource = VmPrinterSetting.VMPrinterSetting.StatusColorSetting
                .Select(x => new { Label = VmPrinterSetting.VMPrinterSetting.OpratingID2OpratingString[x.Key], Setting = x.Value })
                .ToList();
        }
    }
}
