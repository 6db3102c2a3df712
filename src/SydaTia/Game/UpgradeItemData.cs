using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// One buyable car level: its price and the handler that buys it.
    /// </summary>
    public class UpgradeItemData
    {
        private int m_Level;
        private UpgradeItemHandler m_Handler;

        public UpgradeItemData(int level)
        {
            m_Level = level;
            m_Handler = new UpgradeItemHandler(level);
        }

        public UpgradeItemHandler GetHandler()
        {
            return m_Handler;
        }

        /// <summary>
        /// Energy price from the upgradeItem row of the level; 0 when the level has no row.
        /// </summary>
        public BigInteger GetIntPrice()
        {
            TDUpgradeItem conf = TDUpgradeItemTable.GetLvlItem(m_Level);
            if (conf == null)
            {
                Log.w(string.Format("No upgradeItem row for level {0}", m_Level));
                return 0;
            }

            return new BigInteger(conf.price);
        }
    }
}
