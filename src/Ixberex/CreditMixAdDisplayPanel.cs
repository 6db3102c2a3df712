/*
 * Shows a full-screen native ad over a mask panel and can hold the close button locked for a
 * countdown. Opening registers for the ad-click event, places the ad from the view's layout
 * position and starts the countdown when asked. A click on the ad or on close shuts the panel, and
 * closing cancels the countdown and hides the ad.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    /// <summary>
    /// Full-screen native ad after a reward popup (GetPropertyMgr.ShowFullscreenViewAd). Opened
    /// with true on the full-screen click-rate turn: the close button then unlocks after a
    /// countdown. Clicking the ad or closing hides it.
    /// </summary>
    public class CreditMixAdDisplayPanel : AbstractPanel
    {
        private const string MIX_VIEW_NAME = "FullscreenMixView";

        [SerializeField] private AdMixViewView m_AdView;
        [SerializeField] private Button        m_BtnClose;
        [SerializeField] private Text          m_TxtClose;

        private int m_CloseTimer = -1;
        private int m_CloseDuration = 3;

        #region -OnUIInit 页面初始化-Start-

        protected override void OnUIInit()
        {
            m_BtnClose.onClick.AddListener(OnClickClose);
            // Bound once at init under a fixed view name; each opening only shows the ad.
            m_AdView.BindAdInterface(MIX_VIEW_NAME);
        }

        #endregion -OnUIInit 页面初始化-End-

        #region -OnPanelOpen 页面打开-Start-

        protected override void OnPanelOpen(params object[] args)
        {
            OpenDependPanel(EngineUI.MaskPanel);
            RegisterEvent<SDKEventID>(SDKEventID.OnMixViewViewClicked, OnAdClick);

            // The view's anchored y is negated, so a view placed at y = -120 passes 120 to ShowAd.
            var height = (int) (m_AdView.GetComponent<RectTransform>().anchoredPosition.y * -1);
            m_AdView.ShowAd(0, height, TaurusXAdSdk.Api.AdPosition.Top);

            // Clears any countdown left from an earlier opening before a new one may start.
            CancelCloseTimer();
            // Only a boolean true as the first argument locks close; no argument or any other
            // value leaves it usable at once.
            bool lockClose = args != null && args.Length > 0 && args[0] is bool && (bool)args[0];
            m_BtnClose.interactable = !lockClose;
            if (lockClose)
            {
                m_TxtClose.text = m_CloseDuration.ToString();
                m_CloseTimer = TMonoSingleton<Timer>.S.Post2Really(OnCloseTick, 1f, m_CloseDuration);
            }
            else
            {
                m_TxtClose.text = "X";
            }
        }

        #endregion -OnPanelOpen 页面打开-End-

        #region -OnClose 页面关闭-Start-

        protected override void OnClose()
        {
            base.OnClose();
            CancelCloseTimer();
            if (m_AdView != null)
            {
                m_AdView.HideAd();
            }
        }

        #endregion -OnClose 页面关闭-End-

        private void CancelCloseTimer()
        {
            // -1 marks that no timer is running, so calling this again does nothing.
            if (m_CloseTimer > 0)
            {
                TMonoSingleton<Timer>.S.Cancel(m_CloseTimer);
                m_CloseTimer = -1;
            }
        }

        private void OnCloseTick(int count)
        {
            // The remaining seconds are the duration minus the ticks so far: with 3, tick 1 shows
            // 2, and tick 3 reaches 0 and unlocks the button.
            var tick = Mathf.Max(0, m_CloseDuration - count);
            if (tick <= 0)
            {
                m_TxtClose.text = "X";
                m_BtnClose.interactable = true;
                CancelCloseTimer();
            }
            else
            {
                m_TxtClose.text = tick.ToString();
            }
        }

        #region -OnClickXXX 事件处理-Start-

        private void OnAdClick(int key, params object[] param)
        {
            CloseSelfPanel();
        }

        private void OnClickClose()
        {
            CloseSelfPanel();
        }

        #endregion -OnClickXXX 事件处理-End-
    }
}
