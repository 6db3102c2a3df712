/*
 * Shows one cloned row per achievement recorder in a scroll list. Opening the panel subscribes to
 * OnCreditAchievementChecked and builds the rows, that event refreshes each row by its index, and
 * closing destroys the clones.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    public class CreditAchievementPanel : AbstractPanel
    {
        [SerializeField]
        private Text m_TxtTitle;

        [SerializeField]
        private Button m_BtnBack;

        [SerializeField]
        private CreditAchieveItemBase m_ItemBase;

        [SerializeField]
        private ScrollRect m_Scroll;

        private List<GameObject> m_ObjItems = new List<GameObject>();

        protected override void OnUIInit()
        {
            m_BtnBack.onClick.AddListener(OnClickBack);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            RegisterEvent(CreditEventID.OnCreditAchievementChecked, UpdateItems);
            InitItems();
        }

        protected override void OnClose()
        {
            base.OnClose();
            m_ObjItems.ForEach(p =>
            {
                Destroy(p);
            });
            // Clearing lets the next open rebuild the list from scratch.
            m_ObjItems.Clear();
        }

        private void InitItems()
        {
            int i = 0;
            foreach (var record in DataClassHandler<CreditLocalData>.data.achievementData.GetAchieveMap().Values)
            {
                // Rows follow the map's value order, and this index i is what UpdateItems later
                // passes back to each row.
                var obj = Instantiate(m_ItemBase.gameObject);
                obj.transform.parent = m_Scroll.content;
                obj.transform.ResetTrans(1, true);
                m_ObjItems.Add(obj);
                obj.GetComponent<CreditAchieveItemBase>().UpdateItem(this, record, i);
                i++;
            }
            // The template is hidden only after cloning, so the clones copy its active state
            // instead of starting hidden.
            m_ItemBase.gameObject.SetActive(false);
        }

        private void UpdateItems(int key, params object[] args)
        {
            for (var i = 0; i < m_ObjItems.Count; i++)
            {
                m_ObjItems[i].GetComponent<CreditAchieveItemBase>().UpdateItem(this, i);
            }
        }

        private void OnClickBack()
        {
            CloseSelfPanel();
        }
    }
}
