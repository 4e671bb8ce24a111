/*
 * View model for one printer's detail-status window, keyed by the printer ID given to the
 * constructor. The constructor sets placeholder values, subscribes to that printer's DetailStatus
 * flag on the updater, and copies the printer's identity fields and ink slots from the controller.
 * It then calls UpdateStatus. UpdateStatus runs again whenever DetailStatus changes and refreshes
 * the update time, the status text and icon, and each slot's remaining ink. VmInkInformation holds
 * one slot's colour brush, its remaining-ink percentage and its error flag.
 */
using System;
using Livet;
using Livet.Commands;
using Livet.EventListeners;
using Livet.Messaging;
using DralaRia.Models.Information;
using System.Collections.Generic;
using System.Windows.Media;

namespace DralaRia.ViewModels
{
    class VmPrinterDetailStatus : ViewModelBase
    {
        #region フィールド

        /// <summary>
        /// プリンタID
        /// </summary>
        private string m_id;

        /// <summary>
        /// プリンタ名
        /// </summary>
        private string m_nickname;

        /// <summary>
        /// 機種名
        /// </summary>
        private string m_printerType;

        /// <summary>
        /// 機種画像
        /// </summary>
        private string m_mdlImage;

        /// <summary>
        /// インク名
        /// </summary>
        private string m_inkType;

        /// <summary>
        /// IPアドレス
        /// </summary>
        private string m_ipAddress;

        /// <summary>
        /// 機器のバージョン
        /// </summary>
        private string m_firmVersion;

        /// <summary>
        /// シリアルナンバー
        /// </summary>
        private string m_serialNumber;

        /// <summary>
        /// 情報更新時間
        /// </summary>
        private string m_updateTime;

        /// <summary>
        /// ステータス
        /// </summary>
        private string m_status;

        /// <summary>
        /// ステータス画像
        /// </summary>
        private string m_statusImage;

        /// <summary>
        /// インクスロットの数
        /// </summary>
        public int SlotNum = 0;

        /// <summary>
        /// インク情報
        /// </summary>
        public List<VmInkInformation> InkInfo;

        #endregion

        #region プロパティ

        /// <summary>
        /// Every lookup here and in UpdateStatus uses ID as the key into the controller's Printers
        /// and Updater collections.
        /// </summary>
        public VmPrinterDetailStatus(string id)
        {
            m_id = string.Empty;
            m_nickname = string.Empty;
            m_printerType = string.Empty;
            // Placeholder images stay in place until a model name is known.
            m_mdlImage = "./images/PrinterPreview/NoImage.png";
            m_inkType = string.Empty;
            m_ipAddress = string.Empty;
            m_firmVersion = string.Empty;
            m_serialNumber = string.Empty;
            m_updateTime = string.Empty;
            m_status = string.Empty;
            m_statusImage = "./images/StatusIcon/NotConnect.png";

            // Must be set before the listener and the lookups below, because the ID property reads
            // this field.
            m_id = id;

            // The listener watches only this printer's updater, and UpdateStatus runs on each
            // DetailStatus change notification.
            CompositeDisposable.Add(new PropertyChangedEventListener(
                ControllerInfo.Controller.Updater[ID])
                {
                    { () => ControllerInfo.Controller.Updater[ID].DetailStatus, (sender, e) => UpdateStatus() },
                }
            );

            Nickname = ControllerInfo.Controller.Printers[ID].Nickname;
            PrinterType = ControllerInfo.Controller.Printers[ID].PickupMDL();
            MDLImage = "./images/PrinterPreview/" + VmSimpleMonitor.VMSimpleMonitor.PrinterMDL2ImageSource[ControllerInfo.Controller.Printers[ID].PickupMDL()];
            InkType = ControllerInfo.Controller.Printers[ID].PickupInkType();
            IPAddress = ControllerInfo.Controller.Printers[ID].IPAddress;
            FirmwareVersion = ControllerInfo.Controller.Printers[ID].PickupVER();
            SerialNumber = ControllerInfo.Controller.Printers[ID].PickupSID();
            // Slot count is read here, and again with the model in UpdateStatus. InkInfo gets
            // exactly one entry per slot, and UpdateStatus relies on that to index InkInfo by slot.
            InkInfo = NewInkInfo();
            SlotNum = InkInfo.Count;
            // First full refresh, since the listener reacts only to later changes.
            UpdateStatus();
        }

        /// <summary>
        /// One ink entry per slot the printer reports, coloured by its cartridge.
        /// </summary>
        private List<VmInkInformation> NewInkInfo()
        {
            var inkInfo = new List<VmInkInformation>();
            // A slot count of zero or less leaves the list empty, so UpdateStatus then updates no
            // ink slots.
            int slotNum = ControllerInfo.Controller.Printers[ID].PickupSlotNum();
            for (int slot = 0; slot < slotNum; slot++)
            {
                // Each slot's colour code from the printer model is turned into a brush by
                // VmInkInformation.
                inkInfo.Add(new VmInkInformation(ControllerInfo.Controller.Printers[ID].PickupInkColor(slot)));
            }
            return inkInfo;
        }

        private void UpdateStatus()
        {
            // Identity fields and ink slots are re-read only while the model name is still empty,
            // i.e. the printer had no model yet when this window was created. Once filled, they
            // stay fixed.
            if (PrinterType == string.Empty)
            {
                Nickname = ControllerInfo.Controller.Printers[ID].Nickname;
                PrinterType = ControllerInfo.Controller.Printers[ID].PickupMDL();
                MDLImage = "./images/PrinterPreview/" + VmSimpleMonitor.VMSimpleMonitor.PrinterMDL2ImageSource[ControllerInfo.Controller.Printers[ID].PickupMDL()];
                InkType = ControllerInfo.Controller.Printers[ID].PickupInkType();
                IPAddress = ControllerInfo.Controller.Printers[ID].IPAddress;
                FirmwareVersion = ControllerInfo.Controller.Printers[ID].PickupVER();
                SerialNumber = ControllerInfo.Controller.Printers[ID].PickupSID();
                // The slot count comes with the model, so the ink slots are built again here, in a
                // new list that the view is told to show.
                InkInfo = NewInkInfo();
                SlotNum = InkInfo.Count;
                RaisePropertyChanged(() => InkInfo);
            }
            // Puts the flag back to false after the refresh, so the next time the updater sets it
            // to true the value changes again.
            ControllerInfo.Controller.Updater[ID].DetailStatus = false;
            // Builds text such as the LastUpdate resource, then ":", then the printer's last
            // update time.
            UpdateTime = Properties.Resources.LastUpdate + ":" + ControllerInfo.Controller.Printers[ID].PickupUpdateTime();

            // The printer's current state ID is looked up in the simple monitor's tables to get
            // both the status text and the icon file name.
            Status = VmSimpleMonitor.VMSimpleMonitor.OpratingID2OpratingString[ControllerInfo.Controller.Printers[ID].PickupNowState()];
            StatusImage = "./images/StatusIcon/" + VmSimpleMonitor.VMSimpleMonitor.OpratingID2ImageSource[ControllerInfo.Controller.Printers[ID].PickupNowState()];

            for (int slot = 0; slot < SlotNum; slot++)
            {
                UInt16 InkCapacity = ControllerInfo.Controller.Printers[ID].PickupInkCapacity(slot);
                // A capacity of 0 shows the slot as empty and in error, which also avoids dividing
                // by zero below.
                if (InkCapacity == 0)
                {
                    InkInfo[slot].InkRemain = 0;
                    InkInfo[slot].IsError = true;
                }
                else
                {
                    UInt16 InkRemain = ControllerInfo.Controller.Printers[ID].PickupInkRemain(slot);
                    // The cast to double avoids integer division. For example, remain 150 and
                    // capacity 600 give 150.0 / 600 * 100 = 25.0, where integer math would give 0.
                    // The result can exceed 100 if remain is greater than capacity.
                    InkInfo[slot].InkRemain = (double)InkRemain / InkCapacity * 100;
                    InkInfo[slot].IsError = false;
                }
            }
        }

        public string ID
        {
            get { return m_id; }
        }

        /// <summary>
        /// Like every setter below, it returns early on an equal value, so the view is notified
        /// only when the value actually changes.
        /// </summary>
        public string Nickname
        {
            get { return m_nickname; }
            set
            {
                if (m_nickname == value) { return; }
                m_nickname = value;
                RaisePropertyChanged(() => Nickname);
            }
        }

        public string PrinterType
        {
            get { return m_printerType; }
            set
            {
                if (m_printerType == value) { return; }
                m_printerType = value;
                RaisePropertyChanged(() => PrinterType);
            }
        }

        public string MDLImage
        {
            get { return m_mdlImage; }
            set
            {
                if (m_mdlImage == value) { return; }
                m_mdlImage = value;
                RaisePropertyChanged(() => MDLImage);
            }
        }

        public string InkType
        {
            get { return m_inkType; }
            set
            {
                if (m_inkType == value) { return; }
                m_inkType = value;
                RaisePropertyChanged(() => InkType);
            }
        }

        public string IPAddress
        {
            get { return m_ipAddress; }
            set
            {
                if (m_ipAddress == value) { return; }
                m_ipAddress = value;
                RaisePropertyChanged(() => IPAddress);
            }
        }

        public string FirmwareVersion
        {
            get { return m_firmVersion; }
            set
            {
                if (m_firmVersion == value) { return; }
                m_firmVersion = value;
                RaisePropertyChanged(() => FirmwareVersion);
            }
        }

        public string SerialNumber
        {
            get { return m_serialNumber; }
            set
            {
                if (m_serialNumber == value) { return; }
                m_serialNumber = value;
                RaisePropertyChanged(() => SerialNumber);
            }
        }

        public string UpdateTime
        {
            get { return m_updateTime; }
            set
            {
                if (m_updateTime == value) { return; }
                m_updateTime = value;
                RaisePropertyChanged(() => UpdateTime);
            }
        }

        public string Status
        {
            get { return m_status; }
            set
            {
                if (m_status == value) { return; }
                m_status = value;
                RaisePropertyChanged(() => Status);
            }
        }

        public string StatusImage
        {
            get { return m_statusImage; }
            set
            {
                if (m_statusImage == value) { return; }
                m_statusImage = value;
                RaisePropertyChanged(() => StatusImage);
            }
        }
        #endregion


        /// <summary>
        /// インク情報データクラス
        /// </summary>
        public class VmInkInformation:ViewModelBase
        {
            /// <summary>
            /// Remaining ink as a percentage of capacity, set by UpdateStatus.
            /// </summary>
            private double m_inkRemain;
            /// <summary>
            /// True when the printer reported a capacity of 0 for this slot.
            /// </summary>
            private bool m_bError;
            private string m_inkName = string.Empty;
            private SolidColorBrush m_inkColor = Brushes.White;


            /// <summary>
            /// The brush is chosen once here. InkName and InkColor have no setters, so a slot's
            /// colour never changes after construction.
            /// </summary>
            public VmInkInformation(string inkName)
            {
                m_inkName = inkName;
                m_inkColor = ColorStringToSolidColorBrush(inkName);
            }

            private SolidColorBrush ColorStringToSolidColorBrush(string color)
            {
                // Matches two-letter colour codes exactly and case-sensitively. An unknown code or
                // null falls to default and gives White, the same as "WH".
                switch (color)
                {
                    case "BK":
                        return Brushes.Black;
                    case "CY":
                        return Brushes.Cyan;
                    case "MG":
                        return Brushes.Magenta;
                    case "YE":
                        return Brushes.Yellow;
                    case "LC":
                        return Brushes.LightCyan;
                    case "LM":
                        return Brushes.LightSalmon;
                    case "WH":
                        return Brushes.White;
                    case "LK":
                        return Brushes.Gray;
                    case "OR":
                        return Brushes.Orange;
                    case "GL":
                        return Brushes.DarkGray;
                    case "PR":
                        return Brushes.LightGray;
                    case "RE":
                        return Brushes.Red;
                    default:
                        return Brushes.White;
                }
            }


            public string InkName
            {
                get { return m_inkName; }
            }

            public SolidColorBrush InkColor
            {
                get { return m_inkColor; }
            }

            public double InkRemain
            {
                get { return m_inkRemain; }
                set
                {
                    // The comparison is on exact double equality, so any difference, however
                    // small, raises a change.
                    if (m_inkRemain == value) { return; }
                    m_inkRemain = value;
                    RaisePropertyChanged(() => InkRemain);
                }
            }

            public bool IsError
            {
                get { return m_bError; }
                set
                {
                    // Raises a change only when the error state flips.
                    if (m_bError == value) { return; }
                    m_bError = value;
                    RaisePropertyChanged(() => IsError);
                }
            }
        }

    }
}
