// Stands in for the ad SDK's ad display builder. Every ad is shown and rewarded at once: on the
// next frame the result callback gets (shown, rewarded, not clicked, placement id), and for ads
// other than the rewarded placement the project's common ad callback runs (GameExtensions.PlayAd
// counts the rewarded ones itself).
using System;
using UnityEngine;

namespace Ixberex
{
    public class AdDisplayer
    {
        private Action<bool, bool, bool, string> m_OnAdShowResult;
        private bool m_ForceShow;
        private string m_PlacementId = "";

        public static AdDisplayer Builder()
        {
            return new AdDisplayer();
        }

        public AdDisplayer SetOnAdShowResultCallback(Action<bool, bool, bool, string> callback)
        {
            m_OnAdShowResult = callback;
            return this;
        }

        public AdDisplayer SetForceShow(bool forceShow)
        {
            m_ForceShow = forceShow;
            return this;
        }

        public AdDisplayer SetPlacementID(string placementId)
        {
            m_PlacementId = placementId ?? "";
            return this;
        }

        public void Show(string tag)
        {
            Debug.Log(string.Format("[SDK stand-in: ads] ad shown and rewarded: tag={0} placement={1} force={2}",
                tag, m_PlacementId, m_ForceShow));

            Action<bool, bool, bool, string> callback = m_OnAdShowResult;
            string placementId = m_PlacementId;
            TMonoSingleton<Timer>.S.Post2Really(count =>
            {
                if (callback != null)
                {
                    callback(true, true, false, placementId);
                }
                if (placementId != "MainReward")
                {
                    CustomExtensions.InvokeAdCommonCallback();
                }
            }, 0f, 1);
        }
    }
}
