/*
 * Shows the player's own invite code, how many friends were invited and how many of them
 * qualified, and starts a share. On open it fills the code from local data, sets both counts to
 * zero and asks the server for the invitation record. The counts are rewritten when the record
 * event arrives, and the code again whenever user info is fetched.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    /// <summary>
    /// Invite friends: the player's invite code, how many friends were invited and qualified,
    /// and the share button.
    /// </summary>
    public class CreditInvitationPanel : AbstractPanel
    {
        [SerializeField] private Button m_BtnShare;
        [SerializeField] private Button m_BtnBack;
        [SerializeField] private Text   m_TxtInviteCode;
        [SerializeField] private Text   m_TxtInvited;
        [SerializeField] private Text   m_TxtValid;

        #region -OnUIInit 页面初始化-Start-

        protected override void OnUIInit()
        {
            m_BtnShare.onClick.AddListener(OnClickShare);
            m_BtnBack.onClick.AddListener(OnClickBack);
        }

        #endregion -OnUIInit 页面初始化-End-

        #region -OnPanelOpen 页面打开-Start-

        protected override void OnPanelOpen(params object[] args)
        {
            RegisterEvent(CreditEventID.OnCreditInviteInfoFetched, OnCreditInviteInfoFetched);
            // UpdateInviteCode doubles as this handler, so a user-info fetch that brings the code
            // fills it in while the panel is open.
            RegisterEvent(CreditEventID.OnCreditUserInfoFetched, UpdateInviteCode);

            UpdateInviteCode(0);
            m_TxtInvited.text = "已邀请好友：0人";
            m_TxtValid.text   = "达标人数：0人";
            TSingleton<CreditServerMgr>.S.GetInviteRecord();
        }

        #endregion -OnPanelOpen 页面打开-End-

        #region -UpdateXXX 更新界面事件处理-Start-

        private void UpdateInviteCode(int key, params object[] args)
        {
            string code = DataClassHandler<CreditLocalData>.data.inviteCode;
            // Without a code the label is left blank rather than showing the prefix alone.
            m_TxtInviteCode.text = string.IsNullOrEmpty(code) ? "" : $"我的邀请码:{code}";
        }

        private void OnCreditInviteInfoFetched(int key, params object[] args)
        {
            // The record arrives as the first event argument; an event without one leaves the
            // counts at what they were.
            if (args != null && args.Length > 0)
            {
                CreditHttpPortData.Get_Invitation_Record.SubData subData =
                    (CreditHttpPortData.Get_Invitation_Record.SubData)args[0];

                m_TxtInvited.text = $"已邀请好友：{subData.total}人";
                m_TxtValid.text   = $"达标人数：{subData.valid}人";
            }
        }

        #endregion -UpdateXXX 更新界面事件处理-End-

        #region -OnClickXXX 事件处理-Start-

        private void OnClickShare()
        {
            CreditMgr.S.DoShare();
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
