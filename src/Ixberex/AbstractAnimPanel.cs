using DG.Tweening;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Panel that hides with a short scale-down tween: HideSelfWithAnim plays it and then calls
    /// OnPanelHideComplete, where subclasses close themselves. Opening restores the full scale.
    /// </summary>
    public class AbstractAnimPanel : AbstractPanel
    {
        private const float HIDE_DURATION = 0.2f;

        private bool m_IsHiding;

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            // A hide still running from before this open must not close the panel again.
            transform.DOKill();
            transform.localScale = Vector3.one;
            m_IsHiding = false;
        }

        protected override void OnClose()
        {
            base.OnClose();
            transform.DOKill();
            m_IsHiding = false;
        }

        protected void HideSelfWithAnim()
        {
            if (m_IsHiding)
            {
                return;
            }

            m_IsHiding = true;
            transform.DOKill();
            transform.DOScale(0f, HIDE_DURATION).OnComplete(OnPanelHideComplete);
        }

        protected virtual void OnPanelHideComplete()
        {
            m_IsHiding = false;
        }
    }
}
