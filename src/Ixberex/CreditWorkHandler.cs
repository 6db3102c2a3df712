/*
 * Runs a countdown for one WorkData record whose endTimeStamp marks when work ends. StartWork
 * schedules a timer that takes one second off a locally held remaining time on each tick and
 * passes the formatted text to the registered callback. When that time reaches zero, it ends the
 * record and sends OnCreditWorkDone with the record's id. GetRemainTime works the remaining time
 * out from the clock, and ends the record as well when the time has run out.
 */
using System;
using UnityEngine;

namespace Ixberex
{
    public class CreditWorkHandler
    {
        private WorkData m_Recorder;
        private System.Action<string> m_CallBack;
        private Int32 m_CancleID = -1;

        /// <summary>
        /// A record that already has an end timestamp resumes its countdown at construction.
        /// </summary>
        public CreditWorkHandler(WorkData data)
        {
            m_Recorder = data;
            if (!string.IsNullOrEmpty(data.endTimeStamp)) // is working
            {
                StartWork();
            }
        }

        /// <summary>
        /// Leaves m_Recorder null, so GetRemainTime and StartWork need a handler built with the
        /// other constructor.
        /// </summary>
        public CreditWorkHandler()
        {
        }

        /// <summary>
        /// Assigns rather than combines, so this replaces any earlier callback; CancleCallBack
        /// removes one with -=.
        /// </summary>
        public void AddCallBack(System.Action<string> callback)
        {
            m_CallBack = callback;
        }

        public void CancleCallBack(System.Action<string> callback)
        {
            m_CallBack -= callback;
        }

        public TimeSpan GetRemainTime()
        {
            // Returns a zero span when no work is running.
            if (string.IsNullOrEmpty(m_Recorder.endTimeStamp)) return new TimeSpan();
            TimeSpan ts = CustomExtensions.GetTimeFromTimestamp(m_Recorder.endTimeStamp).Subtract(System.DateTime.Now);
            if (ts.TotalSeconds <= 0) // 打工完成，数据清理
            {
                m_Recorder.EndWork();
                TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditWorkDone, m_Recorder.id);
            }
            return ts;
        }

        public void StartWork()
        {
            TimeSpan ts = GetRemainTime();
            // Cancels a countdown that is already running, so restarting never leaves two timers
            // counting down.
            if (m_CancleID > -1)
            {
                TMonoSingleton<Timer>.S.Cancel(m_CancleID);
            }
            if (ts.TotalSeconds >= 0)
            {
                m_CancleID = TMonoSingleton<Timer>.S.Post2Scale((p) =>
                {
                    // Each tick takes one second off ts, a copy read once at start, so the text
                    // follows that copy rather than the clock.
                    ts = ts.Subtract(new TimeSpan(0, 0, 1));
                    if (m_CallBack != null)
                    {
                        // The remaining seconds are truncated to whole seconds before formatting.
                        string retStr = DateFormatHelper.FormatTime((int)ts.TotalSeconds, true);
                        m_CallBack(retStr);
                    }

                    if (ts.TotalSeconds <= 0) // 打工完成
                    {
                        m_Recorder?.EndWork();
                        TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditWorkDone, m_Recorder.id);
                    }
                }, 1, (int)ts.TotalSeconds + 1);
            }
            else // update ui
            {
                TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditWorkDone, m_Recorder.id);
            }
        }
    }
}
