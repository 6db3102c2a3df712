/*
 * Tracks sign-ins by days since the first start date: DoSign bumps a counter and records the
 * current day number, which isGetDaily and isOverOneDay compare against today's day number.
 */
using System;
using UnityEngine;

namespace Ixberex
{
    public class CreditSignData : DataDirtyHandler
    {
        public string strFirstStartTime;

        //签到日期变化次数
        public int signId;

        public int passDay = -1;

        public CreditSignData()
        {
            if (string.IsNullOrEmpty(strFirstStartTime))
            {
                // A date without a time, so days are counted from that date's midnight.
                strFirstStartTime = DateTime.Now.ToLongDateString();
            }
        }

        public int GetPassDay()
        {
            var dati = DateTime.Parse(strFirstStartTime);
            TimeSpan ts1 = DateTime.Now - dati;
            return ts1.Days;
        }

        public void DoSign()
        {
            signId++;
            passDay = GetPassDay();

            SetDataDirty();
        }

        public bool isGetDaily()
        {
            return GetPassDay() <= passDay;
        }

        public bool isOverOneDay()
        {
            // Signed on day 2, today day 4: 4 - 2 = 2 > 1, so true; a gap of 1 day gives false.
            return GetPassDay() - passDay > 1;
        }

        public void ResetSignId()
        {
            signId = 0;
            SetDataDirty();
        }
    }
}
