/*
 * Builds the daily-task list with one template clone per daily recorder, parented under the scroll
 * content and kept in m_ObjItems. The index i is passed so each item knows its position, and
 * UpdateItems is hooked to the reward-verified and task-checked events.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    public class CreditDailyTaskGroup : CreditTaskGroupBase
    {

        public override void InitItems(AbstractPanel panel)
        {
            panel.RegisterEvent(CreditEventID.OnCreditTaskRewardVerified, UpdateItems);
            panel.RegisterEvent(CreditEventID.OnCreditTaskChecked, UpdateItems);

            int i = 0;
            foreach (var recorder in DataClassHandler<CreditLocalData>.data.taskData.GetDailyMap().Values)
            {
                GameObject o = GameObject.Instantiate(m_ItemBase.gameObject);
                o.transform.parent = m_Scroll.content;
                o.transform.ResetTrans();
                m_ObjItems.Add(o);

                o.GetComponent<CreditTaskItemBase>().UpdateItem(panel, recorder, i);
                i++;
            }

            base.InitItems(panel);
        }
    }
}
