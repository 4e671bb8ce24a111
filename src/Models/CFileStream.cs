/*
 * Keeps the printer list and display settings in one XML file under the common application data
 * folder, with a backup copy of the same format, and appends timestamped lines to a text log
 * there. LoadPrinterList registers printers with the controller, and LoadSetting then applies
 * global settings and per-printer visibility. LoadSetting only touches IDs that are already
 * registered, so it has to run after LoadPrinterList. SaveSettings writes the element names that
 * both loaders read, and every ID is stripped of file-name-forbidden characters before it is
 * compared or registered.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Windows.Media;
using DralaRia.Models.Communicate;
using static DralaRia.ViewModels.VmSimpleMonitor;
using System.Windows;

namespace DralaRia.Models
{
    static class CFileStream
    {
        /// <summary>
        /// The settings file, the backup file and the log file all live in this folder, which is
        /// built by joining the path with a backslash.
        /// </summary>
        private static readonly string DirectryPath
            = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\Welsalio DG Printer Status Monitor";

        private static readonly string FilePath
            = Path.Combine(DirectryPath, "SettingList.xml");
        private static readonly string LogFilePath
            = Path.Combine(DirectryPath, "StatusMonitorLog.txt");
        private static readonly string BackUpFilePath
           = Path.Combine(DirectryPath, "Setting_backup.xml");
        ///<summary>
        ///プリンター情報を配置するファイルの読み込みメソッド
        ///</summary>
        public static void LoadPrinterList()
        {
            // Stays 0 when the main file is missing, so a missing file is handled the same way as
            // a file that is too small.
            long FileSize = 0;

            if (File.Exists(FilePath))
            {
                FileSize = new FileInfo(FilePath).Length;
            }
            // A main file of 100 bytes or less is overwritten with the backup when a backup
            // exists; for example, a 0-byte SettingList.xml is replaced by Setting_backup.xml.
            if (FileSize <= 100 && File.Exists(BackUpFilePath))
            {
                File.Copy(BackUpFilePath, FilePath, true);
                FileSize = new FileInfo(FilePath).Length;
            }

            if (FileSize > 100)
            {
                // Any parse or structure error ends the loop without a message, and printers
                // registered before the error stay registered.
                try
                {
                    //読み込んだファイルをXElement形式にして整形
                    XDocument doc = XDocument.Load(FilePath);
                    foreach (var PrinterElement in doc.Element("SettingList").Element("Printers").Elements("Printer"))
                    {
                        string PrinterID = string.Empty;
                        string NickName = string.Empty;
                        string IP = string.Empty;
                        string DomainName = string.Empty;

                        // Child elements with other names are ignored, and if a tag repeats, the
                        // last value wins.
                        foreach (var Item in PrinterElement.Elements())
                        {
                            switch (Item.Name.LocalName)
                            {
                                case "ID":
                                    PrinterID = Item.Value;
                                    break;
                                case "Nickname":
                                    NickName = Item.Value;
                                    break;
                                case "IPAddress":
                                    IP = Item.Value;
                                    break;
                                case "DomainName":
                                    DomainName = Item.Value;
                                    break;
                                default: break;
                            }
                        }
                        // Sanitized the same way as IDs elsewhere, so "A:1" in the file is
                        // registered as "A1".
                        PrinterID = RemoveFileProhibitedCharacter(PrinterID);

                        // Entries without an ID or IP are skipped, and an ID already in IDList is
                        // skipped, so duplicate entries in the file keep the first one.
                        if (!PrinterID.Equals(string.Empty)
                            && !ControllerCommunicate.Controller.IDList.Contains(PrinterID)
                            && !IP.Equals(string.Empty))
                        {
                            ControllerCommunicate.Controller.AddPrinter(PrinterID, NickName, IP, DomainName);
                        }

                    }
                }
                catch (Exception)
                {
                }
            }
        }

        ///<summary>
        ///設定情報を配置するファイルの読み込みメソッド
        ///</summary>
        public static void LoadSetting()
        {
            if (File.Exists(FilePath))
            {
                XDocument doc = XDocument.Load(FilePath);
                var Settings = doc.Element("SettingList").Element("Settings");

                // The settings are applied one by one, so a bad value stops the rest; if ViewLines
                // is "abc", the interval has already changed but the font size and colors have
                // not.
                try
                {
                    //通信間隔
                    ControllerCommunicate.Controller.ChangeConnectionInterval(ushort.Parse(Settings.Element("UpdateFrequency").Value));

                    //列数
                    VMSimpleMonitor.PrinterColumnNum = int.Parse(Settings.Element("ViewLines").Value);

                    //文字サイズ
                    VMSimpleMonitor.FontSize = double.Parse(Settings.Element("FontSize").Value);

                    //通信中断時のグレーアウト
                    VMSimpleMonitor.GrayOutEnable = bool.Parse(Settings.Element("DisConnectGrayOut").Value);

                    var Color = from x in Settings.Element("Color").Elements()
                                select new { key = x.Name.LocalName, value = x.Value };

                    foreach (var Item in Color)
                    {
                        // Only color keys that already exist in the map are replaced, and an
                        // unparseable color string leaves that key's current brush unchanged.
                        if (VMSimpleMonitor.OpratingID2OpratingColor.ContainsKey(Item.key))
                            try
                            {
                                VMSimpleMonitor.OpratingID2OpratingColor[Item.key]
                                    = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString(Item.value));
                            }
                            catch (Exception)
                            {
                            }
                    }
                    // A missing element makes Value throw a NullReferenceException, which returns
                    // from the method and skips the per-printer visibility below.
                    VMSimpleMonitor.EnableStateCharacterDisplay = bool.Parse(Settings.Element("StateCharacterDisplay").Value);
                }
                catch (Exception)
                {
                    return;
                }

                //プリンタ列挙数
                foreach (var PrinterElement in doc.Element("SettingList").Element("Printers").Elements("Printer"))
                {
                    string PrinterID = string.Empty;
                    // Printers without a ShowEnable element are shown.
                    bool PrinterShowState = true;
                    //プリンタID
                    foreach (var Item in PrinterElement.Elements())
                    {
                        switch (Item.Name.LocalName)
                        {
                            case "ID":
                                PrinterID = Item.Value;
                                break;
                            case "ShowEnable":
                                PrinterShowState = bool.Parse(Item.Value);
                                break;
                            default: break;
                        }
                    }
                    PrinterID = RemoveFileProhibitedCharacter(PrinterID);
                    // IDs not registered by LoadPrinterList are ignored here.
                    if (ControllerCommunicate.Controller.IDList.Contains(PrinterID))
                    {
                        VMSimpleMonitor.PrinterSimpleMonitor[PrinterID].IsViewSimpleStatus
                        = PrinterShowState;
                    }
                }
            }
        }

        ///<summary>
        ///設定情報を配置するファイルの書き込みメソッド
        ///</summary>
        public static void SaveSettings(bool b_MainFile = true)
        {
            // With no printers registered, nothing is written, and any existing file is left as it
            // is.
            if (ControllerCommunicate.Controller.IDList.Count == 0)
                return;

            if (!Directory.Exists(DirectryPath))
            {
                Directory.CreateDirectory(DirectryPath);
            }

            //設定情報書き込み
            XDocument document = new XDocument(
                 new XDeclaration("1.0", "utf-8", "true"),
                new XElement("SettingList"));

            var Root = document.Element("SettingList");
            Root.Add(new XElement("Printers"));
            foreach (var Item in ControllerCommunicate.Controller.IDList)
            {
                var Printer = new XElement("Printer");
                Printer.Add(new XElement("ID", Item));
                Printer.Add(new XElement("Nickname", ControllerCommunicate.Controller.Printers[Item].Nickname));
                Printer.Add(new XElement("IPAddress", ControllerCommunicate.Controller.Printers[Item].IPAddress));
                Printer.Add(new XElement("DomainName", ControllerCommunicate.Controller.Printers[Item].DomainName));
                // Each ID in IDList needs an entry in PrinterSimpleMonitor, or the indexer throws.
                Printer.Add(new XElement("ShowEnable", VMSimpleMonitor.PrinterSimpleMonitor[Item].IsViewSimpleStatus));
                Root.Element("Printers").Add(Printer);
            }
            Root.Add(new XElement("Settings"));
            Root.Element("Settings").Add(new XElement("UpdateFrequency", $"{ControllerCommunicate.Controller.ConnectionInterval}"));
            Root.Element("Settings").Add(new XElement("ViewLines", $"{VMSimpleMonitor.PrinterColumnNum}"));
            Root.Element("Settings").Add(new XElement("StateCharacterDisplay", $"{VMSimpleMonitor.EnableStateCharacterDisplay}"));
            Root.Element("Settings").Add(new XElement("FontSize", $"{VMSimpleMonitor.FontSize}"));
            Root.Element("Settings").Add(new XElement("DisConnectGrayOut", $"{VMSimpleMonitor.GrayOutEnable}"));
            Root.Element("Settings").Add(new XElement("Color"));
            foreach (var Item in VMSimpleMonitor.OpratingID2OpratingColor)
            {
                // Each map key becomes an element name, so keys must be valid XML names. The brush
                // text is what LoadSetting parses back with ColorConverter.
                Root.Element("Settings").Element("Color").Add(new XElement(Item.Key, Item.Value.ToString()));
            }
            // Passing false writes the backup that LoadPrinterList restores from when the main
            // file is too small.
            if (b_MainFile)
                Root.Save(FilePath);
            else
                Root.Save(BackUpFilePath);
        }

        ///<summary>
        ///ファイル名として利用できない文字を除去
        ///</summary>
        public static string RemoveFileProhibitedCharacter(string s)
        {
            // Removes the characters that Windows forbids in file names, so "a/b?c" becomes "abc";
            // other characters, including spaces, are kept.
            s = s.Replace("\\", "");
            s = s.Replace("/", "");
            s = s.Replace(":", "");
            s = s.Replace("*", "");
            s = s.Replace("?", "");
            s = s.Replace("\"", "");
            s = s.Replace("<", "");
            s = s.Replace(">", "");
            s = s.Replace("|", "");
            return s;
        }
        ///<summary>
        ///IP 以外の文字を除去
        ///</summary>
        public static string RemoveNotIPAddress(string s)
        {
            //IP以外の文字を除去
            string Return = "";
            for (int i = 0; i < s.Length; i++)
            {
                if (('0' <= s[i] && s[i] <= '9') || s[i] == '.')
                    Return = Return + s[i];
            }
            return Return;
        }

        public static void LogCondition(string condition)
        {
            // Does nothing if the folder already exists, and is needed because AppendAllText does
            // not create folders.
            Directory.CreateDirectory(DirectryPath);
            // Each call appends one line, such as "2024/01/02 03:04:05 message", creating the file
            // if it is missing.
            File.AppendAllText(LogFilePath, $"{DateTime.Now:yyyy/MM/dd HH:mm:ss} {condition}{Environment.NewLine}");
        }
    }
}
