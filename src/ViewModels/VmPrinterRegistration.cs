/*
 * A single shared view model drives a printer-registration panel. It mirrors the printers held by
 * ControllerInfo.Controller into a keyed dictionary and an observable list, and it lets the user
 * enter an address and connect to read a printer's model, ink, firmware and status. From there the
 * user can add, remove and reorder printers, and commit edits through OK or Apply. mDNS discovery
 * fills a selection list and refreshes the stored addresses and domain names. SelectingPrinter,
 * IsNewPrinter and the NewPrinterItem placeholder are shared state, and a list item's IsSelected
 * setter calls back into ChangeSelectPrinter, which can refuse the selection. Initialize must run
 * before the panel is used, and Connect must succeed before OK or Apply turn on, because any
 * change to Port disables both.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Livet;
using Livet.Commands;
using Livet.EventListeners;
using Livet.Messaging; // Assemblyを参照することで利用可能となるメソッド群

using DralaRia.Models;
using DralaRia.Models.Communicate;
using DralaRia.Models.Information;
using DralaRia.ViewModels;
using DralaRia.Views;

namespace DralaRia.ViewModels
{
    using View = DralaRia.Views;

    /// <summary>
    /// The OK and Close overrides below replace ViewModelBase behaviour, and each calls the base
    /// version only after its own steps succeed.
    /// </summary>
    internal class VmPrinterRegistration : ViewModelBase
    {
        /// <summary>
        /// Created when the type is initialized. List items call back through
        /// VMPrinterRegistration, so they always reach this instance, not any other instance built
        /// with the public constructor.
        /// </summary>
        private static VmPrinterRegistration m_vmPrinterRegistration = new VmPrinterRegistration();
        public static VmPrinterRegistration VMPrinterRegistration
        {
            get { return m_vmPrinterRegistration; }
        }
        public VmPrinterRegistration()
        {
            // Resets the communicate controller's registration target with two empty strings, the
            // same call NewPrinter makes.
            ControllerCommunicate.Controller.PrinterRegistration(string.Empty, string.Empty);
        }

        /// <summary>
        /// Brings the dictionary and list up to date with IDList. It only adds IDs that are missing
        /// and never removes entries. It then either enters new-printer mode (no printers) or
        /// selects the first printer.
        /// </summary>
        public void Initialize()
        {
            // 他のタブでプリンターの追加、削除が行われているので、RegisteredPrinterを初期化
            foreach (string id in ControllerInfo.Controller.IDList)
            {
                // The ContainsKey guard lets Initialize run repeatedly; Dictionary.Add would throw
                // on a key it already holds.
                if (!RegisteredPrinter.ContainsKey(id))
                {
                    // Real printers are built with check true, so their IsCheckEnable is true,
                    // unlike NewPrinterItem.
                    RegisteredPrinter.Add(id, new VmRegisteredPrinter(id, ControllerInfo.Controller.Printers[id].Nickname, ControllerInfo.Controller.Printers[id].PickupMDL(),
                                ControllerInfo.Controller.Printers[id].PickupInkType(), ControllerInfo.Controller.Printers[id].IPAddress, true));
                    PrinterList.Add(RegisteredPrinter[id]);
                }
            }
            
            // プリンターが未登録の場合、選択不可
            if (ControllerInfo.Controller.IDList.Count == 0)
            {
                // With no printers it switches to new-printer mode and returns before IDList[0] is
                // read, which would throw on an empty list.
                NewPrinter();
                IsRemovePrinter = false;
                return;
            }
            // プリンターが一台の場合、削除は選択できない
            else if (ControllerInfo.Controller.IDList.Count == 1)
            {
                // Only the one-printer case clears IsRemovePrinter here; with two or more, the
                // flag keeps whatever value it already had.
                IsRemovePrinter = false;
            }

            // プリンターの新規設定ではない
            IsNewPrinter = false;

            // 登録済みのプリンターの機種とインク種類、登録ポート、監視状態を更新
            foreach (string id in ControllerInfo.Controller.IDList)
            {
                RegisteredPrinter[id].Model = ControllerInfo.Controller.Printers[id].PickupMDL();
                RegisteredPrinter[id].InkType = ControllerInfo.Controller.Printers[id].PickupInkType();
                RegisteredPrinter[id].Port = ControllerInfo.Controller.Printers[id].IPAddress;
                RegisteredPrinter[id].IsVisible = VmSimpleMonitor.VMSimpleMonitor.PrinterSimpleMonitor[id].IsViewSimpleStatus;
                RegisteredPrinter[id].Port = ControllerInfo.Controller.Printers[id].IPAddress;
            }

            // プリンターの追加モードが解除されるので、初めて設定されているプリンターのIDを選択

            // ID名
            ID = ControllerInfo.Controller.IDList[0];
            // プリンターを選択
            Nickname = ControllerInfo.Controller.Printers[ID].Nickname;
            // Setting Nickname, Model and InkType copies IsOKEnable into IsApplyEnable, and
            // setting Port clears both flags. That is why OK and Apply are set explicitly
            // afterwards.
            Model = ControllerInfo.Controller.Printers[ID].PickupMDL();
            InkType = ControllerInfo.Controller.Printers[ID].PickupInkType();
            Port = ControllerInfo.Controller.Printers[ID].IPAddress;
            // 前に選択したプリンターの未選択状態
            if (SelectingPrinter != string.Empty)
            {
                // The old item is cleared before SelectingPrinter changes. Setting IsSelected to
                // false never calls ChangeSelectPrinter, but SelectingPrinter must still be a key
                // of RegisteredPrinter.
                RegisteredPrinter[SelectingPrinter].IsSelected = false;
            }
            IsOKEnable = true;
            // SelectingPrinter is set to ID before the item is marked selected. The IsSelected
            // setter's call to ChangeSelectPrinter then takes its non-empty branch and just
            // reloads the same printer.
            IsApplyEnable = false;
            // 選択したプリンターIDを保持
            SelectingPrinter = ID;

            // プリンター設定リストに選択状態
            RegisteredPrinter[ID].IsSelected = true;
        }

        /// <summary>
        /// Blocks until getmDNSInfo returns, keeps only the records whose enable flag is set, then
        /// reconciles the registered printers with them.
        /// </summary>
        public void SearchPrinter()
        {
            // プリンター検索
            List<mDNS.DNSRecordItemHolder> dmdns = new List<mDNS.DNSRecordItemHolder>();
            mDNS.getmDNSInfo(mDNS.PRINTER_QNAME, ref dmdns, 2000, 2000);
            // Clearing after the query replaces the previous results; ExistMDNSPrinter and
            // AddPrinter's domain-name lookup read this list.
            m_mDNSPrinters.Clear();

            mDNS.RDGmDNSRecord rmdns;
            foreach (mDNS.DNSRecordItemHolder mdns in dmdns)
            {
                rmdns = new mDNS.RDGmDNSRecord(mdns);
                if (rmdns.enable)
                {
                    m_mDNSPrinters.Add(rmdns);
                }
            }

            // 登録済みプリンターのIP アドレス更新
            foreach (string id in ControllerCommunicate.Controller.IDList)
            {
                // First pass: each registered printer takes the IP of the first discovered record
                // with the same domain name. A printer stored as name N at an old IP moves to the
                // IP that N now announces.
                foreach (mDNS.RDGmDNSRecord rdgDNSRecord in m_mDNSPrinters)
                {
                    if (Equals(rdgDNSRecord.domain_name, ControllerCommunicate.Controller.Printers[id].DomainName))
                    {
                        ControllerCommunicate.Controller.Printers[id].IPAddress = rdgDNSRecord.ip_address.ToString();
                        break;
                    }
                }
            }

            // 登録済みプリンターのドメインネーム更新
            foreach (string id in ControllerCommunicate.Controller.IDList)
            {
                // Second pass, run after the IPs are updated: a printer whose IP matches a record
                // takes that record's domain name. A printer with no stored name but an announced
                // IP gains the name.
                foreach (mDNS.RDGmDNSRecord rdgDNSRecord in m_mDNSPrinters)
                {
                    if (Equals(rdgDNSRecord.ip_address.ToString(), ControllerCommunicate.Controller.Printers[id].IPAddress))
                    {
                        ControllerCommunicate.Controller.Printers[id].DomainName = rdgDNSRecord.domain_name;
                        break;
                    }
                }
            }

            // プリンターリスト
            VmSelectPrinterList.VMSelectPrinterList.SelectPrinterList.Clear();
            // Rebuilds the shared selection list from all kept records, passing the domain name,
            // model and IP text.
            foreach (mDNS.RDGmDNSRecord rdgDNSRecord in m_mDNSPrinters)
            {
                VmSelectPrinterList.VMSelectPrinterList.SelectPrinterList.Add(new VmSelectPrinterList.VmSelectPrinter(rdgDNSRecord.domain_name, rdgDNSRecord.mdl, rdgDNSRecord.ip_address.ToString()));
            }
        }
        /// <summary>
        /// Port's setter filters the text and disables OK and Apply; Connect re-enables them only
        /// if the printer answers.
        /// </summary>
        public void SetIPAddress(string ipaddress)
        {
            Port = ipaddress;
            Connect();
        }

#region Properties
        /// <summary>
        /// Holds the same printers in the same order as IDList (the up/down swaps depend on this),
        /// plus NewPrinterItem while a new printer is pending.
        /// </summary>
        public ObservableCollection<VmRegisteredPrinter> PrinterList
        {
            get { return m_printerList; }
        }
        /// <summary>
        /// Keyed by printer ID. NewPrinterItem is never stored here, only in PrinterList.
        /// </summary>
        public Dictionary<string, VmRegisteredPrinter> RegisteredPrinter
        {
            get { return m_registeredPrinter; }
        }
        public string ID
        {
            get { return m_id; }
            set
            {
                // The value is filtered through RemoveFileProhibitedCharacter before the
                // comparison. Unlike the other panel fields, an ID change leaves the OK and Apply
                // flags alone.
                value = CFileStream.RemoveFileProhibitedCharacter(value);
                if (m_id == value) { return; }
                m_id = value;
                RaisePropertyChanged(() => ID);
            }
        }
        public string Nickname
        {
            get { return m_nickname; }
            set
            {
                if (m_nickname == value) { return; }
                m_nickname = value;
                // An edit enables Apply only while OK is enabled, that is after a successful
                // Connect or after a stored printer is selected.
                IsApplyEnable = IsOKEnable;
                RaisePropertyChanged(() => Nickname);
            }
        }
        public string Model
        {
            get { return m_model; }
            set
            {
                if (m_model == value) { return; }
                m_model = value;
                IsApplyEnable = IsOKEnable;
                RaisePropertyChanged(() => Model);
            }
        }
        public string InkType
        {
            get { return m_inkType; }
            set
            {
                if (m_inkType == value) { return; }
                m_inkType = value;
                IsApplyEnable = IsOKEnable;
                RaisePropertyChanged(() => InkType);
            }
        }
        public string Port
        {
            get { return m_port; }
            set
            {
                // The value is filtered through RemoveNotIPAddress before the comparison. Any real
                // change disables both OK and Apply, so a typed address must be confirmed by
                // Connect before it can be committed.
                value = CFileStream.RemoveNotIPAddress(value);
                if (m_port == value) { return; }
                m_port = value;
                IsApplyEnable = false;
                IsOKEnable = false;
                RaisePropertyChanged(() => Port);
            }
        }
        /// <summary>
        /// ConnectModel, FirmVersion, SerialNumber and Status show what the last Connect read. They
        /// are reset to UnConfirmed on selection or in new-printer mode and never change the OK or
        /// Apply flags.
        /// </summary>
        public string ConnectModel
        {
            get { return m_connectModel; }
            set
            {
                if (m_connectModel == value) { return; }
                m_connectModel = value;
                RaisePropertyChanged(() => ConnectModel);
            }
        }
        public string FirmVersion
        {
            get { return m_firmVersion; }
            set
            {
                if (m_firmVersion == value) { return; }
                m_firmVersion = value;
                RaisePropertyChanged(() => FirmVersion);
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
        /// <summary>
        /// True from NewPrinter until AddPrinter succeeds or RemovePrinter cancels the pending
        /// printer.
        /// </summary>
        public bool IsNewPrinter
        {
            get { return m_bNewPrinter; }
            set
            {
                if (m_bNewPrinter == value) { return; }
                m_bNewPrinter = value;
                RaisePropertyChanged(() => IsNewPrinter);
            }
        }
        /// <summary>
        /// Cleared whenever one printer would remain, so RemovePrinter's read of IDList[0] always
        /// finds an entry.
        /// </summary>
        public bool IsRemovePrinter
        {
            get { return m_bRemovePrinter; }
            set
            {
                if (m_bRemovePrinter == value) { return; }
                m_bRemovePrinter = value;
                RaisePropertyChanged(() => IsRemovePrinter);
            }
        }
        public bool IsApplyEnable
        {
            get { return m_bApplyEnable; }
            set 
            {
                if (m_bApplyEnable == value) { return; }
                m_bApplyEnable = value;
                RaisePropertyChanged(() => IsApplyEnable);
            }
        }
        public bool IsOKEnable
        {
            get { return m_bOKEnable; }
            set
            {
                if (m_bOKEnable == value) { return; }
                m_bOKEnable = value;
                RaisePropertyChanged(() => IsOKEnable);
            }
        }
        /// <summary>
        /// Computed on each read from the result of the last SearchPrinter; no change notification
        /// is raised for it.
        /// </summary>
        public bool ExistMDNSPrinter
        {
            get { return (!(m_mDNSPrinters.Count == 0)); }
        }

#endregion

#region 内部
    // プリンター設定パネルのプリンター設定リスト
        public class VmRegisteredPrinter : ViewModelBase
        {
            /// <summary>
            /// check sets IsCheckEnable, which has no setter. In this class it is false only for
            /// NewPrinterItem.
            /// </summary>
            public VmRegisteredPrinter(string id, string nickname, string model, string inkType, string port, bool check)
            {
                ID = id;
                Nickname = nickname;
                Model = model;
                InkType = inkType;
                Port = port;
                m_bCheckEnable = check;
            }
            public string ID
            {
                get { return m_id; }
                set
                {
                    if (m_id == value) { return; }
                    m_id = value;
                    RaisePropertyChanged(() => ID);
                }
            }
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
            public string Model
            {
                get { return m_model; }
                set
                {
                    if (m_model == value) { return; }
                    m_model = value;
                    RaisePropertyChanged(() => Model);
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
            public string Port
            {
                get { return m_port; }
                set
                {
                    if (m_port == value) { return; }
                    m_port = value;
                    RaisePropertyChanged(() => Port);
                }
            }
            /// <summary>
            /// Selecting asks the shared view model's ChangeSelectPrinter first. If it refuses, the
            /// flag stays false and no notification is raised. Deselecting always succeeds, and
            /// while ChangeSelectPrinter runs this item still reads as unselected.
            /// </summary>
            public bool IsSelected
            {
                get { return m_bSelect; }
                set 
                {
                    if (m_bSelect == value) { return; }
                    if (value)
                    {
                        if (!VmPrinterRegistration.VMPrinterRegistration.ChangeSelectPrinter(ID)) { return; } 
                    }
                    m_bSelect = value;
                    RaisePropertyChanged(() => IsSelected);
                }
            }
            public bool IsCheckEnable
            {
                get { return m_bCheckEnable; }
            }
            /// <summary>
            /// A real change also copies the shared view model's IsOKEnable into IsApplyEnable, so
            /// toggling visibility counts as a pending edit.
            /// </summary>
            public bool IsVisible
            {
                get { return m_bVisible; }
                set
                {
                    if (m_bVisible == value) { return; }
                    m_bVisible = value;
                    VmPrinterRegistration.VMPrinterRegistration.IsApplyEnable = VmPrinterRegistration.VMPrinterRegistration.IsOKEnable;
                    RaisePropertyChanged(() => IsVisible);
                }
            }
            private bool m_bSelect = false;
            private string m_id = string.Empty;
            private string m_nickname = string.Empty;
            private string m_model = string.Empty;
            private string m_inkType = string.Empty;
            private string m_port = string.Empty;
            private bool m_bVisible = true;
            /// <summary>
            /// Only the constructor writes this field.
            /// </summary>
            private bool m_bCheckEnable = true;
        }
        
        // プリンター設定パネルのプリンター設定リスト
        private ObservableCollection<VmRegisteredPrinter> m_printerList = new ObservableCollection<VmRegisteredPrinter>(); 

        // プリンター設定を行う前のプリンター設定リスト
        private Dictionary<string, VmRegisteredPrinter> m_registeredPrinter = new Dictionary<string,VmRegisteredPrinter>();

        /// <summary>
        /// Filled by SearchPrinter; AddPrinter reads it to attach a domain name to the address
        /// being added.
        /// </summary>
        private List<mDNS.RDGmDNSRecord> m_mDNSPrinters = new List<mDNS.RDGmDNSRecord>();

        /// <summary>
        /// Each command is created on first access and cached, and wraps one private handler.
        /// </summary>
        public ViewModelCommand NewPrinterCommand
        {
            get
            {
                if (m_newPrinterCommand == null)
                    m_newPrinterCommand = new ViewModelCommand(PushNewPrinterButton);
                return m_newPrinterCommand;
            }
        }
        public ViewModelCommand RemovePrinterCommand
        {
            get
            {
                if (m_removePrinterCommand == null)
                    m_removePrinterCommand = new ViewModelCommand(PushRemovePrinterButton);
                return m_removePrinterCommand;
            }
        }
        public ViewModelCommand ListUpCommand
        {
            get
            {
                if (m_listUpCommand == null)
                    m_listUpCommand = new ViewModelCommand(PrinterListUp);
                return m_listUpCommand;
            }
        }
        public ViewModelCommand ListDownCommand
        {
            get
            {
                if (m_listDownCommand == null)
                    m_listDownCommand = new ViewModelCommand(PrinterListDown);
                return m_listDownCommand;
            }
        }
        public ViewModelCommand ConnectCommand
        {
            get
            {
                if (m_connectCommand == null)
                    m_connectCommand = new ViewModelCommand(PushConnectButton);
                return m_connectCommand;
            }
        }
        /// <summary>
        /// In new-printer mode AddPrinter must succeed first. Any failure code shows its message
        /// (unknown codes show nothing) and returns without base.OK, so the panel stays open with
        /// the entered values.
        /// </summary>
        protected override void OK()
        {
            int result;
            if (IsNewPrinter)
            {
                result = AddPrinter();
                switch(result)
                {
                    case (int)ECommand.SUCCESSFUL:
                        break;
                    case (int)ECommand.BLANK_ID:
                        new MessageBoxEx(){Message = Properties.Resources.ID_Illegal + "\n" + Properties.Resources.ID_Empty, Button = MessageBoxButton.OK, Image =  MessageBoxImage.Error }.ShowDialog();
                        return;
                    case (int)ECommand.OVERLAP_ID:
                        new MessageBoxEx(){ Message = Properties.Resources.Same_ID, Button = MessageBoxButton.OK, Image =  MessageBoxImage.Error }.ShowDialog();
                        return;
                    case (int)ECommand.OVERLAP_PRINTER:
                        new MessageBoxEx(){ Message = Properties.Resources.Already_Set_Up, Button = MessageBoxButton.OK, Image =  MessageBoxImage.Error }.ShowDialog();
                        return;
                    default:
                        return;
                }
            }
                // After a successful add, ID is the key just added; otherwise it is the selected
                // printer, so these lookups find an entry.
                ControllerInfo.Controller.Printers[ID].Nickname = Nickname;
                RegisteredPrinter[ID].Nickname = Nickname;
                // The address is stored as AddPrinter and Connect normalise it.
                string ipaddress;
                // If Port is not four numeric parts it is stored unchanged, for example an empty
                // Port stays empty.
                ControllerInfo.Controller.Printers[ID].IPAddress = IPAddressRemoveZero(Port, out ipaddress) ? ipaddress : Port;
                ControllerInfo.Controller.Printers[ID].m_resultUpdateDeviceID = Task.Run(()=>{return ControllerInfo.Controller.Printers[ID].UpdateDeviceID();} );
                // Spins until UpdateDeviceID finishes on the pool thread, so base.OK runs only
                // after the device ID has been refreshed.
                while(!ControllerInfo.Controller.Printers[ID].m_resultUpdateDeviceID.IsCompleted){}

            base.OK();
        }
        public ViewModelCommand ApplyCommand
        {
            get
            {
                if (m_applyCommand == null)
                    m_applyCommand = new ViewModelCommand(PushApplyButton);
                return m_applyCommand;
            }
        }
        /// <summary>
        /// Runs the same add-and-validate steps as OK but keeps the panel open. It updates the list
        /// item and saves, so a later Close keeps the change.
        /// </summary>
        private void PushApplyButton()
        {
		int result;
            if (IsNewPrinter)
            {
                result = AddPrinter();
                switch (result)
                {
                    case (int)ECommand.SUCCESSFUL:
                        break;
                    case (int)ECommand.BLANK_ID:
                        new MessageBoxEx() { Message = Properties.Resources.ID_Illegal + "\n" + Properties.Resources.ID_Empty, Button = MessageBoxButton.OK, Image = MessageBoxImage.Error }.ShowDialog();
                        return;
                    case (int)ECommand.OVERLAP_ID:
                        new MessageBoxEx() { Message = Properties.Resources.Same_ID, Button = MessageBoxButton.OK, Image = MessageBoxImage.Error }.ShowDialog();
                        return;
                    case (int)ECommand.OVERLAP_PRINTER:
                        new MessageBoxEx() { Message = Properties.Resources.Already_Set_Up, Button = MessageBoxButton.OK, Image = MessageBoxImage.Error }.ShowDialog();
                        return;
                    default:
                        return;
                }
            }
            ControllerInfo.Controller.Printers[ID].Nickname = Nickname;
            // The address is stored as AddPrinter and Connect normalise it.
            string ipaddress;
            ControllerInfo.Controller.Printers[ID].IPAddress = IPAddressRemoveZero(Port, out ipaddress) ? ipaddress : Port;
            // Apply, unlike OK, also copies the model, ink type and port into the list item and
            // writes the settings to file.
            RegisteredPrinter[ID].Nickname = Nickname;
            RegisteredPrinter[ID].Model = Model;
            RegisteredPrinter[ID].InkType = InkType;
            RegisteredPrinter[ID].Port = Port;
            ControllerInfo.Controller.Printers[ID].m_resultUpdateDeviceID = Task.Run(() => { return ControllerInfo.Controller.Printers[ID].UpdateDeviceID(); });
            while(!ControllerInfo.Controller.Printers[ID].m_resultUpdateDeviceID.IsCompleted){}

            // Keeps SelectingPrinter on the committed printer, which matters after an add made the
            // new printer the current one.
            SelectingPrinter = ID;

            // Apply is disabled until the next edit. The redraw flag is the same one the reorder
            // methods set, and settings are written through CFileStream.
            IsApplyEnable = false;
            ControllerInfo.Controller.SimpleMonitorRedraw = true;
            CFileStream.SaveSettings(false);
        }
        protected override void Close()
        {
            // A pending new printer is dropped through RemovePrinter's new-mode branch, which also
            // reselects IDList[0]. With no printers that read would fail, so the placeholder
            // stays.
            if (IsNewPrinter)
            {
                if (ControllerInfo.Controller.IDList.Count > 0)
                {
                    RemovePrinter();
                }
            }
            // Resets each visibility flag from VmSimpleMonitor, discarding toggles that were not
            // applied. Every ID in VmSimpleMonitor's IDList must be a key of RegisteredPrinter.
            for (int x = 0; x < VmSimpleMonitor.VMSimpleMonitor.IDList.Count; x++)
            {
                RegisteredPrinter[VmSimpleMonitor.VMSimpleMonitor.IDList[x]].IsVisible =
                               VmSimpleMonitor.VMSimpleMonitor.PrinterSimpleMonitor[VmSimpleMonitor.VMSimpleMonitor.IDList[x]].IsViewSimpleStatus;
            }
            
            base.Close();
        }
        public ViewModelCommand ShowmDNSListCommand
        {
            get
            {
                if (m_ShowmDNSListCommand == null)
                    m_ShowmDNSListCommand = new ViewModelCommand(PushShowmDNSListButton);
                return m_ShowmDNSListCommand;
            }
        }
        /// <summary>
        /// Shows the EnterIPAddress prompt, with the icon read from the application resource
        /// stream, only while no printer is registered.
        /// </summary>
        public void ShowGuide()
        {
            if (ControllerInfo.Controller.IDList.Count == 0)
            {
                new MessageBoxEx(){ImageSource = App.GetResourceStream(new Uri("./Views/images/VALVIVAN_aicon.ico", UriKind.Relative)).Stream,
										  TextBlock = { Inlines ={Properties.Resources.EnterIPAddress}}, 
										  Button = MessageBoxButton.OK}.ShowDialog();
            }
        }   

        // Subsequent operation
        private bool IPAddressRemoveZero(string ipaddress, out string ipaddressout)
        {
            string[] ipInfo = ipaddress.Split('.');
            int val;
            // Assigned first so that every false return leaves the output empty.
            ipaddressout = string.Empty;
	    // IP ネットワークでは、各ノードはアドレス指定が可能
	    // 各アドレスは 32 ビットの数値で、通常は、ピリオドで区切られた
	    // 数値形式 (234.5.78.9 など) で表示されます
            if (ipInfo.Length != 4)
            {
                return false;
            }
            foreach (string info in ipInfo)
            {
                if (!int.TryParse(info, out val))
                {
                    return false;
                }
                ipaddressout += val.ToString() + '.';
            }
            // Drops the dot appended after the fourth part.
            ipaddressout = ipaddressout.Remove(ipaddressout.Length - 1); 
            return true;
        }
        /// <summary>
        /// Reads the printer at Port through the registration printer and fills the panel. An
        /// address that does not normalize is sent as an empty string, and the loop spins until the
        /// connect task completes.
        /// </summary>
        private void Connect()
        {
            string ipaddress;
            if (!IPAddressRemoveZero(Port, out ipaddress))
            {
                ipaddress = string.Empty;
            }
            Task<int> result = ControllerInfo.Controller.RegistrationPrinter.ConnectRegstration(m_nickname, ipaddress);
            do{} while(!result.IsCompleted);
            if (result.Result == (int)ECommand.SUCCESSFUL)
            {
                // Success enables both flags before any field is set. Later Nickname, Model and
                // InkType changes copy OK into Apply, so Apply ends true.
                IsApplyEnable = true;
                IsOKEnable = true;

                if (IsNewPrinter)
                {
                    // A unique ID the user typed is kept. An empty or taken ID is replaced with
                    // the model name, and Nickname takes the same value.
                    if (ID == string.Empty || ControllerInfo.Controller.IDList.Contains(ID))
                    {
                        string mdl = ControllerInfo.Controller.RegistrationPrinter.Printer.PickupMDL();
                        if (ControllerInfo.Controller.IDList.Contains(mdl))
                        {
                            // i starts at 1 and is incremented before use, so the first suffix
                            // tried is #2. With IDs M and M#2 already present, the new ID becomes
                            // M#3.
                            int i = 1;
                            do
                            {
                                i++;
                                mdl = ControllerInfo.Controller.RegistrationPrinter.Printer.PickupMDL() + '#' + i.ToString();
                            } while (ControllerInfo.Controller.IDList.Contains(mdl));
                        }
                        ID = mdl;
                        Nickname = mdl;
                    }
                }
                Model = ControllerInfo.Controller.RegistrationPrinter.Printer.PickupMDL();
                InkType = ControllerInfo.Controller.RegistrationPrinter.Printer.PickupInkType();
                ConnectModel = ControllerInfo.Controller.RegistrationPrinter.Printer.PickupMDL();
                FirmVersion = ControllerInfo.Controller.RegistrationPrinter.Printer.PickupVER();
                SerialNumber = ControllerInfo.Controller.RegistrationPrinter.Printer.PickupSID();
                // PickupNowState must be a key of OpratingID2OpratingString, or this lookup
                // throws.
                Status = VmSimpleMonitor.VMSimpleMonitor.OpratingID2OpratingString[ControllerInfo.Controller.RegistrationPrinter.Printer.PickupNowState()];
            }
            else
            {
                // The flags are cleared first, so the Model and InkType setters below copy a false
                // OK into Apply.
                IsApplyEnable = false;
                IsOKEnable = false;
                Model = string.Empty;
                InkType = string.Empty;
                ConnectModel = Properties.Resources.UnConfirmed;
                FirmVersion = Properties.Resources.UnConfirmed;
                SerialNumber = Properties.Resources.UnConfirmed;
                Status = Properties.Resources.UnConfirmed;
                new MessageBoxEx(){Message = Properties.Resources.Not_Found_Printer, Button = MessageBoxButton.OK, Image = MessageBoxImage.Error }.ShowDialog();
            }
            
        }
        private void NewPrinter()
        {
            // IsRemovePrinter is set true so the remove action can cancel the pending printer
            // through RemovePrinter's new-mode branch.
            IsNewPrinter = true;
            IsRemovePrinter = true;
            ControllerCommunicate.Controller.PrinterRegistration(string.Empty, string.Empty);
            ID = string.Empty;
            Nickname = string.Empty;
            Model = string.Empty;
            InkType = string.Empty;
            // Clearing Port also disables OK and Apply until a Connect succeeds.
            Port = string.Empty;
            ConnectModel = Properties.Resources.UnConfirmed;
            FirmVersion = Properties.Resources.UnConfirmed;
            SerialNumber = Properties.Resources.UnConfirmed;
            Status = Properties.Resources.UnConfirmed;
            // Going through the setter also copies IsOKEnable into IsApplyEnable on this view
            // model.
            NewPrinterItem.IsVisible = false;
            // A page closed in new-printer mode with no printer registered keeps the placeholder.
            if (!PrinterList.Contains(NewPrinterItem))
            {
                PrinterList.Add(NewPrinterItem);
            }
            // SelectingPrinter is cleared only after the placeholder is selected.
            // ChangeSelectPrinter therefore still sees the previous printer, deselects its item
            // and allows the selection.
            NewPrinterItem.IsSelected = true;
            SelectingPrinter = string.Empty;
        }
        private void RemovePrinter()
        {
            // A stored printer is removed only after confirmation; any dialog result other than
            // Cancel proceeds. In new-printer mode it cancels the pending printer instead.
            if (!IsNewPrinter)
            {
                MessageBoxEx msg = new MessageBoxEx();
                msg.Message = Properties.Resources.Remove_Printer;
                msg.Button = MessageBoxButton.OKCancel;
                msg.Image = MessageBoxImage.Exclamation;
                msg.Result = MessageBoxResult.No;
                msg.ShowDialog();
                if (msg.Result == MessageBoxResult.Cancel)
                {
                    return;
                }
                ControllerCommunicate.Controller.RemovePrinter(ID);
                // The controller, the list and the dictionary are all updated, keeping PrinterList
                // aligned with IDList for the reorder methods.
                PrinterList.Remove(RegisteredPrinter[ID]);
                RegisteredPrinter.Remove(ID);
            }
            else
            {
                // IsNewPrinter is cleared before the reselection below, so ChangeSelectPrinter
                // loads the printer rather than taking its new-printer path.
                IsNewPrinter = false;
                NewPrinterItem.IsSelected = false;
                PrinterList.Remove(NewPrinterItem);
            }

            // プリンター設定パネルでプリンターを削除した時に。
            // 選択状態となる。
            ID = ControllerInfo.Controller.IDList[0];

            // プリンターを選択
            Nickname = ControllerInfo.Controller.Printers[ID].Nickname;
            // At least one printer must remain, since IDList[0] is read; IsRemovePrinter and
            // Close's count check keep that true.
            Model = ControllerInfo.Controller.Printers[ID].PickupMDL();
            InkType = ControllerInfo.Controller.Printers[ID].PickupInkType();
            Port = ControllerInfo.Controller.Printers[ID].IPAddress;
            // SelectingPrinter is set before the item is selected, so the callback takes its
            // non-empty branch for this same printer.
            SelectingPrinter = ID;

            // プリンター設定リストに選択状態
            RegisteredPrinter[SelectingPrinter].IsSelected = true;

            // Port's setter cleared OK above; it is restored because a stored printer needs no
            // Connect.
            IsOKEnable = true;
            // Only disables removal; a count above one leaves the flag as it was.
            if (ControllerInfo.Controller.IDList.Count == 1) { IsRemovePrinter = false; }

        }
        /// <summary>
        /// Returns an ECommand code as int, checked in order: blank ID, duplicate ID, then
        /// duplicate address. An address that does not normalize is compared and stored as an empty
        /// string.
        /// </summary>
        private int AddPrinter()
        {
            string ipaddress, domainname;
            
            if (ID == string.Empty) { return (int)ECommand.BLANK_ID; }
            else if (ControllerInfo.Controller.IDList.Contains(ID)) { return (int)ECommand.OVERLAP_ID; }
            else if (!IPAddressRemoveZero(Port, out ipaddress)) { ipaddress = string.Empty; }

            foreach (string id in ControllerInfo.Controller.IDList)
            {
                if (ControllerInfo.Controller.Printers[id].IPAddress == ipaddress)
                {

                    return (int)ECommand.OVERLAP_PRINTER;
                }
            }

            // Cleared before the item is selected at the end. With SelectingPrinter empty,
            // ChangeSelectPrinter then takes its non-new branch: it deselects the placeholder and
            // loads the new printer.
            IsNewPrinter = false;
            domainname = string.Empty;
            // The domain name comes from the last discovery and stays empty if no discovered
            // address matches or no search was run.
            foreach (mDNS.RDGmDNSRecord rmdns in m_mDNSPrinters)
            {
                if (Equals(ipaddress, rmdns.ip_address.ToString()))
                {
                    domainname = rmdns.domain_name;
                    break;
                }
            }
            ControllerCommunicate.Controller.AddPrinter(ID, Nickname, ipaddress, domainname);
            ControllerInfo.Controller.Printers[ID].m_resultUpdateDeviceID = Task.Run(() => { return ControllerInfo.Controller.Printers[ID].UpdateDeviceID(); });
            // Spins until the device-ID refresh finishes, so the model and ink type read below are
            // current.
            while(!ControllerInfo.Controller.Printers[ID].m_resultUpdateDeviceID.IsCompleted){}

            RegisteredPrinter.Add(ID, new VmRegisteredPrinter(ID, ControllerInfo.Controller.Printers[ID].Nickname,
                                     ControllerInfo.Controller.Printers[ID].PickupMDL(),
                                ControllerInfo.Controller.Printers[ID].PickupInkType(), ControllerInfo.Controller.Printers[ID].IPAddress, true));
            RegisteredPrinter[ID].IsVisible = true;
            RegisteredPrinter[ID].IsSelected = true;
            SelectingPrinter = ID;
            // The placeholder is replaced and the new item appended at the end of PrinterList,
            // which the reorder swaps expect to match IDList.
            PrinterList.Remove(NewPrinterItem);
            PrinterList.Add(RegisteredPrinter[ID]);

            return (int)ECommand.SUCCESSFUL;

        }
        /// <summary>
        /// Returns whether a list item may become selected, and loads the chosen printer into the
        /// panel when it switches. In new-printer mode it either refuses or only deselects, without
        /// loading anything.
        /// </summary>
        public bool ChangeSelectPrinter(string id)
        {
            if (SelectingPrinter == string.Empty)
            {
                if (IsNewPrinter)
                {
                    // With a new printer pending and other printers present, leaving the
                    // placeholder is refused with a warning until the new printer is applied. With
                    // none present the selection is allowed.
                    if (ControllerInfo.Controller.Printers.Count >= 1)
                    {
                        new MessageBoxEx(){Message = Properties.Resources.Apply_New_Printer, Button = MessageBoxButton.OK, Image = MessageBoxImage.Warning}.ShowDialog();
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                // データ上の選択状態の削除
                NewPrinterItem.IsSelected = false;

                // 選択プリンターを切り替え
                SelectingPrinter = id;

                // プリンターを選択
                ID = id;
                Nickname = ControllerInfo.Controller.Printers[ID].Nickname;
                Model = ControllerInfo.Controller.Printers[ID].PickupMDL();
                InkType = ControllerInfo.Controller.Printers[ID].PickupInkType();
                // Port's setter clears OK and Apply. Port is loaded after the other fields, so
                // Apply ends false and only OK is restored below.
                Port = ControllerInfo.Controller.Printers[ID].IPAddress;
                ConnectModel = Properties.Resources.UnConfirmed;
                FirmVersion = Properties.Resources.UnConfirmed;
                SerialNumber = Properties.Resources.UnConfirmed;
                Status = Properties.Resources.UnConfirmed;
                IsOKEnable = true;
            }
            else
            {
                // データ上の選択状態の削除
                if (IsNewPrinter)
                {
                    // Reached when NewPrinter selects the placeholder: the previous printer's item
                    // is cleared and the selection allowed, without loading any fields.
                    if (SelectingPrinter != string.Empty)
                    {
                        RegisteredPrinter[SelectingPrinter].IsSelected = false;
                    }
                    return true;
                }

                // Clearing the old item never calls back here, because only a true value reaches
                // ChangeSelectPrinter.
                RegisteredPrinter[SelectingPrinter].IsSelected = false;
                // 選択プリンターを切り替え
                SelectingPrinter = id;

                // プリンターを選択
                ID = id;
                Nickname = ControllerInfo.Controller.Printers[ID].Nickname;
                Model = ControllerInfo.Controller.Printers[ID].PickupMDL();
                InkType = ControllerInfo.Controller.Printers[ID].PickupInkType();
                Port = ControllerInfo.Controller.Printers[ID].IPAddress;
                ConnectModel = Properties.Resources.UnConfirmed;
                FirmVersion = Properties.Resources.UnConfirmed;
                SerialNumber = Properties.Resources.UnConfirmed;
                Status = Properties.Resources.UnConfirmed;
                IsOKEnable = true;
            }

            return true;
        }
        private void PushRemovePrinterButton()
        {
            RemovePrinter();
        }
        /// <summary>
        /// Discovered entries whose address text equals a registered item's Port are disabled, and
        /// all others re-enabled. The dialog then opens modally on the results of the last
        /// SearchPrinter; no new search is run here.
        /// </summary>
        private void PushShowmDNSListButton()
        {
             // プリンターリストの登録済みプリンターのフラグをリセット
            foreach (var value in VmSelectPrinterList.VMSelectPrinterList.SelectPrinterList)
            {
                value.IsEnable = true;
                foreach (var registeredPrinter in RegisteredPrinter)
                {
                    if (Equals(value.Port, registeredPrinter.Value.Port))
                    {
                        value.IsEnable = false;
                        break;
                    }
                }
            }
            
            View.SelectPrinterList spl = new View.SelectPrinterList();
               spl.ShowDialog();
        }
        private void PushNewPrinterButton()
        {
            NewPrinter();
        }
        private void PrinterListUp()
        {
            // IDList and PrinterList must hold the same printers at the same indexes, because both
            // are swapped by position. The first entry cannot move up, nor can a pending new printer.
            int index = ControllerInfo.Controller.IDList.IndexOf(ID);
            // IndexOf returns -1 when ID is not in IDList, for example an empty or unsaved ID in
            // new-printer mode.
            if (index <= 0)
            {
                return;
            }
            // Swaps the entry at index with the one above in both collections. With IDList A,B,C
            // and ID C (index 2), both become A,C,B.
            ControllerInfo.Controller.IDList[index] = ControllerInfo.Controller.IDList[index - 1]; 
            PrinterList[index] = PrinterList[index - 1];
            ControllerInfo.Controller.IDList[index - 1] = ID;
            PrinterList[index - 1] = RegisteredPrinter[ID];
            RegisteredPrinter[ID].IsSelected = true; 

            // Sets the same redraw flag Apply sets, so the monitor picks up the new order.
            ControllerInfo.Controller.SimpleMonitorRedraw = true;
        }
        private void PrinterListDown()
        {
            int index = ControllerInfo.Controller.IDList.IndexOf(ID);
            // The last entry cannot move down, nor can a pending new printer.
            if (index < 0 || index == ControllerInfo.Controller.IDList.Count - 1)
            {
                return;
            }
            ControllerInfo.Controller.IDList[index] = ControllerInfo.Controller.IDList[index + 1]; 
            PrinterList[index] = PrinterList[index + 1];
            ControllerInfo.Controller.IDList[index + 1] = ID;
            PrinterList[index + 1] = RegisteredPrinter[ID]; 
            RegisteredPrinter[ID].IsSelected = true; 

            ControllerInfo.Controller.SimpleMonitorRedraw = true;
        }
        private void PushConnectButton()
        {
            Connect();
        }

        // 選択しているプリンターのID
        // 新規プリンター作成時にデータ上の選択状態を解除するために
        // 保持
        public string SelectingPrinter = string.Empty;

        // プリンター パネルの値
        private string m_id = string.Empty;
        private string m_nickname = string.Empty;
        private string m_model = string.Empty;
        private string m_inkType = string.Empty;
        /// <summary>
        /// The initial address is assigned directly, bypassing the setter's filter and its OK/Apply
        /// reset.
        /// </summary>
        private string m_port = "255.255.255.255";
        /// <summary>
        /// The display fields start as UnConfirmed until a Connect succeeds.
        /// </summary>
        private string m_connectModel = Properties.Resources.UnConfirmed;
        private string m_firmVersion = Properties.Resources.UnConfirmed;
        private string m_serialNumber = Properties.Resources.UnConfirmed;
        private string m_status = Properties.Resources.UnConfirmed; 

        // 新規プリンター登録中フラグ
        private bool m_bNewPrinter = false;
        // プリンター削除判定フラグ
        private bool m_bRemovePrinter = true;
        // apply確認
        private bool m_bApplyEnable = false;
        // OK確認
        private bool m_bOKEnable = false;
        // 新規プリンター登録用情報
        public VmRegisteredPrinter NewPrinterItem = new VmRegisteredPrinter("New Printer ID", "New Printer", "----", "----", "----", false);

        /// <summary>
        /// Backing fields for the lazily created commands.
        /// </summary>
        private ViewModelCommand m_newPrinterCommand;
        private ViewModelCommand m_removePrinterCommand;
        private ViewModelCommand m_listUpCommand;
        private ViewModelCommand m_listDownCommand;
        private ViewModelCommand m_connectCommand;
        private ViewModelCommand m_applyCommand;

        private ViewModelCommand m_ShowmDNSListCommand;
#endregion
    }
}
