/*
 * Shows the daily sign-in days as rows copied once from a hidden template, one for each entry of
 * TDCreditSignTable. Each open registers for the sign-in event and redraws every row by its
 * position, so a finished sign-in updates the rows.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    /// <summary>
    /// Daily sign-in: one CreditSignItemBase per sign-in day (a copy of the template each),
    /// refreshed when a sign-in is done.
    /// </summary>
    public class CreditSignPanel : AbstractPanel
    {
        [SerializeField] private CreditSignItemBase m_ItemBase;
        [SerializeField] private Transform          m_TrsItemParent;
        [SerializeField] private Button             m_BtnBack;

        /// <summary>
        /// Filled only in OnUIInit; index i is the day index given to SetView.
        /// </summary>
        private List<CreditSignItemBase> m_SignItems = new List<CreditSignItemBase>();

        #region -OnUIInit 页面初始化-Start-

        protected override void OnUIInit()
        {
            m_BtnBack.onClick.AddListener(OnClickBack);

            // The template stays hidden; each day is a copy of it.
            m_ItemBase.gameObject.SetActive(false);
            // The table count is read once here, when the panel is first built.
            for (int i = 0; i < SydaTia.Game.TDCreditSignTable.count; i++)
            {
                var obj = Instantiate(m_ItemBase.gameObject, m_TrsItemParent);
                obj.SetActive(true);
                m_SignItems.Add(obj.GetComponent<CreditSignItemBase>());
            }
        }

        #endregion -OnUIInit 页面初始化-End-

        #region -OnPanelOpen 页面打开-Start-

        protected override void OnPanelOpen(params object[] args)
        {
            OpenDependPanel(EngineUI.MaskPanel);
            RegisterEvent(CreditEventID.OnCreditDoSign, UpdateItems);
            // Draws the rows right away, before any sign-in event arrives; UpdateItems ignores the
            // key.
            UpdateItems(0);
        }

        #endregion -OnPanelOpen 页面打开-End-

        #region -UpdateXXX 更新界面事件处理-Start-

        private void UpdateItems(int key, params object[] args)
        {
            for (int i = 0; i < m_SignItems.Count; i++)
            {
                m_SignItems[i].SetView(i);
            }
        }

        #endregion -UpdateXXX 更新界面事件处理-End-

        #region -OnClickXXX 事件处理-Start-

        private void OnClickBack()
        {
            CloseSelfPanel();
        }

        #endregion -OnClickXXX 事件处理-End-

        /// <summary>
        /// The back key closes the panel the same way the back button does.
        /// </summary>
        public override BackKeyCodeResult OnBackKeyDown()
        {
            OnClickBack();
            return BackKeyCodeResult.PROCESS_AND_BLOCK;
        }
    }
}
