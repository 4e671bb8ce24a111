/*
 * Keeps a registry of printer objects by id and drives their device ID refreshes from two polling
 * loops. Run passes every 10 ms and starts a thread-pool UpdateDeviceID for each printer that
 * requests a refresh and holds no task. RunHundler passes every 91 ms and, once RunStart has been
 * called, clears finished tasks each time its counter reaches ConnectionInterval, which lets Run
 * start the next refresh. Both loops walk the shared printer dictionary under its lock and return
 * once FinishAll sets the finish flag.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Livet;

namespace DralaRia.Models.Thread
{
    public class ControllerThread : NotificationObject
    {
        // プロパティ
        private static ControllerThread m_controller;
        /// <summary>
        /// Printers keyed by id; the dictionary is also the lock taken for registration, removal
        /// and each pass of the two loops.
        /// </summary>
        private Dictionary<string, PrinterThread> m_printers;
        /// <summary>
        /// Ids in registration order, kept in step with the dictionary; IDList hands out this same
        /// list, not a copy.
        /// </summary>
        private List<string> m_idList = new List<string>();

        public Task MainLoopTask = null;
        public Task MainHandlerLoopTask = null;

        protected bool m_bFinish;
        /// <summary>
        /// Gates only the handler loop; Run starts refreshes whether or not RunStart was called.
        /// </summary>
        protected bool m_bExecute;

        /// <summary>
        /// Counts handler ticks in steps of 100, not elapsed milliseconds: at the default 10000 the
        /// clear fires on every 100th tick, about 9.1 s of 91 ms waits.
        /// </summary>
        private ushort m_connectionIntervalCount;

        // 外部プロパティ
        public static ControllerThread Controller
        {
            get { return m_controller; }
        }

        // コンストラクタ
        public ControllerThread()
        {
            // Each construction replaces the instance that Controller returns.
            m_controller = this;
            m_printers = new Dictionary<string, PrinterThread>();
            m_bFinish = false;
            m_bExecute = false;
            ConnectionInterval = 10000;
            m_connectionIntervalCount = 0;
        }
        // デストラクタ
        ~ControllerThread()
        {
        }

        // 初期化
        public void Initialize()
        {
        }
        // IDリスト
        public List<string> IDList { get { return m_idList; } }
        // プリンター登録（未登録）
        public bool AddPrinter(string id, PrinterThread printer)
        {
            // A duplicate id returns false and leaves both collections unchanged, so IDList and
            // the dictionary stay in step. The loops read the dictionary on other threads, so it
            // changes only under its lock.
            lock (m_printers)
            {
                if (m_printers.ContainsKey(id) == true)
                    return false;
                m_idList.Add(id);
                m_printers.Add(id, printer);
                return true;
            }
        }
        // プリンター破棄
        public virtual bool RemovePrinter(string id)
        {
            lock (m_printers)
            {
                // An unknown id returns false without touching either collection.
                if (m_printers.ContainsKey(id) == false) {
                    return false;
                }
                m_idList.Remove(id);
                m_printers.Remove(id);
                return true;
            }
        }

        
        #region スレッド処理

        public ushort ConnectionInterval { get; private set; }


        // スレッドメイン
        public async Task Run()
        {
            while (m_bFinish == false)
            {
                RunLoop();
                await Task.Delay(10).ConfigureAwait(false);
            }
        }
        // ループ
        protected virtual bool RunLoop()
        {
            lock (m_printers)
            {
                foreach(var printer in m_printers.Values)
                {
                    if (printer.RequestUpdateDeviceID == true)
                    {
                        // A held task, finished or not, blocks a new start until the handler loop
                        // or AutoUpdateSelectDeviceID clears it, so these paths keep at most one
                        // refresh running per printer.
                        if (printer.m_resultUpdateDeviceID == null)
                            printer.m_resultUpdateDeviceID = Task.Run(() => { return printer.UpdateDeviceID(); });
                    }
                }
            }            
            return true;
        }
        
        //メインスレッド
        public async Task RunHundler()
        {
            while (m_bFinish == false)
            {
                RunHandlerLoop();
                await Task.Delay(91).ConfigureAwait(false);
            }
        }
        // ループ
        protected void RunHandlerLoop()
        {
            if (m_bExecute == false)
                return;

            m_connectionIntervalCount += 100;

            if (m_connectionIntervalCount >= ConnectionInterval)
            {
                m_connectionIntervalCount = 0;

                lock (m_printers)
                {
                    foreach (var printer in m_printers.Values)
                    {
                        if (printer.m_resultUpdateDeviceID!=null && printer.m_resultUpdateDeviceID.IsCompleted == true)
                        {
                            // Dropping the finished task lets the next RunLoop pass start a fresh
                            // refresh for printers that still request one.
                            printer.m_resultUpdateDeviceID = null;
                        }
                    }
                }
            }
        }

        // スレッド制御
        public void RunStart()
        {
            m_bExecute = true;
        }
        // スレッド停止
        public void RunStop()
        {
            m_bExecute = false;
        }
        // 接続間隔の時間変更（最低３秒）
        public void ChangeConnectionInterval(ushort interval)
        {
            // Values below 3000 are raised to it, so 500 becomes 3000.
            if (interval < 3000)
            {
                ConnectionInterval = 3000;
                return;
            }
            ConnectionInterval = interval;
        }
        // すべて破棄
        public void FinishAll()
        {
            // Both loops see the flag at their next check and return, which completes the tasks
            // Run and RunHundler handed back.
            m_bFinish = true;
            foreach(var printer in m_printers.Values)
            {
                printer.FinishAll();
            }
        }
        //機種情報Update要求
        public void AutoUpdateSelectDeviceID(string id, bool enable)
        {
            // The dictionary indexer throws KeyNotFoundException for an unknown id.
            m_printers[id].RequestUpdateDeviceID = enable;
            // When enabling, a finished task is dropped at once so the next Run pass refreshes
            // without waiting for the handler interval; disabling keeps whatever task is held.
            if (enable && m_printers[id].m_resultUpdateDeviceID != null && m_printers[id].m_resultUpdateDeviceID.IsCompleted == true)
                m_printers[id].m_resultUpdateDeviceID = null;
        }
        //機種更新完了チェック
        public bool FinishUpdateDeviceID()
        {
            // An empty printer list returns true, and so does a printer with no refresh held.
            foreach (var printer in m_printers.Values)
            {
                // A held refresh that is still running makes the answer false.
                if (printer.m_resultUpdateDeviceID != null && printer.m_resultUpdateDeviceID.IsCompleted == false)
                    return false;
            }
            return true;
        }

        #endregion
    }
}
