/*
 * One row of the simple monitor, tracking a single printer picked by its index in the controller's
 * ID list. The constructor subscribes to that printer's updater, so changes to its SimpleStatus or
 * Connection flag refresh either the nickname, state color and text, or the connection background,
 * and it runs both refreshes once itself. Font size and state-text visibility are copied from the
 * monitor once and not refreshed afterwards.
 */
using DralaRia.Models.Information;
using System.Windows.Media;

namespace DralaRia.ViewModels
{
	internal class VmPrinterSimpleStatus : ViewModelBase
	{
		private int m_number;
		private string m_id;
		private string m_nickname;
		private SolidColorBrush m_color;
		private string m_status;
		private SolidColorBrush m_connectColor;



		public VmPrinterSimpleStatus(int number)
        {
			this.m_id = string.Empty;
			this.m_nickname = string.Empty;
			this.m_color = new SolidColorBrush();
			this.m_status = string.Empty;
			this.m_connectColor = Brushes.White;

			m_number = number;
			// number must be a valid index into IDList, and the ID must have entries in Updater
			// and Printers, or the later lookups fail.
			m_id = ControllerInfo.Controller.IDList[m_number];

			// The listener is added to CompositeDisposable so it is released with this view model.
			CompositeDisposable.Add(
				new Livet.EventListeners.PropertyChangedEventListener(ControllerInfo.Controller.Updater[this.ID])
				{
					{() => ControllerInfo.Controller.Updater[this.ID].SimpleStatus, (sender, e) => UpdateStatus()},
					{() => ControllerInfo.Controller.Updater[this.ID].Connection, (sender, e) => Connection()}
				}
				);

			FontSize = VmSimpleMonitor.VMSimpleMonitor.FontSize;
			EnableStateCharacterDisplay = VmSimpleMonitor.VMSimpleMonitor.EnableStateCharacterDisplay;
			UpdateStatus();
			Connection();
		}


		private void UpdateStatus()
		{
			// Clears the change flag before reading the printer, marking this update as consumed.
			ControllerInfo.Controller.Updater[this.ID].SimpleStatus = false;

			Nickname = ControllerInfo.Controller.Printers[this.ID].Nickname;
			// Both lookups throw if the current state ID is missing from the monitor's tables.
			Color = VmSimpleMonitor.VMSimpleMonitor.OpratingID2OpratingColor[ControllerInfo.Controller.Printers[this.ID].PickupNowState()];
			Status = VmSimpleMonitor.VMSimpleMonitor.OpratingID2OpratingString[ControllerInfo.Controller.Printers[this.ID].PickupNowState()];
		}
		private void Connection()
		{
			if (ControllerInfo.Controller.Updater[this.ID].Connection)
			{
				ConnectColor = Brushes.White;
			}
			else
			{
				// With gray-out off, a disconnected row keeps its previous background instead of
				// being reset.
				if (VmSimpleMonitor.VMSimpleMonitor.GrayOutEnable)
				{
					ConnectColor = Brushes.Gray;
				}
			}
		}



		public string ID
		{
			get { return m_id; }
		}

		public string Nickname
		{
			get { return m_nickname; }
			set
			{
				if (m_nickname == value)
					return;

				m_nickname = value;
				RaisePropertyChanged(() => Nickname);
			}
		}

		public SolidColorBrush Color
		{
			get { return m_color; }
			set
			{
				// Brushes compare by reference, so a new brush of the same color still notifies.
				if (m_color == value)
					return;

				m_color = value;
				RaisePropertyChanged(() => Color);
			}
		}

		public string Status
		{
			get { return m_status; }
			set { 
				if (m_status == value)
					return;

				m_status = value;
				RaisePropertyChanged(() => Status);
			}
		}

		public SolidColorBrush ConnectColor
		{
			get { return m_connectColor; }
			set
			{
				if (m_connectColor == value)
					return;

				m_connectColor = value;
				RaisePropertyChanged(() => ConnectColor);
			}
		}

		public double FontSize { get; private set; }

		public bool EnableStateCharacterDisplay { get; private set; }

        public bool DisableStateCharacterDisplay
        {
			get { return !EnableStateCharacterDisplay; }
        }
    }
}
