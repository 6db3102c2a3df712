/*
 * Tracks whole minutes of play from server time. Init fetches the start timestamp, then
 * OnGameTimeRecord refetches the time on a Timer, stores the elapsed minutes in passMin and sends
 * OnCreditTimeTick each time.
 */
using UnityEngine;

namespace Ixberex
{
    public class CreditTickMgr : TSingleton<CreditTickMgr>
    {
        int m_Timer;
        long m_StartGameTs;
        int m_PassMin;
        public int passMin
        {
            get
            {
                return m_PassMin;
            }
        }

        public void Init()
        {
            this.m_PassMin = 0;
            TSingleton<CreditServerMgr>.S.GetServerTime(() =>
            {
                m_StartGameTs = long.Parse(TSingleton<CreditServerMgr>.S.ServerTimestamp);
                StartTimeRecord();
            }, () => {
                TSingleton<FloatMessage>.S.ShowMsg("网络连接失败,请检查网络");
            });
        }

        void StartTimeRecord()
        {
            OnGameTimeRecord(0);
            m_Timer = TMonoSingleton<Timer>.S.Post2Really(OnGameTimeRecord, 60, -1);
        }

        void OnGameTimeRecord(int count)
        {
            TSingleton<CreditServerMgr>.S.GetServerTime(() =>
            {
                long currTs = long.Parse(TSingleton<CreditServerMgr>.S.ServerTimestamp);
                // Treats timestamps as seconds. The +5 rounds up near a minute boundary, so 115
                // seconds gives 120 / 60 = 2 and 110 seconds gives 1.
                m_PassMin = (int)((currTs - m_StartGameTs + 5) / 60);
            }, () => {
                TSingleton<FloatMessage>.S.ShowMsg("网络连接失败,请检查网络");
                Log.e("gaming network error");
            });
            TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditTimeTick);
        }
    }
}
