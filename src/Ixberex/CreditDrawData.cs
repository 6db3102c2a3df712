using System.Collections.Generic;
using SydaTia.Game;

namespace Ixberex
{
    /// <summary>
    /// Today's drop draws (golden egg and lucky draw), saved in CreditLocalData: how many were
    /// given, how many eggs were broken and how often each TDCreditDrawRule row came up.
    /// </summary>
    public class CreditDrawData : DataDirtyHandler
    {
        public int dailyCount;

        public int breakCount;

        public List<CreditDrawRecord> lstRecords = new List<CreditDrawRecord>();

        public void AddDailyCount()
        {
            dailyCount++;
            SetDataDirty();
        }

        public void AddBreakCount()
        {
            breakCount++;
            SetDataDirty();
        }

        /// <summary>
        /// Counts one hit of the draw-rule row at index (its place in the table); the row is
        /// limited for the rest of the day once it reaches its LimitCount (0 means no limit).
        /// </summary>
        public void AddDrawRecord(int index)
        {
            CreditDrawRecord record = GetRecord(index);
            if (record == null)
            {
                record = new CreditDrawRecord();
                record.index = index;
                lstRecords.Add(record);
            }

            record.count++;
            int limitCount = index < TDCreditDrawRuleTable.dataList.Count ? TDCreditDrawRuleTable.dataList[index].limitCount : 0;
            record.limited = limitCount > 0 && record.count >= limitCount;
            SetDataDirty();
        }

        /// <summary>
        /// The record of the draw-rule row at index, or null when it has not come up today.
        /// </summary>
        public CreditDrawRecord GetRecord(int index)
        {
            if (lstRecords == null)
            {
                lstRecords = new List<CreditDrawRecord>();
            }

            return lstRecords.Find(p => p.index == index);
        }

        public void ResetDaily()
        {
            dailyCount = 0;
            breakCount = 0;
            lstRecords = new List<CreditDrawRecord>();
            SetDataDirty();
        }
    }
}
