/*
 * Creates one work item per entry in CreditWorkData, places it under the scroll content and
 * initialises it with its entry and the panel.
 */
using Ixberex;
using UnityEngine;
namespace Ixberex
{
	public class CreditWorkGroup : MonoBehaviour
	{
	    [SerializeField]
	    CreditWorkItemBase m_Prefab;
        [SerializeField]
	    Transform m_ScrollRectContent;
        private CreditWorkPanel m_Panel;

	    public void Init(CreditWorkPanel panel)
	    {
	        m_Panel = panel;
	        
	        // Registers a pool named CreditWorkItem, with both size arguments equal to the number
	        // of work entries.
	        TMonoSingleton<GameObjectPoolMgr>.S.AddPool("CreditWorkItem", m_Prefab.gameObject,
	            DataClassHandler<CreditWorkData>.data.m_LstWorkData.Count,
	            DataClassHandler<CreditWorkData>.data.m_LstWorkData.Count);
	
	        DataClassHandler<CreditWorkData>.data.m_LstWorkData.ForEach(p =>
	        {
	            var item = Instantiate(m_Prefab).GetComponent<CreditWorkItemBase>();
                // SetParent keeps the world transform, so scale, rotation and local position are
                // reset right after it.
                item.transform.SetParent(m_ScrollRectContent);
                item.transform.localScale = Vector3.one;
                item.transform.rotation = Quaternion.identity;
                item.transform.localEulerAngles = Vector3.zero;
                item.transform.localPosition = new Vector3(0, 100, 0);
                item.Init(m_Panel, p);
	        });
	    }
	}
}
