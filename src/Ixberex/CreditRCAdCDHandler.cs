/*
 * Holds an ad cooldown, 40 by default, and replaces it with the integer stored under the
 * remote-config key given to the constructor. Init starts the fetch. No event is raised after the
 * update, so readers of adCD get the new value only on their next read.
 */
using Proyecto26;
using UnityEngine;
using static Ixberex.CreditRCHandler;

namespace Ixberex
{
    public class CreditRCAdCDHandler : CreditRCHandler
    {
        private string m_CdKey = "fullad_cd";

        private int m_AdCD = 40;

        public int adCD
        {
            get { return m_AdCD; }
        }

        /// <summary>
        /// The given key replaces the "fullad_cd" initializer before Init uses it in the request.
        /// </summary>
        public CreditRCAdCDHandler(string key)
        {
            m_CdKey = key;
        }

        public override void Init(string channelId)
        {
            base.Init(channelId);
            FetchAdCD(channelId);
        }

        private void FetchAdCD(string channelId = "all")
        {
            RestClient.Request(TSingleton<CreditRemoteConfMgr>.S.GetRequestHelper_Get(m_CdKey, channelId))
            .Then(response =>
            {
                if (response.StatusCode == 200 && string.IsNullOrEmpty(response.Error))
                {
                    var data = LitJson.JsonMapper.ToObject<RemoteConfResponse>(response.Text);
                    if (data != null && data.success && !string.IsNullOrEmpty(data.data.v))
                    {
                        // int.Parse throws on non-numeric text, so in that case m_AdCD keeps its
                        // previous value.
                        m_AdCD = int.Parse(data.data.v);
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
