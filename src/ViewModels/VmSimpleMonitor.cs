/*
 * Holds the status-monitor view state for the printers: one small view model per printer ID, plus
 * lookup tables that turn an operating-status key into a caption, a brush and an image file name,
 * and a printer model into an image file. A static instance is built the first time the type is
 * used, and its constructor subscribes to the controller's SimpleMonitorRedraw change
 * notification. On each notification, Update rebuilds the per-printer dictionary from the
 * controller's ID list and the registered printers' visibility, then runs RedrawCommand, which
 * raises Redraw. Views rebuild when Redraw fires, because the dictionary itself raises no change
 * notifications. The three status tables use the same keys, and the model table maps string.Empty
 * to NoImage.png.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Media;
using Livet.Commands;
using DralaRia.Models.Information;
using DralaRia.Views;
using Livet.EventListeners;
using Livet;

namespace DralaRia.ViewModels
{
    /// <summary>
    /// ViewModel for a simple printer status display.
    /// </summary>
    internal class VmSimpleMonitor : ViewModelBase
    {
        /// <summary>
        /// Event handler redraw
        /// </summary>
        public event EventHandler<EventArgs> Redraw;

        /// <summary>
        /// VMSimpleMonitor
        /// </summary>
        public static VmSimpleMonitor VMSimpleMonitor
        {
            // Returns the instance made by the static field initializer, which runs the
            // constructor once when the type is first used and so subscribes to
            // ControllerInfo.Controller at that point. The constructor is public, so other
            // instances can exist, each with its own dictionary and listener.
            get { return m_vmSimpleMonitor; }
        }

        /// <summary>
        /// Redraw command
        /// </summary>
        public ICommand RedrawCommand { get; private set; }

        /// <summary>
        /// VmSimpleMonitor.Printer simple monitor
        /// </summary>
        private Dictionary<string, VmPrinterSimpleMonitor> m_printerSimpleMonitor
            = new Dictionary<string, VmPrinterSimpleMonitor>();

        /// <summary>
        /// Dictionary of operation status
        /// </summary>
        public Dictionary<string, string> OpratingID2OpratingString
            = new Dictionary<string, string>()
            {
                { "SECONDARY_POWER_OFF",     Properties.Resources.SECONDARY_POWER_OFF },
                { "EMERGENCY_STOP",          Properties.Resources.EMERGENCY_STOP    },
                { "STOP_BY_ERROR",           Properties.Resources.STOP_BY_ERROR     },
                { "INK_NOT_READY",           Properties.Resources.INK_NOT_READY     },
                { "STOP_BY_NO_CARTRIDGE",    Properties.Resources.STOP_BY_NO_CARTRIDGE},
                { "STOP_BY_INK_EMPTY",       Properties.Resources.STOP_BY_INK_EMPTY},
                { "STOP_BY_WARNING",         Properties.Resources.STOP_BY_WARNING   },
                { "CLEANING",                Properties.Resources.CLEANING          },
                { "SLEEPING",                Properties.Resources.SLEEPING          },
                { "MENU",                    Properties.Resources.MENU              },
                { "END_OF_MEDIA",            Properties.Resources.END_OF_MEDIA      },
                { "CANCELING",               Properties.Resources.CANCELING         },
                { "STOP_BY_PRINT_NOT_READY", Properties.Resources.STOP_BY_PRINT_NOT_READY},
                { "STOP_BY_HEAD_HEIGHT",     Properties.Resources.STOP_BY_HEAD_HEIGHT},
                { "PAUSE",                   Properties.Resources.PAUSE             },
                { "DRYING",                  Properties.Resources.DRYING            },
                { "PRINTING",                Properties.Resources.PRINTING          },
                { "CUTTING",                 Properties.Resources.CUTTING           },
                { "NOT_READY",               Properties.Resources.NOT_READY         },
                { "READY",                   Properties.Resources.READY             },
                { "HEATER_READY",            Properties.Resources.HEATER_READY      },
                { "NOT_CONNECT",             Properties.Resources.NOT_CONNECT       }
            };

        /// <summary>
        /// Dictionary of operation status color
        /// </summary>
        public Dictionary<string, SolidColorBrush> OpratingID2OpratingColor
            = new Dictionary<string, SolidColorBrush>()
            {
                { "SECONDARY_POWER_OFF",     Brushes.Black  },
                { "EMERGENCY_STOP",          Brushes.Red    },
                { "STOP_BY_ERROR",           Brushes.Red    },
                { "INK_NOT_READY",           Brushes.Red    },
                { "STOP_BY_NO_CARTRIDGE",    Brushes.Red    },
                { "STOP_BY_INK_EMPTY",       Brushes.Red    },
                { "STOP_BY_WARNING",         Brushes.Red    },
                { "CLEANING",                Brushes.Blue   },
                { "SLEEPING",                Brushes.Yellow },
                { "MENU",                    Brushes.Blue   },
                { "END_OF_MEDIA",            Brushes.Red    },
                { "CANCELING",               Brushes.Red    },
                { "STOP_BY_PRINT_NOT_READY", Brushes.Green  },
                { "STOP_BY_HEAD_HEIGHT",     Brushes.Red    },
                { "PAUSE",                   Brushes.Blue   },
                { "DRYING",                  Brushes.Green  },
                { "PRINTING",                Brushes.Green  },
                { "CUTTING",                 Brushes.Green  },
                { "NOT_READY",               Brushes.Black  },
                { "READY",                   Brushes.Yellow },
                { "HEATER_READY",            Brushes.Yellow },
                { "NOT_CONNECT",             Brushes.Black  }
            };

        /// <summary>
        /// Dictionary of the operational status.
        /// </summary>
        public Dictionary<string, string> OpratingID2ImageSource
            = new Dictionary<string, string>()
            {
                { "SECONDARY_POWER_OFF",     "SecondaryPowerOff.png" },
                { "EMERGENCY_STOP",          "Error.png"             },
                { "STOP_BY_ERROR",           "Error.png"             },
                { "INK_NOT_READY",           "Error.png"             },
                { "STOP_BY_NO_CARTRIDGE",    "Error.png"             },
                { "STOP_BY_INK_EMPTY",       "InkEmpty.png"          },
                { "STOP_BY_WARNING",         "Error.png"             },
                { "CLEANING",                "Cleaning.png"          },
                { "SLEEPING",                "Sleep.png"             },
                { "MENU",                    "Menu.png"              },
                { "END_OF_MEDIA",            "Error.png"             },
                { "CANCELING",               "Cancel.png"            },
                { "STOP_BY_PRINT_NOT_READY", "Preparation.png"       },
                { "STOP_BY_HEAD_HEIGHT",     "Error.png"             },
                { "PAUSE",                   "Pause.png"             },
                { "DRYING",                  "Drying.png"            },
                { "PRINTING",                "Print.png"             },
                { "CUTTING",                 "Cut.png"               },
                { "NOT_READY",               "NotReady.png"          },
                { "READY",                   "Ready.png"             },
                { "HEATER_READY",            "HeaterPrepate.png"     },
                { "NOT_CONNECT",             "NotConnect.png"        }
            };

        /// <summary>
        /// Dictionary of printer model images
        /// </summary>
        public Dictionary<string, string> PrinterMDL2ImageSource
            = new Dictionary<string, string>()
            {
                { "VG-540",     "VG.png" },
                { "VG-640",     "VG.png" },
                { "VG2-540",    "VG2.png" },
                { "VG2-640",    "VG2.png" },
                { "VF2-640",    "VG2.png" },
                { "VG3-640",    "VG2.png" },
                { "VG3-540",    "VG2.png" },
                { "SG-300",     "SG.png" },
                { "SG-540",     "SG.png" },
                { "SG-640",     "SG.png" },
                { "SG2-300",    "SG2.png" },
                { "SG2-540",    "SG2.png" },
                { "SG2-640",    "SG2.png" },
                { "SG3-300",    "SG2.png" },
                { "SG3-540",    "SG2.png" },
                { "SP-300i",    "SPi.png" },
                { "SP-540i",    "SPi.png" },
                { "LEF-12",     "LEF-12.png" },
                { "LEF-12i",    "LEF-12.png" },
                { "LEF-20",     "LEF-20.png" },
                { "LEF-200",    "LEF-200.png" },
                { "LEF-300",    "LEF-300.png" },
                { "LEF2-200",   "LEF2-200.png" },
                { "LEF2-300",   "LEF2-300.png" },
                { "LEJ-640",    "LEJ-640.png" },
                { "LEC-300",    "LEC-300.png" },
                { "LEC-300A",   "LEC-300.png" },
                { "LEC-330",    "LEC-300.png" },
                { "LEC-540",    "LEC-540.png" },
                { "LEC2-300",   "LEC2-300.png" },
                { "LEC2-330",   "LEC2-300.png" },
                { "LEC2-640",   "LEC2-300.png" },
                { "LEC2-300S",  "LEC2-SSeries.png" },
                { "LEC2-330S",  "LEC2-SSeries.png" },
                { "LEC2-640S",  "LEC2-SSeries.png" },
                { "LEC2-330UD", "LEC2-300.png" },
                { "LEC2-640UD", "LEC2-300.png" },
                { string.Empty, "NoImage.png" }
            };

        /// <summary>
        /// VMSimpleMonitor
        /// </summary>
        #region static Private Members

        private static VmSimpleMonitor m_vmSimpleMonitor
            = new VmSimpleMonitor();
        #endregion
        #region interface



        /// <summary>
        /// Constructor
        /// </summary>
        #region constructor

        public VmSimpleMonitor() : base()
        {
            // Redraw command
            RedrawCommand = CreateCommand(
                (v) =>
                {
                    // Notify a request for a redraw
                    if(Redraw != null)
                    {
                        // Handlers run synchronously inside Execute, so by the time Update's
                        // Execute returns, every Redraw subscriber has finished.
                        Redraw(this, EventArgs.Empty);
                    }
                },
                null
            );

            // Listen for changes of the controller to request a redraw.
            this.CompositeDisposable.Add(
                new PropertyChangedEventListener(ControllerInfo.Controller)
                {
                    {
                        () => ControllerInfo.Controller.SimpleMonitorRedraw,
                        (sender, e) =>
                        {
                            // Initialization
                            Update();
                        }
                    }
                }
            );

            // The four display settings below are plain auto-properties that raise no
            // PropertyChanged, so changing them after a view has bound to them does not update
            // that view by itself; only these constructor defaults are set here.
            PrinterColumnNum = 1;
            EnableStateCharacterDisplay = true;
            // FontSize is a double, so 20 here is an amount of device-independent units, the usual
            // WPF measure.
            FontSize = 20;
            GrayOutEnable = false;
        }
        #endregion

        #region public VmSimpleMonitor member
        /// <summary>
        /// Initialization process
        /// </summary>
        public void Initialize()
        {
            // Initialization
            for(int i = 0; i< IDList.Count; i++)
            {
                // Simple monitor
                m_printerSimpleMonitor.Add(IDList[i],
                    new VmPrinterSimpleMonitor());
            }
        }
        /// <summary>
        /// Update process
        /// </summary>
        private void Update()
        {
            // Initialization
            m_printerSimpleMonitor.Clear();

            // The dictionary is cleared just above, so repeated Update calls do not collide with
            // earlier entries. A duplicate ID inside IDList, however, makes Dictionary.Add throw
            // ArgumentException. Each pass creates a new monitor whose IsViewSimpleStatus starts
            // true and then takes the registered printer's IsVisible. Per-printer state such as
            // DetailStatusDisplay and IsDisplayDetailStatus is lost on every rebuild.
            for(int i = 0; i< IDList.Count; i++)
            {
                // Simple monitor
                m_printerSimpleMonitor.Add(IDList[i],
                    new VmPrinterSimpleMonitor());

                // Set whether to display the monitor.
                PrinterSimpleMonitor[IDList[i]].IsViewSimpleStatus
                    = VmPrinterRegistration.VMPrinterRegistration.RegisteredPrinter[IDList[i]].IsVisible;
            }

            // Redraw
            if (RedrawCommand.CanExecute(null))
            {
                // The redraw runs only after the whole dictionary has been rebuilt, so Redraw
                // handlers see the complete new set of printers.
                RedrawCommand.Execute(null);
            }
        }

        /// <summary>
        /// ID リスト
        /// </summary>
        public List<string> IDList
        {
            get
            {
                // Returns the controller's own list and not a copy, so the loops above read its
                // current contents and Count on each pass.
                return ControllerInfo.Controller.IDList;
            }
        }

        #endregion

        #region public Members
        /// <summary>
        /// VmSimpleMonitor.Printer simple monitor
        /// </summary>
        public Dictionary<string, VmPrinterSimpleMonitor> PrinterSimpleMonitor
        {
            // Always the same dictionary instance, refilled in place by Update, so a reference
            // held by a view stays valid but its contents can change under it.
            get{ return m_printerSimpleMonitor; }
        }

        /// <summary>
        /// Number of displayed columns
        /// </summary>
        public int PrinterColumnNum{ get; set; }

        /// <summary>
        /// Whether to display the state text
        /// </summary>
        public bool EnableStateCharacterDisplay{ get; set; }

        /// <summary>
        /// Font Size
        /// </summary>
        public double FontSize{ get; set; }

        /// <summary>
        /// Use gray-out
        /// </summary>
        public bool GrayOutEnable { get; set; }
        #endregion

        /// <summary>
        /// 表示プリンターのシンプルモニタViewModel
        /// </summary>
        public class VmPrinterSimpleMonitor : ViewModel
        {
            /// <summary>
            /// View the simple status
            /// </summary>
            private bool m_bViewSimpleStatus = true;

            /// <summary>
            /// Simple Monitor
            /// </summary>
            public VmPrinterSimpleMonitor() : base()
            {
                // The auto-property already defaults to false; this line only makes the starting
                // value explicit.
                IsDisplayDetailStatus = false;
            }

            /// <summary>
            /// View the simple status
            /// </summary>
            public bool IsViewSimpleStatus
            {
                get { return m_bViewSimpleStatus; }
                set
                {
                    // Returning early on an equal value keeps PropertyChanged from firing when
                    // nothing changed. For example, Update assigning true to a fresh monitor
                    // raises nothing, while assigning false raises one notification.
                    if(m_bViewSimpleStatus == value)
                        return;

                    m_bViewSimpleStatus = value;
                    // The lambda gives the property name to the notification without a string
                    // literal, so renaming the property keeps the notification in step.
                    RaisePropertyChanged(() => IsViewSimpleStatus);
                }
            }

            /// <summary>
            /// Printer's detailed status display
            /// </summary>
            public PrinterDetailStatus DetailStatusDisplay{ get; set; }

            /// <summary>
            /// Detailed display of the state of the printer
            /// </summary>
            public bool IsDisplayDetailStatus{ get; set; }
        }
        #endregion
    }
}
