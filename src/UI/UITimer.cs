/*
 * Frame-driven countdown: EnableTimer arms it with a wait and a loop flag, and the owner calls
 * TickTimer once per frame, which adds Time.deltaTime and returns true when the wait has passed. A
 * one-shot timer disarms itself on that tick, while a looping one keeps running.
 */
namespace UI
{
    public class UITimer
    {
        private const string LOG_SCOP = "UITimer";

        private bool m_bEnableTimer = false;                                    // 啟動計時
        private float m_fTimer = 0f;                                            // 計時器
        private float m_fWaitSec = 1f;                                          // 需等待的秒數
        private bool m_bLoop = false;                                           // 是否一直重覆檢查

        private bool m_bDebugLog = false;                                       // 是否顯示 log

        // 開關倒數計時
        public void EnableTimer(bool bEnable, float fWaitSec = 1f, bool bLoop = false)
        {
            // 顯示 log
            string strLogHead = "UITimerEnableTimer:";
            if (m_bDebugLog == true)
            {
                UnityEngine.Debug.Log(strLogHead + "bEnable=" + bEnable);
            } // if

            // 啟動計時
            if (bEnable == true)
            {
                m_bEnableTimer = true;
                // Enabling resets the elapsed time to zero, even when the timer was already
                // running.
                m_fTimer = 0f;
                m_fWaitSec = fWaitSec;
                m_bLoop = bLoop;
            }
            else
            {
                // Disabling keeps the accumulated time, so GetPassedSecond still reports it.
                m_bEnableTimer = false;
            } // if
        }

        // 關閉倒數計時
        public void DisableTimer()
        {
            // 顯示 log
            string strLogHead = "UITimerDisableTimer:";
            if (m_bDebugLog == true)
            {
                UnityEngine.Debug.Log(strLogHead);
            } // if

            m_bEnableTimer = false;
        }

        // 更新計時
        public bool TickTimer()
        {
            if (m_bEnableTimer == true)
            {
                // 計時
                m_fTimer = m_fTimer + UnityEngine.Time.deltaTime;

                // 時間到
                if (m_fTimer >= m_fWaitSec)
                {
                    // 顯示 log
                    if (m_bDebugLog == true)
                    {
                        UnityEngine.Debug.Log("UITimerTickTimer, finish");
                    } // if

                    // 減去誤差時間
                    m_fTimer = m_fTimer - m_fWaitSec;

                    // 一次
                    if (m_bLoop == false)
                    {
                        m_bEnableTimer = false;
                    } // if

                    // The overshoot is carried over rather than zeroed: with a 1 s wait and frames
                    // of 0.4, 0.4 and 0.3 s, the third tick returns true and leaves 0.1 s. A tick
                    // returns at most one true, so a 2.5 s frame leaves 1.5 s and fires again on
                    // the next tick.
                    return true;
                } // if
            } // if

            return false;
        }

        // 計時器啟動
        public bool IsEnable()
        {
            return m_bEnableTimer;
        }

        // 取得經過的秒數
        public float GetPassedSecond()
        {
            return m_fTimer;
        }
    }
}
