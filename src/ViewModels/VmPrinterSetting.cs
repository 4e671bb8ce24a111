/*
 * Holds the printer-settings dialog state as one shared instance. Initialize copies the monitor's
 * current settings and the controller's connection interval into list indices and flags, the
 * dialog edits those, and Update writes them back; both the Apply command and OK run Update.
 * Several two-way choices are stored as 0/1 indices, where 0 means enabled. The interval and the
 * font size are mapped between real values and indices by matching switches in both directions.
 * Status colors are exchanged only for IDs present in both this table and the monitor's table.
 */
using System.Collections.Generic;
using System.Windows.Media;

namespace DralaRia.ViewModels
{
	internal class VmPrinterSetting : ViewModelBase
	{
		/// <summary>
		/// Shared instance handed out by VMPrinterSetting; the public constructor still allows
		/// separate instances.
		/// </summary>
		private static VmPrinterSetting m_vmPrinterSetting = new VmPrinterSetting();

		public static VmPrinterSetting VMPrinterSetting
		{
			get { return m_vmPrinterSetting; }
		}


		// Define
		private int m_lineNum;
		/// <summary>
		/// Index defaults: 1 selects the 10000 interval, 2 selects font size 20, and 1 on the 0/1
		/// flags means disabled. Initialize overwrites all of them.
		/// </summary>
		private int m_updateFrequency = 1;
		private int m_stateCharacterDisplay;
		private int m_nicknameFontSizeIndex = 2;
		private int m_disconnectGrayOut = 1;

        /// <summary>
        /// Default brush per operating state ID; only IDs also present in the monitor's
        /// OpratingID2OpratingColor ever exchange colors with it. Each entry is its own
        /// ColorSetting object, so one color can be replaced in place.
        /// </summary>
        public Dictionary<string, ColorSetting> StatusColorSetting = new Dictionary<string, ColorSetting>()
		{
			{"SECONDARY_POWER_OFF", new ColorSetting(Brushes.Black)},
			{"EMERGENCY_STOP", new ColorSetting(Brushes.Crimson)},
			{"STOP_BY_ERROR", new ColorSetting(Brushes.Crimson)},
			{"INK_NOT_READY", new ColorSetting(Brushes.Crimson)},
			{"STOP_BY_NO_CARTRIDGE", new ColorSetting(Brushes.Crimson)},
			{"STOP_BY_INK_EMPTY", new ColorSetting(Brushes.Crimson)},
			{"STOP_BY_WARNING", new ColorSetting(Brushes.Crimson)},
			{"CLEANING", new ColorSetting(Brushes.RoyalBlue)},
			{"SLEEPING", new ColorSetting(Brushes.Goldenrod)},
			{"MENU", new ColorSetting(Brushes.RoyalBlue)},
			{"END_OF_MEDIA", new ColorSetting(Brushes.Crimson)},
			{"CANCELING", new ColorSetting(Brushes.Crimson)},
			{"STOP_BY_PRINT_NOT_READY", new ColorSetting(Brushes.ForestGreen)},
			{"STOP_BY_HEAD_HEIGHT", new ColorSetting(Brushes.Crimson)},
			{"PAUSE", new ColorSetting(Brushes.RoyalBlue)},
			{"DRYING", new ColorSetting(Brushes.ForestGreen)},
			{"PRINTING", new ColorSetting(Brushes.ForestGreen)},
			{"CUTTING", new ColorSetting(Brushes.ForestGreen)},
			{"NOT_READY", new ColorSetting(Brushes.Black)},
			{"READY", new ColorSetting(Brushes.Goldenrod)},
			{"HEATER_READY", new ColorSetting(Brushes.Goldenrod)},
			{"NOT_CONNECT", new ColorSetting(Brushes.Black)}
		};




		// Constructor
		public VmPrinterSetting()
		{

		}

		public void Initialize()
		{
			// Stored zero-based: a monitor with 4 columns gives LineNum 3, and Update adds the 1
			// back.
			LineNum = VmSimpleMonitor.VMSimpleMonitor.PrinterColumnNum - 1;

			ushort setval = Models.Thread.ControllerThread.Controller.ConnectionInterval;
			// Any interval other than 5000, 10000 or 15000 falls to index 1, so 7000 shows as
			// 10000 and Update later writes 10000.
			switch (setval)
			{
				case 5000:
					UpdateFrequency = 0;
					break;

				case 10000:
					UpdateFrequency = 1;
					break;

				case 15000:
					UpdateFrequency = 2;
					break;

				default:
					UpdateFrequency = 1;
					break;
			}

			// 0 means enabled and 1 disabled; DisconnectGrayOut below follows the same convention.
			StateCharacterDisplay = VmSimpleMonitor.VMSimpleMonitor.EnableStateCharacterDisplay ? 0 : 1;

			int fontsize = (int)VmSimpleMonitor.VMSimpleMonitor.FontSize;
			// The cast truncates the double size, so 13.5 matches case 13; unmatched sizes fall
			// back to index 2 (size 20).
			switch (fontsize)
			{
				case 10:
					NicknameFontSizeIndex = 0;
					break;
				case 13:
					NicknameFontSizeIndex = 1;
					break;
				case 20:
					NicknameFontSizeIndex = 2;
					break;
				case 40:
					NicknameFontSizeIndex = 3;
					break;

				default:
					NicknameFontSizeIndex = 2;
					break;
			}

			DisconnectGrayOut = VmSimpleMonitor.VMSimpleMonitor.GrayOutEnable ? 0 : 1;

			// Iterates the monitor's IDs and skips those this table lacks.
			foreach (string id in VmSimpleMonitor.VMSimpleMonitor.OpratingID2OpratingColor.Keys)
			{
				if (StatusColorSetting.ContainsKey(id))
				{
					StatusColorSetting[id].Color = VmSimpleMonitor.VMSimpleMonitor.OpratingID2OpratingColor[id];
				}
			}
		}

		/// <summary>
		/// Writes every setting back whether or not it changed, so the connection interval is sent
		/// again on each Apply or OK.
		/// </summary>
		private void Update()
		{
			VmSimpleMonitor.VMSimpleMonitor.PrinterColumnNum = LineNum + 1;

			switch (UpdateFrequency)
			{
				case 0:
					Models.Thread.ControllerThread.Controller.ChangeConnectionInterval(5000);
					break;

				case 1:
					Models.Thread.ControllerThread.Controller.ChangeConnectionInterval(10000);
					break;

				case 2:
					Models.Thread.ControllerThread.Controller.ChangeConnectionInterval(15000);
					break;

				default:
					Models.Thread.ControllerThread.Controller.ChangeConnectionInterval(10000);
					break;
			}
			
			VmSimpleMonitor.VMSimpleMonitor.EnableStateCharacterDisplay = StateCharacterDisplay == 0;

			switch (NicknameFontSizeIndex)
			{
				case 0:
					VmSimpleMonitor.VMSimpleMonitor.FontSize = 10;
					break;
				case 1:
					VmSimpleMonitor.VMSimpleMonitor.FontSize = 13;
					break;
				case 2:
					VmSimpleMonitor.VMSimpleMonitor.FontSize = 20;
					break;
				case 3:
					VmSimpleMonitor.VMSimpleMonitor.FontSize = 40;
					break;

				default:
					VmSimpleMonitor.VMSimpleMonitor.FontSize = 20;
					break;
			}

			VmSimpleMonitor.VMSimpleMonitor.GrayOutEnable = DisconnectGrayOut == 0;

			// Assigns the brush reference itself into the monitor's table; IDs the monitor lacks
			// are not added there.
			foreach (string id in StatusColorSetting.Keys)
			{
				if (VmSimpleMonitor.VMSimpleMonitor.OpratingID2OpratingColor.ContainsKey(id))
				{
					VmSimpleMonitor.VMSimpleMonitor.OpratingID2OpratingColor[id] = StatusColorSetting[id].Color;
				}
			}
		}


        public int LineNum
        {
            get { return this.m_lineNum; }
            set { this.m_lineNum = value; }
        }

        public int UpdateFrequency
        {
			get { return this.m_updateFrequency; }
			set { this.m_updateFrequency = value; }
        }

		public int StateCharacterDisplay
		{
			get { return this.m_stateCharacterDisplay; }
			// Only this setter notifies, and it announces DisableResizeFontSize, which is derived
			// from this value.
			set
			{
				this.m_stateCharacterDisplay = value;
				RaisePropertyChanged(() => DisableResizeFontSize);
			}
		}

		public int NicknameFontSizeIndex
		{
			get { return this.m_nicknameFontSizeIndex; }
			set { this.m_nicknameFontSizeIndex = value; }
		}

		/// <summary>
		/// True when state characters are shown (index 0).
		/// </summary>
		public bool DisableResizeFontSize
		{
			get { return StateCharacterDisplay == 0; }
		}

		public int DisconnectGrayOut
		{
			get { return this.m_disconnectGrayOut; }
			set { this.m_disconnectGrayOut = value; }
		}

		public Dictionary<string, string> OpratingID2OpratingString
		{
			get { return VmSimpleMonitor.VMSimpleMonitor.OpratingID2OpratingString; }
		}

		/// <summary>
		/// Settings are written back before the base OK handling runs.
		/// </summary>
		protected override void OK()
		{
			Update();

			base.OK();
		}

		public class ColorSetting : ViewModelBase
		{
			public ColorSetting(SolidColorBrush color)
			{
				this.Color = color;
			}
				
			public SolidColorBrush Color { get; set; }
		}


		Livet.Commands.ViewModelCommand m_applyCommand;
		public Livet.Commands.ViewModelCommand ApplyCommand
		{
			get
			{
				// The command is created on first access and reused afterwards.
				if (m_applyCommand == null)
					m_applyCommand = new Livet.Commands.ViewModelCommand(PushApplyButton);
				return m_applyCommand;
			}
		}
		void PushApplyButton()
		{
			Update();
		}
	}
}
