using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// Counts the dropped coins the player taps.
    /// </summary>
    public class DropCoinMgr : TSingleton<DropCoinMgr>
    {
        /// <summary>
        /// One tapped coin counts as a drop bonus of today in the credit data.
        /// </summary>
        public void AddDropGetCount(WorldUI_PopCoin coin)
        {
            DataClassHandler<CreditLocalData>.data.DoDropBonus();
        }
    }
}
