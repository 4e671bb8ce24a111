/*
 * Shared list of found printers for a selection dialog. On OK the first selected entry's Port is
 * passed to the printer registration view model and that entry is deselected. Each entry notifies
 * bindings only when a property value actually changes.
 */
using System.Collections.ObjectModel;


namespace DralaRia.ViewModels
{
	internal class VmSelectPrinterList : ViewModelBase
	{
		private static VmSelectPrinterList m_vmSelectPrinterList = new VmSelectPrinterList();

        public static VmSelectPrinterList VMSelectPrinterList
        {
            get { return m_vmSelectPrinterList; }
        }


        private ObservableCollection<VmSelectPrinter> m_selectPrinterList = new ObservableCollection<VmSelectPrinter>();


        public VmSelectPrinterList()
        {

        }


        /// <summary>
        /// Stops at the first selected entry, so with several selected only the earliest in list
        /// order is used; with none selected, nothing is passed before base OK runs.
        /// </summary>
        protected override void OK()
        {
            foreach (VmSelectPrinter vmSelectPrinter in SelectPrinterList)
            {
                if (vmSelectPrinter.IsSelected)
                {
                    // Because the list lives on the shared instance, deselecting here leaves no
                    // stale selection the next time it is shown.
                    vmSelectPrinter.IsSelected = false;

					VmPrinterRegistration.VMPrinterRegistration.SetIPAddress(vmSelectPrinter.Port);
					break;
                }
            }

            base.OK();
        }


        public ObservableCollection<VmSelectPrinter> SelectPrinterList
        {
            get { return m_selectPrinterList; }
        }



		public class VmSelectPrinter : ViewModelBase
		{
			private bool m_bSelect;
			private bool m_bEnable;

			private string m_model = string.Empty;
			private string m_port = string.Empty;
			private string m_domainName = string.Empty;


			/// <summary>
			/// Values go through the setters, so an empty argument keeps the field's empty default
			/// and raises no notification.
			/// </summary>
			public VmSelectPrinter(string domain_name, string model, string port)
			{
				this.DomainName = domain_name;
				this.Model = model;
				this.Port = port;
			}


			public string DomainName
			{
				get { return m_domainName; }
				set
				{
					if (m_domainName == value)
						return;

					m_domainName = value;
					RaisePropertyChanged(() => DomainName);
				}
			}

			public string Model
			{
				get { return m_model; }
				set
				{
					if (m_model == value)
						return;

					m_model = value;
					RaisePropertyChanged(() => Model);
				}
			}

			public string Port
			{
				get { return m_port; }
				set
				{
					if (m_port == value)
						return;

					m_port = value;
					RaisePropertyChanged(() => Port);
				}
			}

			public bool IsSelected
			{
				get { return m_bSelect; }
				set
				{
					if (m_bSelect == value)
						return;

					m_bSelect = value;
					RaisePropertyChanged(() => IsSelected);
				}
			}

			public bool IsEnable
			{
				get { return m_bEnable; }
				set
				{
					if (m_bEnable == value)
						return;

					m_bEnable = value;
					RaisePropertyChanged(() => IsEnable);
				}
			}
		}


    }
}
