/*
 * Chooses and pays out drops for the golden egg and the draw. GetRandomTarId picks a row of
 * TDCreditDrawRuleTable by weight, skips rows whose local draw record is limited, and records the
 * pick. GetDrawReward then counts the draw, submits the row's amount under the egg mission and
 * sends the completion and task-check events. GetBreakReward works on its own and sizes the
 * egg-break coin reward from the remote damping level.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// 掉落管理器
    /// </summary>
    public class CreditDrawMgr : TSingleton<CreditDrawMgr>
    {
        /// <summary>
        /// Running totals of the table weights. They are built on first use and kept for the
        /// singleton's life, so later changes to the table are not seen.
        /// </summary>
        private List<int> m_LstWeights;

        public void Init()
        {
        }

        /// <summary>
        /// 返回ID在SydaTia.Game.TDCreditDrawRule里
        /// </summary>
        public int GetRandomTarId()
        {
            if (m_LstWeights == null)
            {
                int count = 0;
                m_LstWeights = new List<int>();
                for (int i = 0; i < SydaTia.Game.TDCreditDrawRuleTable.count; i++)
                {
                    count += SydaTia.Game.TDCreditDrawRuleTable.dataList[i].weight;
                    m_LstWeights.Add(count);
                }
            }

            // 随机一个border，去查找权重index
            int border = RandomHelper.Range(0, m_LstWeights[m_LstWeights.Count - 1]);
            // Weighted pick: with weights 5, 3 and 2 the totals are 5, 8 and 10, and a border of 6
            // lands on index 1, the first total above it. A limited row restarts the whole pick by
            // recursion instead of moving on to the next row.
            for (int i = 0; i < m_LstWeights.Count; i++)
            {
                if (border < m_LstWeights[i])
                {
                    // The table row index also serves as the draw record key.
                    var tmpData = DataClassHandler<CreditLocalData>.data.drawData.GetRecord(i);
                    if (tmpData == null || tmpData.limited == false)
                    {
                        DataClassHandler<CreditLocalData>.data.drawData.AddDrawRecord(i);
                        return i;
                    }
                    else
                    {
                        // 数量达到上限时，继续随机
                        return GetRandomTarId();
                    }
                }
            }

            // Reached only when no running total exceeds the border.
            return 0;
        }

        /// <summary>
        /// 获得id为的掉落物奖励, 这是金蛋和抽奖里的掉落
        /// </summary>
        /// <param name="id"></param>
        public void GetDrawReward(int id)
        {
            var data = SydaTia.Game.TDCreditDrawRuleTable.GetData(id);
            if (data == null)
            {
                return;
            }
            DataClassHandler<CreditLocalData>.data.drawData.AddDailyCount();
            TSingleton<CreditServerMgr>.S.MissionSubmit(CreditUtils.GetStagedMissionId(CreditDefine.MISSION_EGG), data.amount);
            TSingleton<EventSystem>.S.Send(CreditEventID.OnDrawComplete);
            TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditTaskTrigger, CreditTaskType.CheckDrawCount);
        }

        /// <summary>
        /// 金蛋破碎时的随机奖励
        /// </summary>
        public int GetBreakReward()
        {
            int lvl = TSingleton<CreditRemoteConfMgr>.S.coinDampingHandler.coinDampingLvl;
            int max = 0;
            int[] rewards = CreditDefine.CREDIT_BREAK_EGG_REWARD;
            if (lvl > rewards.Length - 1)
            {
                max = rewards[rewards.Length - 1];
            }
            else
            {
                max = rewards[lvl];
            }
            // Example: level 1 gives a bound of 40, and UnityEngine.Random.Range(20, 40) returns
            // 20 to 39 because the int overload excludes its upper bound. Level 9 is clamped to a
            // bound of 10 and yields 5 to 9.
            return UnityEngine.Random.Range(max / 2, max);
        }
    }
}
