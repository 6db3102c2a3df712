/*
 * Persisted timed-work state: one WorkData per work config id, one WorkPrizeData per reward type,
 * and the id of the work in progress, or -1 when there is none. Saved lists back lazily built
 * dictionaries: each Get*Datas method builds its map from the list on first call, and the Set*Data
 * methods add to both only when the key is missing. OnDataLoadFinish makes sure every config row
 * has its entries, and SetCurrentWork, called by WorkData.StartWork, records the running work and
 * flags its reward type as busy.
 */
using System.Collections.Generic;
using SydaTia.Game;

namespace Ixberex
{
    /// <summary>
    /// 赚钱数据
    /// </summary>
    public class CreditWorkData : IDataClass
    {
        public List<WorkData> m_LstWorkData; //工作数据
        public int m_CurrentWorkDataIndex; //当前工作状态 -1，没有工作任务
        public List<WorkPrizeData> m_LstWorkPrizeData; //工作奖励类型
        private Dictionary<int, WorkPrizeData> m_DicWorkPrizeData; //工作奖励类型记录
        private Dictionary<int, WorkData> m_DicWorkData; //工作数据

        public CreditWorkData()
        {
            SetDirtyRecorder(CreditWorkInfoMgr.dataDirtyRecorder);
        }

        public override void InitWithEmptyData()
        {
            m_LstWorkData = new List<WorkData>();
            // The work map is created here, so GetWorkItemDatas won't rebuild it; the prize map
            // stays null until first use.
            m_DicWorkData = new Dictionary<int, WorkData>();
            m_LstWorkPrizeData = new List<WorkPrizeData>();
            m_CurrentWorkDataIndex = -1;
            SetDataDirty();
        }

        public override void OnDataLoadFinish()
        {
            TDCreditWorkTable.dataList.ForEach(p =>
            {
                // Works that share a reward type share one WorkPrizeData, so its flag blocks all
                // of them.
                SetWorkItemData(p.id);
                SetWorkPrizeData(p.rewardType);
            });

            if (m_LstWorkPrizeData == null)
            {
                m_LstWorkPrizeData = new List<WorkPrizeData>();
            }
            SetDataDirty();
        }

        public Dictionary<int, WorkPrizeData> GetWorkPrizeItemDatas()
        {
            if (m_DicWorkPrizeData == null)
            {
                m_DicWorkPrizeData = new Dictionary<int, WorkPrizeData>();
                //容错
                if (m_LstWorkPrizeData == null)
                {
                    m_LstWorkPrizeData = new List<WorkPrizeData>();
                }

                m_LstWorkPrizeData.ForEach(p =>
                {
                    p.SetDirtyRecorder(m_Recorder);
                    // Keyed by reward type; a duplicate type in the saved list makes Add throw.
                    m_DicWorkPrizeData.Add(p.DType, p);
                });
                SetDataDirty();
            }

            return m_DicWorkPrizeData;
        }

        public void SetWorkPrizeData(int type)
        {
            if (GetWorkPrizeItemDatas().ContainsKey(type))
            {
                return;
            }
            WorkPrizeData wpd = new WorkPrizeData();
            wpd.SetDirtyRecorder(m_Recorder);
            wpd.DType = type;
            wpd.DState = false;
            // The map is non-null here because the ContainsKey check above went through
            // GetWorkPrizeItemDatas.
            m_DicWorkPrizeData.Add(type, wpd);
            m_LstWorkPrizeData.Add(wpd);
            SetDataDirty();
        }

        public Dictionary<int, WorkData> GetWorkItemDatas()
        {
            if (m_DicWorkData == null)
            {
                m_DicWorkData = new Dictionary<int, WorkData>();
                //容错
                if (m_LstWorkData == null)
                {
                    m_LstWorkData = new List<WorkData>();
                }

                m_LstWorkData.ForEach(data =>
                {
                    data.SetDirtyRecorder(m_Recorder);
                    m_DicWorkData.Add(data.id, data);
                    // Rebinding gives each loaded item its config and a new handler.
                    data.BindConf();
                });
            }

            return m_DicWorkData;
        }

        public void SetWorkItemData(int level)
        {
            if (!GetWorkItemDatas().ContainsKey(level))
            {
                WorkData data = new WorkData();
                data.SetDirtyRecorder(m_Recorder);
                data.id = level;
                data.BindConf();
                data.SetDataDirty();
                m_LstWorkData.Add(data);
                m_DicWorkData.Add(level, data);
                SetDataDirty();
            }
        }

        public void SetCurrentWork(int index, int type)
        {
            m_CurrentWorkDataIndex = index;
            // Throws KeyNotFoundException if type has no prize entry; the flag stays true until
            // WorkData.GetReward clears it.
            GetWorkPrizeItemDatas()[type].DState = true;
            SetDataDirty();
        }
    }
}
