/*
 * Holds one printer's refresh request flag and its current device ID refresh task, which
 * ControllerThread starts, checks and clears.
 */
using System;
using System.Threading.Tasks;

namespace DralaRia.Models.Thread
{
    // プリンター管理スレッド
    public class PrinterThread
    {
        // プロパティ
        protected bool m_bFinish;
        
        private bool m_bRequestUpdateDeviceID;

        //スレッド処理結果
        public Task<bool> m_resultUpdateDeviceID;

        // コンストラクタ
        public PrinterThread()
        {
            m_bFinish = false;
            // A new printer requests a refresh, so the first Run pass after registration starts
            // one.
            m_bRequestUpdateDeviceID = true;
            m_resultUpdateDeviceID = null ;
        }
        // デストラクタ
        ~PrinterThread()
        {
        }

        // すべて破棄
        public void FinishAll()
        {
            m_bFinish = true;
        }
      
        //機種情報Update要求
        public bool RequestUpdateDeviceID
        {
            get { return m_bRequestUpdateDeviceID; }
            set { m_bRequestUpdateDeviceID = value; }
        }

        #region スレッド

        // 機種情報取得
        public virtual async Task<bool> UpdateDeviceID()
        {
            // The base version does no work and reports true; being virtual, it can be replaced by
            // a derived class.
            await Task.Delay(0).ConfigureAwait(false);

            return true;
        }
        #endregion

    }
}
