/*
 * Lets the player type an inviter's code and send it to the credit server for binding. Confirm
 * only sends the request. The panel closes itself when the award event it registers on open
 * arrives, and a refusal leaves it open.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    /// <summary>
    /// Enter an inviter's code: the server binds it and awards the coins; the panel closes on the
    /// award (a refusal shows the server's message box).
    /// </summary>
    public class CreditGetInvitationPanel : AbstractPanel
    {
        [SerializeField] private InputField m_InputCode;
        [SerializeField] private Button     m_BtnConfirm;
        [SerializeField] private Button     m_BtnBack;

        #region -OnUIInit 页面初始化-Start-

        protected override void OnUIInit()
        {
            m_BtnConfirm.onClick.AddListener(OnClickConfirm);
            m_BtnBack.onClick.AddListener(OnClickBack);
        }

        #endregion -OnUIInit 页面初始化-End-

        #region -OnPanelOpen 页面打开-Start-

        protected override void OnPanelOpen(params object[] args)
        {
            RegisterEvent(CreditEventID.OnCreditInviteAward, OnCreditInviteAward);
            // Clears the code left over from the previous opening.
            m_InputCode.text = "";
        }

        #endregion -OnPanelOpen 页面打开-End-

        private void OnCreditInviteAward(int key, params object[] args)
        {
            CloseSelfPanel();
        }

        #region -OnClickXXX 事件处理-Start-

        private void OnClickConfirm()
        {
            // A null text counts as empty, and spaces around the code are dropped, so "  AB12 " is
            // sent as "AB12" and a blank entry only shows a prompt.
            string code = m_InputCode.text == null ? "" : m_InputCode.text.Trim();
            if (string.IsNullOrEmpty(code))
            {
                FloatMessage.S.ShowMsg("请输入邀请码");
                return;
            }

            // The panel stays open here; only the award event handled by OnCreditInviteAward
            // closes it.
            TSingleton<CreditServerMgr>.S.BindInviteCode(code);
        }

        private void OnClickBack()
        {
            CloseSelfPanel();
        }

        #endregion -OnClickXXX 事件处理-End-

        public override BackKeyCodeResult OnBackKeyDown()
        {
            OnClickBack();
            return BackKeyCodeResult.PROCESS_AND_BLOCK;
        }
    }
}
