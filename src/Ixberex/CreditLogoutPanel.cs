using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    /// <summary>
    /// Account logout: links the logout agreement; confirming wipes the saved credit data and the
    /// account id and quits, so the next start registers a new account.
    /// </summary>
    public class CreditLogoutPanel : AbstractPanel
    {
        [SerializeField] private Button m_BtnAgreement;
        [SerializeField] private Button m_BtnConfirm;
        [SerializeField] private Button m_BtnCancel;

        #region -OnUIInit 页面初始化-Start-

        protected override void OnUIInit()
        {
            m_BtnAgreement.onClick.AddListener(OnClickAgreement);
            m_BtnConfirm.onClick.AddListener(OnClickConfirm);
            m_BtnCancel.onClick.AddListener(OnClickCancel);
        }

        #endregion -OnUIInit 页面初始化-End-

        #region -OnPanelOpen 页面打开-Start-

        protected override void OnPanelOpen(params object[] args)
        {
            OpenDependPanel(EngineUI.MaskPanel);
        }

        #endregion -OnPanelOpen 页面打开-End-

        #region -OnClickXXX 事件处理-Start-

        private void OnClickAgreement()
        {
            Application.OpenURL(CreditHttpConfig.logoutAgreement);
        }

        private void OnClickConfirm()
        {
            // ResetData keeps the account fields; without a userId the next start registers anew.
            DataClassHandler<CreditLocalData>.data.ResetData();
            DataClassHandler<CreditLocalData>.data.userId = null;
            DataClassHandler<CreditLocalData>.Save();
            Application.Quit();
        }

        private void OnClickCancel()
        {
            CloseSelfPanel();
        }

        #endregion -OnClickXXX 事件处理-End-

        public override BackKeyCodeResult OnBackKeyDown()
        {
            OnClickCancel();
            return BackKeyCodeResult.PROCESS_AND_BLOCK;
        }
    }
}
