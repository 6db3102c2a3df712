/*
 * Collects the sign cells under this object and redraws them on init, on each withdraw-sign event
 * and on each time-tick event.
 */
using Ixberex;
using UnityEngine;
namespace Ixberex
{
	public class CreditWithdrawSignGroup : MonoBehaviour
	{
	    private CreditWithdrawSignItemBase[] m_SignViews;
	    private AbstractPanel m_HoldingPanel;
	    private int m_SignId = 0;
	
	    public void InitItems(AbstractPanel panel)
	    {
	        m_HoldingPanel = panel;
	        m_SignViews = GetComponentsInChildren<CreditWithdrawSignItemBase>();
	        panel.RegisterEvent(CreditEventID.OnCreditDoWithdrawSign, UpdateItems);
	        panel.RegisterEvent(CreditEventID.OnCreditTimeTick, UpdateItems);
	        // The key is ignored by UpdateItems, so 0 is only a placeholder argument.
	        UpdateItems(0);
	    }
	
	    private void UpdateItems(int key, params object[] args)
	    {
	        for (int i = 0; i < m_SignViews.Length; i++)
	        {
	            // Each cell gets its position in the child order as its day index.
	            m_SignViews[i].SetView(i);
	
	        }
	
	    }
	}
}
