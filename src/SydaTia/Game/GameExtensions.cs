/*
 * Static game helpers. They check whether ads are ready and play rewarded ads through AdsMgr. They
 * also send a share event, build mask image names, compute a signed angle between two vectors, and
 * turn a float into a reduced fraction.
 */
using System;
using UnityEngine;
using Ixberex;
using LitJson;

namespace SydaTia.Game
{
    public static class GameExtensions
    {
        /// <summary>
        /// 是否有视频广告
        /// </summary>
        public static bool IsAdReady(string adInterface)
        {
            if ((TSingleton<AdsMgr>.S.GetAdInterface(adInterface) == null) || !TSingleton<AdsMgr>.S.GetAdInterface(adInterface).isAdReady)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 是否有视频广告
        /// </summary>
        public static bool IsMixViewAdReady(string adPlacement)
        {
            AdPlacement curAd = TSingleton<AdsMgr>.S.GetAdPlacement(adPlacement);
            AdInterface mixViewAd = TSingleton<AdsMgr>.S.GetAdInterfaceByPlacementID(adPlacement, 0);

            // A placement that exists but is outside its allowed show time blocks the ad, even
            // when the interface is loaded; a missing placement does not block it.
            if (curAd != null && !curAd.IsTimeShowAble())
            {
                return false;
            }

            if (mixViewAd != null && mixViewAd.isAdReady)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 分享游戏
        /// </summary>
        public static void ShareGame()
        {
            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent(Define.EVT_SHARE, null);
            TSingleton<SocialMgr>.S.ShareTextWithURL("Let's play!", "Such a Funny Game!", "https://play.google.com/");
        }

        public static string GetMaskImg(string name)
        {
            // For example, "coin" becomes "coin_h".
            return $"{name}_h";
        }

        public static float AngleSigned(Vector3 v1, Vector3 v2, Vector3 n)
        {
            // Atan2 of the cross product projected on n and of the dot product gives an angle in
            // degrees within -180..180. The angle is positive when Cross(v1, v2) points along n.
            return Mathf.Atan2(
                Vector3.Dot(n, Vector3.Cross(v1, v2)),
                Vector3.Dot(v1, v2)) * Mathf.Rad2Deg;
        }

        /// <summary>
        /// Counts consecutive PlayAd calls that found no ad ready; finding a ready ad resets it to
        /// zero.
        /// </summary>
        static int m_AdNotRewardCount = 0;
        public static void PlayAd(string tag, Action<bool> callBack, string inter = "Reward0")
        {
            if (IsAdReady(inter))
            {
                m_AdNotRewardCount = 0;
                AdDisplayer.Builder()
                    .SetOnAdShowResultCallback((isShowSuccess, isRewardSuccess, isClickAd, rewardID) =>
                    {
                // The callback and the credit task trigger fire only when the ad both showed and
                // granted its reward; callBack receives whether the ad was clicked.
                if (isShowSuccess && isRewardSuccess)
                {
                    callBack?.Invoke(isClickAd);
                    TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditTaskTrigger, CreditTaskType.CheckAdShow);
                }
            })
            .SetForceShow(true)
            .SetPlacementID(Define.AD_PLACEMENT_REWARD)
            .Show(tag);
            }
            else
            {
                m_AdNotRewardCount++;
                // After 15 consecutive misses, the NoAdsWarning text replaces the plain NoAds
                // message.
                if(m_AdNotRewardCount >= 15)
                {
                    TSingleton<FloatMessage>.S.ShowMsg(TDLanguageTable.Get("NoAdsWarning"));
                }
                else
                {
                    TSingleton<FloatMessage>.S.ShowMsg(TDLanguageTable.Get("NoAds"));
                }
            }
           
        }

        public static string[] dicimalToFraction(float inNum)
        {
            // The invariant culture keeps '.' as the separator. A value with no fractional part,
            // such as 3, returns {"3", "1"}.
            string[] ss = inNum.ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.');

            if (ss.Length < 2) {
                return new string[] { ss[0], "1" };
            }

            int a = ss[1].Length;
            // Scales the value by 10 to the power of its decimal digit count, then divides both
            // parts by a gcd found through repeated subtraction. For example, 0.75 gives 75/100,
            // the gcd is 25, and the result is {"3", "4"}.
            int b = Convert.ToInt32(Math.Pow(10, a));
            int c = Convert.ToInt32(inNum * b);
            // Abs keeps the subtraction loop positive and leaves the sign on the numerator: -0.5
            // gives {"-1", "2"}.
            int gcdnum = Math.Abs(c);
            int dac = b;
            while (gcdnum != dac) {
                if (gcdnum > dac) {
                    gcdnum = gcdnum - dac;
                }
                else {
                    dac = dac - gcdnum;
                }
            }
            c = c / gcdnum;
            b = b / gcdnum;

            return new string[] { c.ToString(),b.ToString() };

        }
    }
}
