/*
 * Code-behind for a printer registration window that binds to one shared view model. The
 * constructor makes the active window its owner, then initializes and binds that model. Loading
 * hooks the printer list, which blocks Up and Down keys while a new printer is being entered.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DralaRia.Views
{
	public partial class PrinterRegistration
	{
		private static DralaRia.Views.Converters.BooleanToTextColorConverter booleanTextColorConverter = new DralaRia.Views.Converters.BooleanToTextColorConverter();

		public PrinterRegistration()
		{
			InitializeComponent();

			var ownerActiveWindow =
				Application.Current.Windows.OfType<Window>().SingleOrDefault(x => x.IsActive);
			// If no window is active, Owner stays unset.
			if (ownerActiveWindow != null)
				Owner = ownerActiveWindow;

			ViewModels.VmPrinterRegistration.VMPrinterRegistration.Initialize();

			DataContext = ViewModels.VmPrinterRegistration.VMPrinterRegistration;
		}

		void Window_Loaded(object sender, System.Windows.RoutedEventArgs e)
		{
			PrinterListView.DataContext = ViewModels.VmPrinterRegistration.VMPrinterRegistration.PrinterList;
			PrinterListView.PreviewKeyDown += PrinterListView_OnKeyDown;
			ViewModels.VmPrinterRegistration.VMPrinterRegistration.ShowGuide();
		}

		protected void PrinterListView_OnKeyDown(object sender, KeyEventArgs e)
		{
			if (ViewModels.VmPrinterRegistration.VMPrinterRegistration.IsNewPrinter)
			{
				// Marking these keys handled during the preview phase keeps the list from moving
				// its selection.
				if (e.Key == Key.Up || e.Key == Key.Down)
					e.Handled = true;
			}
		}
	}
}
