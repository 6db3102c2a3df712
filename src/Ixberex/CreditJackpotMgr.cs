/*
 * Picks the reward id for an activity jackpot draw from TDCreditJackpotItemTable, using per-item
 * saved state from DataClassHandler<CreditJackpotData>. Items whose saved data reports CheckIsMax
 * are left out of the weighting. The first item, in table order, whose CheckIsShotTime holds for
 * the current drawn count is returned at once without any random draw. Otherwise a weighted pick
 * runs over the remaining items, with a fallback to a Coin-type item.
 */
using UnityEngine;
using SydaTia.Game;
using System.Collections.Generic;
using Ixberex;

namespace Ixberex
{
    public class CreditJackpotMgr : TSingleton<CreditJackpotMgr>
    {
        /// <summary>
        /// Taken from DataClassHandler on the first call and reused afterwards.
        /// </summary>
        private CreditJackpotData m_saveData;

        /// <summary>
        /// 活动抽奖这边返回对应奖励的Key值，
        /// 对应表格：TDCreditJackpotItem
        /// </summary>
        public int GetRandomDrawId()
        {
            int returnId = -1;
            if (m_saveData == null)
            {
                m_saveData = DataClassHandler<CreditJackpotData>.data;
            }

            int count = 0;
            List<int> tmpWeights = new List<int>();
            List<int> tempWeightsId = new List<int>();
            for (int i = 0; i < SydaTia.Game.TDCreditJackpotItemTable.count; i++)
            {
                var tempItemData = SydaTia.Game.TDCreditJackpotItemTable.dataList[i];
                if (m_saveData.GetDrawItemData().ContainsKey(tempItemData.id))
                {
                    var data = m_saveData.GetDrawItemData()[tempItemData.id];
                    if (data.CheckIsMax())
                    {
                        continue;
                    }

                    if (data.CheckIsShotTime(m_saveData.m_CurrentDrawnCount))
                    {
                        return data.id;
                    }
                }

                count += tempItemData.weight;
                tmpWeights.Add(count);
                tempWeightsId.Add(tempItemData.id);
            }

            // With no eligible items the border is 0, the loop below does not run, and returnId
            // stays -1, which sends control into the fallback.
            int border = tmpWeights.Count > 0 ? RandomHelper.Range(0, tmpWeights[tmpWeights.Count - 1]) : 0;
            for (int i = 0; i < tmpWeights.Count; i++)
            {
                if (border < tmpWeights[i])
                {
                    returnId = tempWeightsId[i];
                    break;
                }
            }

            //容错处理
            //这个时候应该是已经掉满了且次数用光的时候
            if (returnId < 0 || !SydaTia.Game.TDCreditJackpotItemTable.IsContainsKey(returnId))
            {
                Log.e("error，没有找到奖励id，这边处理为返回某项金币奖励对应的id");
                // The fallback scans the table in order for the first Coin-type row. If there is
                // none, -1 is returned.
                for ( int i = 0; i < SydaTia.Game.TDCreditJackpotItemTable.count; i ++)
                {
                    if (SydaTia.Game.TDCreditJackpotItemTable.dataList[i].type == PropertyType.Coin.ToString())
                    {
                        returnId = SydaTia.Game.TDCreditJackpotItemTable.dataList[i].id;
                        break;
                    }
                }
            }

            return returnId;
        }
    }
}
