/*
 * Holds the withdraw options, today's point ratio and the ids of past withdrawals. InitAll fills
 * the options from config only on first run and otherwise reattaches the saved ones; UpdateNetData
 * replaces them with the server's list, pricing each as ratio times cash amount. CheckLimitItems
 * closes options whose withdrawal count has reached their limit, and AddRecord reruns it after
 * each new withdrawal.
 */
using System.Collections.Generic;
using SydaTia.Game;
using Log = Ixberex.Log;

namespace Ixberex
{
    public class CreditWithdrawData : DataDirtyHandler
    {
        public int todayRatio = 10000;
        public bool hasWithdraw;
        public List<CreditWithdrawItemData> lstItems;
        public List<string> lstRecords = new List<string>();

        public void InitAll()
        {
            // Saved options are kept as they are, so config changes reach them only through
            // UpdateNetData.
            if (lstItems == null)
            {
                lstItems = new List<CreditWithdrawItemData>();
                for (var i = 0; i < TDCreditWithdrawTable.dataList.Count; i++)
                {
                    var conf = TDCreditWithdrawTable.dataList[i];
                    var recorder = new CreditWithdrawItemData();
                    
                    //必须先设置，母体
                    recorder.SetDirtyRecorder(m_Recorder);
                    recorder.cash = double.Parse(conf.cash);
                    recorder.needPt = conf.needPt;
                    
                    recorder.SetDataDirty();
                    lstItems.Add(recorder);
                }
            }
            else
            {
                lstItems.ForEach(p =>
                {
                    p.SetDirtyRecorder(m_Recorder);
                });
            }
            
            SetDataDirty();
        }

        public void UpdateNetData(int ratio, CreditHttpPortData.Get_Withdraw_Info.SubData data)
        {
            todayRatio = ratio;
            // Expects InitAll to have created lstItems; the old options are dropped entirely.
            lstItems.Clear();
            for (var i = 0; i < data.missions.Count; i++)
            {
                var recorder = new CreditWithdrawItemData();
                //必须先设置，母体
                recorder.SetDirtyRecorder(m_Recorder);
                recorder.cash = data.missions[i].amount;
                recorder.text = data.missions[i].text;
                recorder.desc = data.missions[i].description;
                // Truncated product: ratio 10000 and amount 0.5 give 5000 points.
                recorder.needPt = (int)(ratio * data.missions[i].amount);
                
                recorder.missionId = data.missions[i].id;
                recorder.limit = data.missions[i].limit;
                // Every fresh option starts open; CheckLimitItems below applies the saved records
                // to it.
                recorder.close = false;
                
                recorder.SetDataDirty();
                lstItems.Add(recorder);
            }

            CheckLimitItems();
            TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditWithdrawInfoFetched);
            SetDataDirty();
        }

        public void CheckLimitItems()
        {
            if (lstItems == null)
            {
                return;
            }
            for (var i = 0; i < lstItems.Count; i++)
            {
                // Closed options stay closed, since they are skipped here and never reopened.
                if (lstItems[i].close)
                {
                    continue;
                }

                var count = 0;
                for (var j = 0; j < lstRecords.Count; j++)
                {
                    if (lstRecords[j] == lstItems[i].missionId)
                    {
                        count++;
                    }
                }

                // A limit of 0 or -1 means no cap; with limit 2 and the mission id present twice
                // in lstRecords, the option closes.
                lstItems[i].close = lstItems[i].limit > 0 && count >= lstItems[i].limit;
                lstItems[i].SetDataDirty();
                
            }
        }

        public void AddRecord(string missionId)
        {
            // Each withdrawal adds one entry, so repeated ids count toward the limit.
            lstRecords.Add(missionId);
            CheckLimitItems();
            SetDataDirty();
        }
    }
}
