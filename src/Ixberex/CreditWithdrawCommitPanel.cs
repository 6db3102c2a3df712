/*
 * Collects a name and ID number for a withdrawal and submits them. The opener passes a mission id
 * and a coin amount. The withdraw button requires both inputs to be filled, shows the
 * server-connect panel with the coin amount, then sends the request tagged with the app name and
 * user id.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Ixberex
{
    public class CreditWithdrawCommitPanel : AbstractPanel
    {
        [SerializeField] private Button     m_BtnWithdraw;
        [SerializeField] private Button     m_BtnBack;
        [SerializeField] private InputField m_InputName;
        [SerializeField] private InputField m_InputID;

        private string m_MissionId;
        private int    m_NeedCoin;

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
            // args[0] becomes the mission id and args[1] must be a boxed int, or the cast throws;
            // when args is shorter, each field keeps the value it already held.
            if (args != null && args.Length > 0) m_MissionId = args[0].ToString();
            if (args != null && args.Length > 1) m_NeedCoin  = (int)args[1];

            DataAnalysisMgr.S.CustomEvent("withdraw_OpenCommitPanel");
        }


        #endregion -OnPanelOpen 页面打开-Start-

        #region -OnClickXXX 事件处理-Start-
        
        

        /// <summary>
        /// 点击关闭
        /// </summary>
        private void OnClickBack()
        {
            DataAnalysisMgr.S.CustomEvent("withdraw_CloseCommitPanel");
            CloseSelfPanel();
        }

        private void OnClickWithdraw()
        {
            if (string.IsNullOrEmpty(this.m_InputName.text) || string.IsNullOrEmpty(m_InputID.text))
            {
                FloatMessage.S.ShowMsg("姓名或身份证号不能为空");
                return;
            }
            // The connect panel is opened before the request is sent.
            UIMgr.S.OpenTopPanel<CreditUI>(CreditUI.CreditServerConnectPanel, null, m_NeedCoin);
            CreditServerMgr.S.WithdrawRequest(m_MissionId, m_InputName.text, m_InputID.text, Application.productName, $"提现活动_{DataClassHandler<CreditLocalData>.data.userId}");
        }

        #endregion -OnClickXXX 事件处理-Start-
    }
}
