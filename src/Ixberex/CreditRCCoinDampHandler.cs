/*
 * Keeps a list of point thresholds for coin damping and reports the player's damping level from
 * the current points. Init seeds the thresholds from CreditDefine.CREDIT_COIN_DAMPINGS and then
 * requests "coin_damp". On success the pipe-separated integer value is passed to
 * GetCoinDampingCache, which replaces the thresholds when the list is non-empty and raises
 * OnCreditRemoteConfFetched_CoinDamp.
 */
using Proyecto26;
using System;
using UnityEngine;
using static Ixberex.CreditRCHandler;

namespace Ixberex
{
    public class CreditRCCoinDampHandler : CreditRCHandler
    {
        /// <summary>
        /// Returns the index of the first threshold that the points are below, or the array length
        /// if none is. With thresholds {100, 500}: 50 pts gives 0, 300 gives 1 and 800 gives 2.
        /// Init must run first, because the array is null until then.
        /// </summary>
        public int coinDampingLvl
        {
            get
            {
                for (int i = 0; i < m_CachedCoinDamings.Length; i++)
                {
                    if (DataClassHandler<CreditLocalData>.data.GetPts() < m_CachedCoinDamings[i])
                        return i;
                }
                return m_CachedCoinDamings.Length;
            }
        }

        private Int32[] m_CachedCoinDamings;

        public override void Init(string channelId)
        {
            base.Init(channelId);
            m_CachedCoinDamings = CreditDefine.CREDIT_COIN_DAMPINGS;
            FetchCoinDampings(channelId);
        }

        private void FetchCoinDampings(string channelId = "all")
        {
            RestClient.Request(TSingleton<CreditRemoteConfMgr>.S.GetRequestHelper_Get("coin_damp", channelId))
            .Then(response =>
            {
                if (response.StatusCode == 200 && string.IsNullOrEmpty(response.Error))
                {
                    var data = LitJson.JsonMapper.ToObject<RemoteConfResponse>(response.Text);
                    if (data != null && data.success && !string.IsNullOrEmpty(data.data.v))
                    {
                        GetCoinDampingCache(Helper.String2IntArray(data.data.v, "|"));
                    }
                }
                else
                {
                    Debug.LogError(string.Format("{0} >>> {1}", response.StatusCode, response.Error));
                }
            },
            reject =>
            {
                Debug.LogError(reject.Message);
            })
            .Catch(e =>
            Debug.LogError(GetType().Name + " remote conf :" + e.Message));
        }

        /// <summary>
        /// Replaces the cache only with a non-null, non-empty array, but raises the event either
        /// way. Listeners are therefore notified even when the defaults stay. Example: a value of
        /// "100|500" becomes {100, 500}.
        /// </summary>
        public void GetCoinDampingCache(Int32[] array)
        {
            if (array != null && array.Length > 0)
            {
                m_CachedCoinDamings = array;
            }
            TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditRemoteConfFetched_CoinDamp);
        }
    }
}
