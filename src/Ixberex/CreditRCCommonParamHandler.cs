/*
 * Requests the "common_params" remote-config entry and keeps the parsed CommonParamsResponse, from
 * which it exposes ratio dampings as floats and a drop limit. Init first seeds the ratio dampings
 * from CreditDefine.CREDIT_COINRANDOM_DAMPINGS. A successful reply stores the parsed object. When
 * its pipe-separated ratio_damp list is non-empty, that list replaces the dampings, and then
 * OnCreditRemoteConfFetched_Common is raised. The coin_damp field is parsed but not read here.
 */
using Proyecto26;
using UnityEngine;
using static Ixberex.CreditRCHandler;

namespace Ixberex
{
    /// <summary>
    /// 统一的资源配置梳理
    /// </summary>
    public class CreditRCCommonParamHandler : CreditRCHandler
    {
        /// <summary>
        /// Property names must match the keys in the config value's JSON, because LitJson maps by
        /// name.
        /// </summary>
        public class CommonParamsResponse
        {
            public string coin_damp { get; set; }

            public string ratio_damp { get; set; }

            public int drop_limit { get; set; }
        }

        public float[] ratioDampings
        {
            get { return m_RatioDampings; }
        }

        /// <summary>
        /// Returns 3 until a reply has been parsed, then the remote drop_limit.
        /// </summary>
        public int dropLimit
        {
            get
            {
                if (m_Data != null)
                {
                    return m_Data.drop_limit;
                }
                return 3;
            }
        }

        /// <summary>
        /// Null before Init, then the defaults, until SetRatioDampings replaces them.
        /// </summary>
        private float[] m_RatioDampings;
        private CommonParamsResponse m_Data;

        public override void Init(string channelId)
        {
            base.Init(channelId);
            m_RatioDampings = CreditDefine.CREDIT_COINRANDOM_DAMPINGS;
            FetchParams(channelId);
        }

        private void FetchParams(string channelId = "all")
        {
            RestClient.Request(TSingleton<CreditRemoteConfMgr>.S.GetRequestHelper_Get("common_params", channelId))
            .Then(response =>
            {
                if (response.StatusCode == 200 && string.IsNullOrEmpty(response.Error))
                {
                    var data = LitJson.JsonMapper.ToObject<RemoteConfResponse>(response.Text);
                    if (data != null && data.success && !string.IsNullOrEmpty(data.data.v))
                    {
                        m_Data = LitJson.JsonMapper.ToObject<CommonParamsResponse>(data.data.v);
                        SetRatioDampings();
                        TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditRemoteConfFetched_Common);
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
        /// An empty list keeps the current dampings. A parse exception is logged here rather than
        /// escaping, so the event sent after this call still goes out. Example: "0.9|0.8|0.5"
        /// becomes {0.9, 0.8, 0.5}.
        /// </summary>
        private void SetRatioDampings()
        {
            try
            {
                if (m_Data == null) return;
                var list = Helper.String2ListFloat(m_Data.ratio_damp, "|");
                if (list.Count > 0)
                {
                    m_RatioDampings = list.ToArray();
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError(e);
            }
        }
    }
}
