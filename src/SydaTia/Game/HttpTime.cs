/*
 * Tracks server UTC time in seconds. A server timestamp is stored together with the Unity unscaled
 * time at which it arrived, and later reads add the unscaled seconds elapsed since then. Until a
 * server time is set, reads use the device clock. It also converts that time to DateTime values
 * and formats dates and durations.
 */
using System;
using Ixberex;
using LitJson;
using UnityEngine;
using Object = System.Object;

namespace SydaTia.Game
{
    public class HttpTime : TSingleton<HttpTime>
    {
        float m_CurAddTime = 40;
        private long m_SUtcTimeStamps;
        private float m_SUtcTimeAdd;
        public long SUtcTimeStamps
        {
            get
            {
                // Zero means no server time has arrived yet, so the device's own UTC seconds are
                // returned instead.
                if (m_SUtcTimeStamps == 0)
                {
                    return long.Parse(this.GetUtcSTimeStamp());
                }
                // Example: server time 1000 stored at unscaled time 5.0 and read at 17.6 gives
                // 1000 + round(12.6) = 1013.
                return m_SUtcTimeStamps + Mathf.RoundToInt(Time.unscaledTime - m_SUtcTimeAdd);
            }
        }

        public void PullUtcTime()
        {
            // The values 3 and 1.2f are passed to CommonTimeGet as they are. A null or empty reply
            // leaves the current time unchanged.
            TSingleton<  CoreDataMgr>.S.CommonTimeGet((time) => {
                if (!string.IsNullOrEmpty(time))
                    this.ResetTime(time);
            },3, 1.2f);
        }

        public void ResetTime(string time)
        {
            // long.Parse throws on non-numeric text, which leaves the previous timestamp and
            // anchor in place.
            m_SUtcTimeStamps = long.Parse(time.Trim());

            // The anchor that SUtcTimeStamps subtracts from the current unscaled time to get the
            // elapsed seconds.
            m_SUtcTimeAdd = Time.unscaledTime;

            string basetext = "m_SUtcTimeStamps  = " + this.m_SUtcTimeStamps + "    localutc = " + this.GetUtcSTimeStamp();
            Log.w(string.Format("<color=black>{0}</color>", basetext));
        }

        public string TimeStamp()
        {
            return SUtcTimeStamps.ToString();
        }

        public DateTime Utc2DateTime()
        {
            DateTime dt_1970 = new DateTime(1970, 1, 1, 0, 0, 0, 0);
            return dt_1970.AddSeconds(SUtcTimeStamps); 
        }

        public DateTime LocalDataTime()
        {
            // Adds the local zone's current UTC offset: +8 hours turns 00:00 UTC into 08:00.
            TimeSpan toNow = TimeZoneInfo.Local.GetUtcOffset(DateTime.Now);
            return Utc2DateTime().AddSeconds(toNow.TotalSeconds);
        }

        public string FormatDateTime(DateTime time)
        {
            return string.Format("{0}-{1:D2}-{2:D2}", time.Year, time.Month, time.Day);
        }

        public string FormatTime(int seconds)
        {
            // Hours are dropped: 3725 seconds gives "02:05", that is, minutes within the hour and
            // seconds.
            int tempMinute = seconds % 3600 / 60;
            int tempSecond = seconds % 60;
            return string.Format("{0}:{1}",
                 tempMinute.ToString("D2"),
                 tempSecond.ToString("D2"));
        }


        public void NewDay()
        {
        }

        /// <summary>
        /// 当前时间戳
        /// </summary>
        public string GetUtcMTimeStamp()
        {
            TimeSpan ts = DateTime.Now.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, 0);
            return Convert.ToInt64(ts.TotalMilliseconds).ToString();
        }

        /// <summary>
        /// 当前时间戳
        /// </summary>
        public string GetUtcSTimeStamp()
        {
            TimeSpan ts = DateTime.Now.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, 0);
            return Convert.ToInt64(ts.TotalSeconds).ToString();
        }

        public static string FormatTimeEx(long timestamp)
        {
            // 时间格式：00:00:00:00（天:小时:分钟:秒钟）		 
            long day = timestamp / (24 * 3600);
            // Example: 90061 seconds gives "01 : 01 : 01 : 01".
            long hour = (timestamp % (24 * 3600)) / 3600;
            long minute = (timestamp % 3600) / 60;
            long second = (timestamp) % 60;

            return string.Format("{0} : {1} : {2} : {3}", day.ToString("00"), hour.ToString("00"), minute.ToString("00"), second.ToString("00"));
        }

        public void Trick()
        {

        }
    }
}
