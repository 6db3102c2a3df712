using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// The pop-prize coin that GetPropertyMgr pops after a reward popup: one CreditPopPrizeItemBase
    /// shown with the coins given on open. The panel closes once the coin is hidden.
    /// </summary>
    public class CreditPopPrizePanel : AbstractPanel
    {
        [SerializeField] private CreditPopPrizeItemBase m_PrizeItem;

        protected override void OnPanelOpen(params object[] args)
        {
            m_PrizeItem.Show((int)args[0]);
        }
    }
}
