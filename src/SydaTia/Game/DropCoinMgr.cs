using System.Collections.Generic;
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// Drops coins on the world UI for the player to tap, and counts the taps. A coin drops every
    /// DAILY_DROP_DELAY seconds while fewer than the remote drop limit lie on the board and fewer
    /// than DAILY_DROP_COUNT were tapped today.
    /// </summary>
    public class DropCoinMgr : TSingleton<DropCoinMgr>
    {
        /// <summary>
        /// Coins of one drop before the coin damping of CreditUtils.GetStagedRewardAmount.
        /// </summary>
        private const int DROP_REWARD = 50;

        private List<WorldUI_PopCoin> m_LstCoins = new List<WorldUI_PopCoin>();
        private int m_DropTimer = -1;

        public void StartDrop()
        {
            if (m_DropTimer > 0)
            {
                return;
            }
            int delay = TDCreditConstTable.GetKeyInt(CreditDefine.DAILY_DROP_DELAY);
            m_DropTimer = TMonoSingleton<Timer>.S.Post2Scale(OnDropTimer, delay > 0 ? delay : 30, -1);
        }

        private void OnDropTimer(int count)
        {
            if (WorldUIPanel.S == null
                || m_LstCoins.Count >= TSingleton<CreditRemoteConfMgr>.S.commonHandler.dropLimit
                || DataClassHandler<CreditLocalData>.data.dropBonusCount >= TDCreditConstTable.GetKeyInt(CreditDefine.DAILY_DROP_COUNT))
            {
                return;
            }
            Vector3 pos = new Vector3(RandomHelper.Range(-300, 300), RandomHelper.Range(-400, 400), 0);
            m_LstCoins.Add(WorldUIPanel.S.AllocateCoin(pos, CreditUtils.GetStagedRewardAmount(DROP_REWARD)));
        }

        /// <summary>
        /// One tapped coin counts as a drop bonus of today in the credit data.
        /// </summary>
        public void AddDropGetCount(WorldUI_PopCoin coin)
        {
            m_LstCoins.Remove(coin);
            DataClassHandler<CreditLocalData>.data.DoDropBonus();
        }
    }
}
