/*
 * Shows the invite step of a withdrawal. On open it requests the invite record, shows the rule
 * built from remote config, and starts with the button in invite mode. When the record arrives it
 * shows the total and qualified invites and, if both reach the required count, switches the button
 * to withdraw mode. Pressing the button closes this panel and either opens the commit panel or
 * also closes the withdraw panel.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Ixberex
{
    public class CreditWithdrawConfirmPanel : AbstractPanel
    {
        [SerializeField] private Text   m_TxtRule;
        [SerializeField] private Text   m_TxtInvited;
        [SerializeField] private Text   m_TxtOK;
        [SerializeField] private Button m_BtnWithdraw;
        [SerializeField] private Button m_BtnBack;
        [SerializeField] private Text   m_TxtButton;

        private string m_MissionId;
        private bool   m_CanWithdraw;

        #region -OnUIInit 页面初始化-Start-

        protected override void OnUIInit()
        {
            m_BtnWithdraw.onClick.AddListener(OnClickWithdraw);
            m_BtnBack.onClick.AddListener(OnClickBack);
        }

        #endregion -OnUIInit 页面初始化-Start-
        #region -OnPanelOpen 页面打开-Start-

        protected override void OnPanelOpen(params object[] args)
        {
            OpenDependPanel(EngineUI.MaskPanel);

            RegisterEvent(CreditEventID.OnCreditInviteInfoFetched, OnCreditInviteInfoFetched);

            CreditServerMgr.S.GetInviteRecord();

            // Defaults are reset on every open so an earlier qualified result does not carry over;
            // only the fetched record sets m_CanWithdraw to true.
            m_CanWithdraw  = false;
            m_TxtRule.text = $"最后一步：邀请{CreditRemoteConfMgr.S.invitationHandler.inviteCountNeed}位好友且每位好友在游戏中获得{CreditRemoteConfMgr.S.invitationHandler.inviteCoinNeed}金币即可提现";
            m_TxtButton.text = "去邀请";
            
            if (args != null && args.Length > 0) m_MissionId = args[0].ToString();
        }

        #endregion -OnPanelOpen 页面打开-Start-

        #region -OnClickXXX 事件处理-Start-

        /// <summary>
        /// 点击关闭
        /// </summary>
        private void OnClickBack()
        {
            CloseSelfPanel();
        }

        #region -OnClickWithdraw 点击提现-Start-

        private void OnClickWithdraw()
        {
            if (m_CanWithdraw)
            {
                CloseSelfPanel();
                // Only the mission id is passed, so the commit panel's coin amount is not set on
                // this path.
                UIMgr.S.OpenTopPanel<CreditUI>(CreditUI.CreditWithdrawCommitPanel, null, m_MissionId);
            }
            else
            {
                CloseSelfPanel();
                // Without enough invites, both this panel and the withdraw panel are closed.
                UIMgr.S.ClosePanelAsUIID<CreditUI>(CreditUI.CreditWithdrawPanel);
            }
        }

        #endregion -OnClickWithdraw 点击提现-End-

        #endregion -OnClickXXX 事件处理-Start-
        #region -OnCreditInviteInfoFetched 请求邀请信息回调

        private void OnCreditInviteInfoFetched(int key, params object[] args)
        {
            if (args != null && args.Length > 0)
            {
                CreditHttpPortData.Get_Invitation_Record.SubData subData =
                    (CreditHttpPortData.Get_Invitation_Record.SubData)args[0];

                m_TxtInvited.text = $"已邀请好友：{subData.total}人";
                m_TxtOK.text      = $"达标人数：{subData.valid}人";
                // Both counts must reach inviteCountNeed; with a need of 3, a total of 5 and valid
                // 2 keeps the invite button.
                if (subData.total >= CreditRemoteConfMgr.S.invitationHandler.inviteCountNeed &&
                    subData.valid >= CreditRemoteConfMgr.S.invitationHandler.inviteCountNeed)
                {
                    m_TxtButton.text = "立即提现";
                    m_CanWithdraw = true;
                }
            }
        }

        #endregion
    }
}
