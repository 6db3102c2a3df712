using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// How often one jackpot item (a TDCreditJackpotItem row) has been won, saved in
    /// CreditJackpotData.
    /// </summary>
    public class CreditDrawItemData : DataDirtyHandler
    {
        public int id;

        /// <summary>
        /// Times this item has been won.
        /// </summary>
        public int m_DrawNum;

        public void AddOneTime()
        {
            m_DrawNum++;
            SetDataDirty();
        }

        /// <summary>
        /// True once the wins have given the row's MaxAmount (Amount per win). A MaxAmount of 0
        /// means no limit.
        /// </summary>
        public bool CheckIsMax()
        {
            TDCreditJackpotItem conf = TDCreditJackpotItemTable.GetData(id);
            return conf != null && conf.maxAmount > 0 && m_DrawNum * conf.amount >= conf.maxAmount;
        }

        /// <summary>
        /// True when this item's next win is due: the row's ShotTime lists, for each win in turn,
        /// the draw count from which it is given ("3|10": the first win at draw 3, the second at
        /// draw 10).
        /// </summary>
        public bool CheckIsShotTime(int drawnCount)
        {
            TDCreditJackpotItem conf = TDCreditJackpotItemTable.GetData(id);
            if (conf == null || string.IsNullOrEmpty(conf.shotTime))
            {
                return false;
            }

            List<int> shotTimes = conf.GetShotTimeList();
            return m_DrawNum < shotTimes.Count && drawnCount >= shotTimes[m_DrawNum];
        }
    }
}
