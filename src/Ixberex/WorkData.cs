/*
 * One timed work job and its states: StartWork sets the end time and marks the job running,
 * EndWork marks it finished and awaiting a reward, and GetReward pays out and clears the pending
 * state. Starting is blocked while any job runs or while this job or its reward type still holds
 * an unclaimed reward. State is shared through CreditWorkData's current id and the reward type's
 * WorkPrizeData flag.
 */
using System;
using SydaTia.Game;
using UnityEngine;

namespace Ixberex
{
    public class WorkData : DataDirtyHandler
    {
        public int id;
        public string protID;
        public string endTimeStamp;
        public bool isStart; //是否开始赚钱
        public bool isEnd; //是否到达了可领取状态
        public bool isReward; //是否领取过工作奖励
        private int ptNum;
        private TDCreditWork m_Conf;
        private DateTime m_EndDt;
        private CreditWorkHandler m_Handler;

        public TDCreditWork Conf
        {
            get { return m_Conf; }
        }

        public CreditWorkHandler Handler
        {
            get { return m_Handler; }
        }

        public int PtNum
        {
            get { return ptNum; }
            set
            {
                ptNum = value;
                SetDataDirty();
            }
        }

        /// <summary>
        /// 绑定配置
        /// </summary>
        public void BindConf()
        {
            m_Conf = TDCreditWorkTable.GetData(id);
            m_Handler = new CreditWorkHandler(this);
            protID = m_Conf.serverId;
            // A nonzero ptNum is kept; only zero takes the config value.
            if (ptNum == 0)
            {
                PtNum = m_Conf.ptNum;
            }
            SetDataDirty();
        }

        public void StartWork()
        {
            if (DataClassHandler<CreditWorkData>.data.m_CurrentWorkDataIndex != -1)
            {
                TSingleton<FloatMessage>.S.ShowMsg("已经在挣钱中了");
                return;
            }
            
            // The prize flag is set by StartWork and cleared only by GetReward, so a finished but
            // unclaimed job blocks every job of its reward type.
            if ((isEnd && !isReward) || DataClassHandler<CreditWorkData>.data.GetWorkPrizeItemDatas()[Conf.rewardType].DState)
            {
                TSingleton<FloatMessage>.S.ShowMsg("请先领取工作奖励");
                return;
            }

            // Appending "000" scales the timestamp by a thousand as text.
            endTimeStamp = (DateTime.Now.AddMinutes(m_Conf.workTime)).GetTimeStamp() + "000";
            isEnd = false;
            isReward = false;
            isStart = true;
            DataClassHandler<CreditWorkData>.data.SetCurrentWork(id, m_Conf.rewardType);
            m_Handler.StartWork();
            TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditWorkStart, id);

            SetDataDirty();
        }

        public void EndWork()
        {
            endTimeStamp = "";
            isEnd = true;
            isReward = false;
            isStart = false;
            // Freeing the current id lets another job start, but the prize flag stays set until
            // GetReward.
            DataClassHandler<CreditWorkData>.data.m_CurrentWorkDataIndex = -1;
            SetDataDirty();
            TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditWorkDone, id);
        }

        public bool GetReward()
        {
            if (!isEnd)
            {
                return false;
            }
            
            if (!string.IsNullOrEmpty(protID))
            {
                // A job with a server id claims through the same OnCreditTaskRewardGet event that
                // task recorders use; any other job shows the local reward panel worth curProfit
                // times PtNum.
                TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditTaskRewardGet, protID);
            }
            else
            {
                TMonoSingleton<UIMgr>.S.OpenTopPanel<CreditUI>(CreditUI.GetPropertyPanel, null,
                PropertyType.GameTokenWork, (TSingleton<MergeMgr>.S.curProfit * PtNum).ToString(), true);
            }

            isReward = true;
            // isEnd stays true, but with isReward set the job can be started again.
            DataClassHandler<CreditWorkData>.data.GetWorkPrizeItemDatas()[Conf.rewardType].DState = false;
            SetDataDirty();

            return true;
        }
    }
}
