/*
 * Keeps one persisted completion recorder per achievement config row and a lazily built id lookup
 * over them. InitAll must run after load: it creates recorders for new config rows and rebinds
 * existing ones, building the lookup from the saved list on first use. UpdateNetData marks
 * server-reported missions complete and sends OnCreditAchievementChecked, which the achievement
 * panel uses to refresh its rows. Every recorder is given this object's dirty recorder.
 */
using System.Collections.Generic;
using SydaTia.Game;
using QuickEngine.Extensions;

namespace Ixberex
{
    public class CreditAchieveData : DataDirtyHandler
    {
        //存储
        public List<CreditAchieveRecorder> lstAchieves;

        //内存映射
        private Dictionary<int, CreditAchieveRecorder> m_DicAchieves = null;

        public void InitAll()
        {
            for (var i = 0; i < TDCreditAchievementTable.dataList.Count; i++)
            {
                var conf = TDCreditAchievementTable.dataList[i];

                if (!GetAchieveMap().ContainsKey(conf.id))
                {
                    var recorder = new CreditAchieveRecorder();
                    //必须先设置，母体
                    recorder.SetDirtyRecorder(m_Recorder);

                    // BindConf ends by calling SetDataDirty, which is why the recorder is attached
                    // on the line above first.
                    recorder.BindConf(conf);
                    GetAchieveMap().TryAddKey(recorder.id, recorder);

                    lstAchieves.Add(recorder);
                }
                else
                {
                    // An existing recorder keeps its saved progress; rebinding only refreshes
                    // config values and, if unfinished, the handler.
                    GetAchieveMap()[conf.id].BindConf(conf);
                }
            }

            SetDataDirty();
        }

        public Dictionary<int, CreditAchieveRecorder> GetAchieveMap()
        {
            if (m_DicAchieves == null)
            {
                m_DicAchieves = new Dictionary<int, CreditAchieveRecorder>();

                //容错
                if (lstAchieves == null)
                {
                    lstAchieves = new List<CreditAchieveRecorder>();
                }

                for (int i = 0; i < lstAchieves.Count; i++)
                {
                    lstAchieves[i].SetDirtyRecorder(m_Recorder);
                    // A duplicate id in the saved list makes Dictionary.Add throw here.
                    m_DicAchieves.Add(lstAchieves[i].id, lstAchieves[i]);
                }
            }

            return m_DicAchieves;
        }

        public CreditAchieveRecorder GetAchieveRecorder(int id)
        {
            if (GetAchieveMap().ContainsKey(id))
            {
                return m_DicAchieves[id];
            }

            return null;
        }

        public void UpdateNetData(List<CreditHttpPortData.Mission_Query.RecordsItem> records)
        {
            for (var i = 0; i < records.Count; i++)
            {
                var conf = TDCreditAchievementTable.GetAchievementConf(records[i].mission_id);
                if (conf != null)
                {
                    // Expects InitAll to have run so that a recorder exists for conf.id;
                    // GetAchieveRecorder returns null otherwise.
                    GetAchieveRecorder(conf.id).Complete();
                }
            }
            TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditAchievementChecked);

            SetDataDirty();
        }
    }
}
