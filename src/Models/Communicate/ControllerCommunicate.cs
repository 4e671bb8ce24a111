using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Timers;
using DralaRia.Models.Information;

namespace DralaRia.Models.Communicate
{
    /// <summary>
    /// SNMPによって複合機/プリンタの監視を行う Controller クラスのSNMP版
    /// </summary>
    public class ControllerCommunicate : ControllerInfo
    {
        /// <summary>
        /// アプリケーション共通のController
        /// </summary>
        private static ControllerCommunicate m_controller = new ControllerCommunicate();

        /// <summary>
        /// アプリケーション共通のController
        /// </summary>
        public static ControllerCommunicate Controller
        {
            // One instance is shared by the whole application and created when the type is first
            // used.
            get
            {
                return m_controller;
            }
        }
        
        /// <summary>
        /// Devices are keyed by ID here, in addition to the registration made by the two-argument
        /// AddPrinter.
        /// </summary>
        private Dictionary<string, PrinterCommunicate> m_printers;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ControllerCommunicate() 
        {
            m_printers = new Dictionary<string, PrinterCommunicate>();
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~ControllerCommunicate() {}

        /// <summary>
        /// 機器の情報をコントローラに登録する。
        /// システムに複合機を登録する。 複合機の情報を格納する。また、機器のステータスを定期的にチェックする。
        /// </summary>
        /// <param name="id">機器ID</param>
        /// <param name="nickname">機器のニックネーム</param>
        /// <param name="ipAddress">機器のIPアドレス</param>
        /// <param name="domainName">機器のドメイン名</param>
        /// <returns></returns>
        /// <exception cref="">なし</exception> 
        public bool AddPrinter(string id, string nickname, string ipAddress, string domainName) 
        {
            // A duplicate ID returns false and leaves both registrations untouched.
            if (m_printers.ContainsKey(id))
            {
                return false;
            }
            var printer = new PrinterCommunicate(nickname, ipAddress, domainName);
            // The entry is stored here before the other overload runs, and that overload's result
            // is returned as is.
            m_printers.Add(id, printer);
            return AddPrinter(id, printer);
        }

        /// <summary>
        /// システムから複合機の登録を解除し、定期的な複合機のステータスの取得を
        /// 停止し、保持していた情報を削除する。
        /// </summary>
        /// <param name="id">機器ID</param>
        /// <returns></returns>
        /// <exception cref="">なし</exception> 
        public override bool RemovePrinter(string id)
        {
            // An unknown ID returns false without calling the base removal.
            if (!m_printers.ContainsKey(id))
            {
                return false;
            }
            m_printers.Remove(id);
            // The local entry is already gone when the base removal runs.
            return base.RemovePrinter(id);
        }

        /// <summary>
        /// 機器からステータスを取得する処理のループ
        /// </summary> 
        /// <remarks>
        /// 定期的に取得
        /// </remarks>
        /// <returns></returns>
        /// <exception cref="">そもそも、スレッドで実施しているため、外部からの入力で影響を与えることはない</exception>        
        protected override bool RunLoop()
        {
            // Polling is left entirely to the base loop.
            return base.RunLoop();
        }

        /// <summary>
        /// 機器の情報をコントローラに登録する。
        /// システムに複合機を登録する。 複合機の情報を格納する。また、機器のステータスを定期的にチェックする。
        /// </summary>
        /// <param name="nickname">機器のニックネーム</param>
        /// <param name="ipAddress">機器のIPアドレス</param>
        /// <exception cref="">なし</exception> 
        public void PrinterRegistration(string nickname, string ipAddress)
        {
            // Registration here has no ID and an empty domain name, so nothing is added to
            // m_printers.
            var printer = new PrinterCommunicate(nickname, ipAddress, string.Empty);
            PrinterRegistration(printer);
        }
    }
}
