/*
 * Tracks registered printers and turns flags set on each PrinterInfo into change notifications for
 * views. ControllerInfo keeps two dictionaries keyed by the same id, one of PrinterInfo and one of
 * PrinterUpdate. It adds and removes entries in both under the lock of m_printers and passes each
 * change on to the base ControllerThread. Each RunLoop pass reads and resets every printer's
 * DeviceIDAnalysisDone and ConnectionFailed flags and sets the matching PrinterUpdate properties.
 * The nested RegistPrinter runs one device ID lookup at a time with a polled timeout and maps the
 * outcome to a status code.
 */
using Livet;
using Livet.Messaging;
using Livet.EventListeners;
using Livet.Messaging.Windows;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Threading;
using System.Windows;
using System.Windows.Controls;
using DralaRia.Models.Thread;

namespace DralaRia.Models.Information
{
    public class ControllerInfo : ControllerThread
    {
        public class RegistPrinter : NotificationObject
        {
            /// <summary>
            /// Remaining wait in milliseconds for ConnectRegstration; it drops by 10 per poll and
            /// is put back to 10000 both on timeout and on completion.
            /// </summary>
            private int registPrinter_timeout = 10000;

            private PrinterInfo m_printer;
            public PrinterInfo Printer
            {
                get { return m_printer; }
                set
                {
                    if (m_printer == value)
                        return;
                    m_printer = value;
                }
            }


            public RegistPrinter()
            {
            }

            private Task<bool> UpdateDeviceIDTask()
            {
                return m_printer.UpdateDeviceID();
            }

            /// <summary>
            /// プリンター登録用メソッド
            /// </summary>
            /// <param name="nickname"></param>
            /// <param name="ipAddress"></param>
            /// <returns></returns>
            ///<remarks>
            /// 0：OK
            /// -1：デバイスIDの取得が実行中
            /// -2：タイムアウト
            /// -3：SNMP通信が完了していない
            /// -4：デバイスIDの解析が完了していない
            ///</remarks>
            /// 
            public async Task<int> ConnectRegstration(string nickname, string ipAddress)
            {
                // Printer is used here without a null check, so it has to be assigned first, as
                // PrinterRegistration does; nickname and address are stored even when the call
                // then returns -1.
                m_printer.Nickname = nickname;
                m_printer.IPAddress = ipAddress;

                // A lookup starts only if none has run yet or the last one has finished; one still
                // running is left alone and -1 is returned.
                if ((m_printer.m_resultUpdateDeviceID == null) ||
                    (m_printer.m_resultUpdateDeviceID.IsCompleted == true))
                    m_printer.m_resultUpdateDeviceID = Task.Run(UpdateDeviceIDTask);
                else
                    return -1;

                // Polling instead of awaiting the task lets the method give up: from 10000 the
                // counter passes below zero after 1001 steps of 10, about ten seconds. On -2 the
                // lookup keeps running, so a call made before it ends gets -1.
                while (!m_printer.m_resultUpdateDeviceID.IsCompleted)
                {
                    if (registPrinter_timeout < 0)
                    {
                        registPrinter_timeout = 10000;
                        return -2;
                    }
                    // With ConfigureAwait(false) the rest of this method may continue on a thread
                    // pool thread rather than the caller's context.
                    await Task.Delay(10).ConfigureAwait(false);
                    registPrinter_timeout -= 10;
                }
                registPrinter_timeout = 10000;

                // The task's bool result is not read; success is judged by the two flags on the
                // printer, with -3 checked before -4.
                if (m_printer.SNMPCommunicateDone != true)
                    return -3;

                if (m_printer.DeviceIDAnalysisDone != true)
                    return -4;

                return 0;
            }
        }

        public class PrinterUpdate : NotificationObject
        {
            private bool m_simpleStatus = true;
            public bool SimpleStatus
            {
                get { return m_simpleStatus; }
                set
                {
                    if (m_simpleStatus == value)
                        return;
                    m_simpleStatus = value;
                    // Only a change to true raises PropertyChanged; false is stored silently, so a
                    // later true after a false notifies again.
                    if (m_simpleStatus != false)
                        RaisePropertyChanged(() => SimpleStatus);
                }
            }

            private bool m_detailStatus = true;
            public bool DetailStatus
            {
                get { return m_detailStatus; }
                set
                {
                    if (m_detailStatus == value)
                        return;
                    m_detailStatus = value;
                    // Same rule as SimpleStatus: only a change to true notifies.
                    if (m_detailStatus != false)
                        RaisePropertyChanged(() => DetailStatus);
                }
            }

            private bool m_connection;
            public bool Connection
            {
                get { return m_connection; }
                set
                {
                    if (m_connection == value)
                        return;
                    m_connection = value;
                    // Unlike the two status flags, Connection notifies on every change in either
                    // direction.
                    RaisePropertyChanged(() => Connection);
                }
            }
        }

        /// <summary>
        /// Set by each constructor call, so Controller returns the most recently created instance.
        /// </summary>
        private static ControllerInfo m_controller;
        private RegistPrinter m_registPrinter = new RegistPrinter();
        /// <summary>
        /// Keys must match m_printers, since RunLoop indexes this dictionary with keys taken from
        /// m_printers.
        /// </summary>
        private Dictionary<string, PrinterUpdate> m_updater = new Dictionary<string, PrinterUpdate>();
        private Dictionary<string, PrinterInfo> m_printers;
        public Dictionary<string, PrinterInfo> Printers { get { return m_printers; } }


        public enum ViewType
        {
            VIEWTYPE_SIMPLEMONITOR,
        }



        public ControllerInfo()
        {
            m_controller = this;
            m_printers = new Dictionary<string, PrinterInfo>();
        }

        ~ControllerInfo()
        {
        }


        public bool AddPrinter(string id, PrinterInfo printer)
        {
            // RunLoop reads both dictionaries on the loop thread, so they change only under the
            // lock of m_printers.
            lock (m_printers)
            {
                // A duplicate id returns false and leaves both dictionaries and the base
                // untouched.
                if (m_printers.ContainsKey(id))
                    return false;
                m_printers.Add(id, printer);
                m_updater.Add(id, new PrinterUpdate());
                return base.AddPrinter(id, printer);
            }
        }

        public override bool RemovePrinter(string id)
        {
            lock (m_printers)
            {
                if (!m_printers.ContainsKey(id))
                    return false;
                m_printers.Remove(id);
                m_updater.Remove(id);
                return base.RemovePrinter(id);
            }
        }

        public void PrinterRegistration(PrinterInfo printer)
        {
            // Only stores the printer for a later ConnectRegstration; no lookup starts here.
            RegistrationPrinter.Printer = printer;
        }

        public static ControllerInfo Controller { get { return m_controller; } }
        public RegistPrinter RegistrationPrinter { get { return m_registPrinter; } }
        public Dictionary<string, PrinterUpdate> Updater { get { return m_updater; } }

        protected override bool RunLoop()
        {
            lock (m_printers)
            {
                // Each flag is reset once read, so a completed analysis or a failure is reported
                // on one pass only. A completed analysis sets all three properties to true,
                // marking the printer connected and asking views to redraw.
                foreach (var item in m_printers)
                {
                    if (item.Value.DeviceIDAnalysisDone == true)
                    {
                        item.Value.DeviceIDAnalysisDone = false;
                        m_updater[item.Key].SimpleStatus = true;
                        m_updater[item.Key].DetailStatus = true;
                        m_updater[item.Key].Connection = true;
                    }

                    if (item.Value.ConnectionFailed == true)
                    {
                        item.Value.ConnectionFailed = false;
                        m_updater[item.Key].Connection = false;
                    }
                }
            }

            // The base loop runs after the lock is released.
            return base.RunLoop();
        }


        private ViewType m_viewType;
        public ViewType CurrentViweType
        {
            get
            {
                return m_viewType;
            }
            set
            {
                if (m_viewType == value)
                    return;
                this.m_viewType = value;
                RaisePropertyChanged(() => CurrentViweType);
            }
        }
        /// <summary>
        /// Always reads false; assigning true only raises PropertyChanged, so it serves as a redraw
        /// signal with no stored state.
        /// </summary>
        public bool SimpleMonitorRedraw
        {
            get
            {
                return false;
            }
            set
            {
                if (value == true)
                    RaisePropertyChanged(() => SimpleMonitorRedraw);

            }
        }
    }

}
