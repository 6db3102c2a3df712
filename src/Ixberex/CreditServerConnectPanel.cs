using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    /// <summary>
    /// Shown while a withdraw request is on its way. Success closes it with the withdraw panels;
    /// a refusal (the server's message box) or no answer in time closes it alone.
    /// </summary>
    public class CreditServerConnectPanel : AbstractPanel
    {
        // The withdraw request waits 5 s, retries once after 3 s, then waits 5 s again.
        private const float WAIT_TIMEOUT = 15f;

        [SerializeField] private Text m_TxtWait;

        private int  m_TimeoutTimer = -1;
        private bool m_PopWasOpen;

        #region -OnPanelOpen 页面打开-Start-

        protected override void OnPanelOpen(params object[] args)
        {
            OpenDependPanel(EngineUI.MaskPanel);
            RegisterEvent(CreditEventID.OnCreditWithdrawProgressed, OnCreditWithdrawProgressed);

            int needCoin = args != null && args.Length > 0 && args[0] is int ? (int)args[0] : 0;
            m_TxtWait.text = needCoin > 0 ? $"正在提交提现申请({needCoin}金币),请稍候..." : "正在连接服务器,请稍候...";

            m_PopWasOpen = UIMgr.S.FindPanel<CreditUI>(CreditUI.CreditCommonPopPanel) != null;
            CancelTimeout();
            m_TimeoutTimer = TMonoSingleton<Timer>.S.Post2Really(OnTimeout, WAIT_TIMEOUT);
        }

        #endregion -OnPanelOpen 页面打开-End-

        #region -OnClose 页面关闭-Start-

        protected override void OnClose()
        {
            base.OnClose();
            CancelTimeout();
        }

        #endregion -OnClose 页面关闭-End-

        private void Update()
        {
            // CreditServerMgr answers a refused withdraw with the message box.
            bool popOpen = UIMgr.S.FindPanel<CreditUI>(CreditUI.CreditCommonPopPanel) != null;
            if (popOpen && !m_PopWasOpen)
            {
                CloseSelfPanel();
                return;
            }
            m_PopWasOpen = popOpen;
        }

        private void CancelTimeout()
        {
            if (m_TimeoutTimer > 0)
            {
                TMonoSingleton<Timer>.S.Cancel(m_TimeoutTimer);
                m_TimeoutTimer = -1;
            }
        }

        private void OnTimeout(int count)
        {
            m_TimeoutTimer = -1;
            FloatMessage.S.ShowMsg("网络连接失败,请检查网络");
            CloseSelfPanel();
        }

        private void OnCreditWithdrawProgressed(int key, params object[] args)
        {
            UIMgr.S.ClosePanelAsUIID<CreditUI>(CreditUI.CreditWithdrawCommitPanel);
            UIMgr.S.ClosePanelAsUIID<CreditUI>(CreditUI.CreditWithdrawPanel);
            FloatMessage.S.ShowMsg("提现申请成功,请耐心等待到账");
            CloseSelfPanel();
        }
    }
}
