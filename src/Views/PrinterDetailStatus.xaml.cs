using System;
using System.Windows;
using DralaRia.ViewModels;

namespace DralaRia.Views
{
    /// <summary>
    /// One printer's detail window, opened from its tile.
    /// </summary>
    public partial class PrinterDetailStatus : Window
    {
        private readonly string m_id;

        private readonly VmPrinterDetailStatus m_viewModel;

        public PrinterDetailStatus(string id)
        {
            InitializeComponent();

            m_id = id;
            m_viewModel = new VmPrinterDetailStatus(id);
            DataContext = m_viewModel;
            // InkInfo is a field, which a binding cannot read.
            InkList.ItemsSource = m_viewModel.InkInfo;
            // The view model builds a new InkInfo when the printer first reports its model; its
            // notification comes on the polling thread.
            m_viewModel.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(m_viewModel.InkInfo))
                    Dispatcher.BeginInvoke(new Action(() => InkList.ItemsSource = m_viewModel.InkInfo));
            };
        }

        /// <summary>
        /// Lets the tile open the window again, and stops the view model listening to the printer.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            if (VmSimpleMonitor.VMSimpleMonitor.PrinterSimpleMonitor.TryGetValue(m_id, out var monitor))
            {
                monitor.IsDisplayDetailStatus = false;
            }
            m_viewModel.Dispose();
        }
    }
}
