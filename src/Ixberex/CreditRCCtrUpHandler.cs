/*
 * Holds a start value and a duration, 4 and 6 by default, read from the remote-config key passed
 * to the constructor. Init starts the fetch. A successful reply whose value splits on "|" into at
 * least two integers overwrites both. No event is raised, so readers pick up the new values on
 * their next access.
 */
using Proyecto26;
using UnityEngine;
using static Ixberex.CreditRCHandler;

namespace Ixberex
{
    public class CreditRCCtrUpHandler : CreditRCHandler
    {
        private string m_CtrUpKey = "ctrup_frequency";

        private int m_CtrUpStart = 4;
        private int m_CtrUpDuration = 6;

        public int ctrUpStart
        {
            get { return m_CtrUpStart; }
        }

        public int ctrUpDuration
        {
            get { return m_CtrUpDuration; }
        }

        /// <summary>
        /// The given key replaces the "ctrup_frequency" initializer used in the request.
        /// </summary>
        public CreditRCCtrUpHandler(string key)
        {
            m_CtrUpKey = key;
        }
        public override void Init(string channelId)
        {
            base.Init(channelId);
            FetchCTRFrequency(channelId);
        }

        private void FetchCTRFrequency(string channelId = "all")
        {
            RestClient.Request(TSingleton<CreditRemoteConfMgr>.S.GetRequestHelper_Get(m_CtrUpKey, channelId))
            .Then(response =>
            {
                if (response.StatusCode == 200 && string.IsNullOrEmpty(response.Error))
                {
                    var data = LitJson.JsonMapper.ToObject<RemoteConfResponse>(response.Text);
                    if (data != null && data.success && !string.IsNullOrEmpty(data.data.v))
                    {
                        var val = Helper.String2ListInt(data.data.v, "|");
                        // The value lists duration first, then start: "6|4" sets m_CtrUpDuration
                        // to 6 and m_CtrUpStart to 4. Entries after the second are ignored, and a
                        // single entry changes nothing.
                        if (val.Count > 1)
                        {
                            m_CtrUpDuration = val[0];
                            m_CtrUpStart = val[1];
                        }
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
    }
}
