/*
 * Picks a wheel row index at random, in proportion to each row's weight in TDCreditWheelTable.
 */
using System.Collections.Generic;
using UnityEngine;
using SydaTia.Game;

namespace Ixberex
{
    public class CreditWheelMgr : TSingleton<CreditWheelMgr>
    {
        List<int> m_LstWeights;

        public void Init()
        {

        }

        public int GetRandomTarId()
        {
            // Builds the running sums once, on first use. Weights 3, 5, 2 give sums 3, 8, 10. A
            // draw of 4 is not below 3 but is below 8, so index 1 is returned; a draw not below
            // the last sum returns 0.
            if (m_LstWeights == null)
            {
                int currNum = 0;
                m_LstWeights = new List<int>();
                for (int i = 0; i < TDCreditWheelTable.count; i++)
                {
                    currNum += TDCreditWheelTable.dataList[i].weight;
                    m_LstWeights.Add(currNum);
                }
            }
            int tarNum = RandomHelper.Range(0, m_LstWeights[m_LstWeights.Count - 1]);
            for (int i = 0; i < m_LstWeights.Count; i++)
            {
                if (tarNum < m_LstWeights[i])
                {
                    return i;
                }
            }
            return 0;
        }
    }
}
