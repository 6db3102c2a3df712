/*
 * Lists the withdraw records kept in local credit data over a mask panel, one cloned text row per
 * record. Rows are rebuilt from scratch on every open and destroyed on close. An empty-state label
 * shows when there are no rows.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    /// <summary>
    /// The withdraws sent so far, one line per record (a copy of the text template each).
    /// </summary>
    public class CreditPopRecordPanel : AbstractPanel
    {
        [SerializeField] private Text       m_TxtItem;
        [SerializeField] private ScrollRect m_Scroll;
        [SerializeField] private Text       m_TxtEmpty;
        [SerializeField] private Button     m_BtnClose;

        private List<GameObject> m_ObjItems = new List<GameObject>();

        #region -OnUIInit 页面初始化-Start-

        protected override void OnUIInit()
        {
            m_BtnClose.onClick.AddListener(OnClickClose);
            // The template stays hidden; only its clones are shown as rows.
            m_TxtItem.gameObject.SetActive(false);
        }

        #endregion -OnUIInit 页面初始化-End-

        #region -OnPanelOpen 页面打开-Start-

        protected override void OnPanelOpen(params object[] args)
        {
            OpenDependPanel(EngineUI.MaskPanel);
            InitItems();
        }

        protected override void OnClose()
        {
            base.OnClose();
            ClearItems();
        }

        private void InitItems()
        {
            // Clearing first keeps rows from a previous build from piling up.
            ClearItems();
            CreditWithdrawData withdrawData = DataClassHandler<CreditLocalData>.data.withdrawData;
            for (int i = 0; i < withdrawData.lstRecords.Count; i++)
            {
                // Records hold mission ids; the cash amount comes from the item with the same id,
                // if lstItems has one.
                string missionId = withdrawData.lstRecords[i];
                CreditWithdrawItemData item = withdrawData.lstItems == null ? null : withdrawData.lstItems.Find(p => p.missionId == missionId);

                var obj = Instantiate(m_TxtItem.gameObject, m_Scroll.content);
                obj.SetActive(true);
                // A record with no matching item still gets a row, naming its mission id instead
                // of the amount.
                obj.GetComponent<Text>().text = item != null ? $"提现{item.cash}元  已提交" : $"提现 {missionId}  已提交";
                m_ObjItems.Add(obj);
            }

            // Checked after the loop, so the label shows exactly when no record produced a row.
            m_TxtEmpty.gameObject.SetActive(m_ObjItems.Count == 0);
            m_TxtEmpty.text = "暂无提现记录";
        }

        private void ClearItems()
        {
            m_ObjItems.ForEach(p =>
            {
                Destroy(p);
            });
            m_ObjItems.Clear();
        }

        #endregion -OnPanelOpen 页面打开-End-

        #region -OnClickXXX 事件处理-Start-

        private void OnClickClose()
        {
            CloseSelfPanel();
        }

        #endregion -OnClickXXX 事件处理-End-

        public override BackKeyCodeResult OnBackKeyDown()
        {
            OnClickClose();
            return BackKeyCodeResult.PROCESS_AND_BLOCK;
        }
    }
}
