/*
 * Fetches the "notice" remote-config entry and exposes its content as an array of strings split on
 * "|". Init empties the array first, so before or without a successful fetch readers get a
 * zero-length array rather than null. A successful reply stores the parsed object, replaces the
 * array when the split yields entries, and raises OnCreditRemoteConfFetched_Notice.
 */
using Proyecto26;
using System;
using UnityEngine;
using UnityEngine.Networking;
using static Ixberex.CreditRCHandler;

namespace Ixberex
{
    /// <summary>
    /// 公告远程配置
    /// </summary>
    public class CreditRCNoticeHandler : CreditRCHandler
    {
        public class NoticeParamsResponse
        {
            public string content { get; set; }
        }

        public string[] noticeStrArr
        {
            get { return m_NoticeStrArr; }
        }

        private string[] m_NoticeStrArr;
        private NoticeParamsResponse m_Data;

        public override void Init(string channelId)
        {
            base.Init(channelId);
            m_NoticeStrArr = new string[0];
            FetchParams(channelId);
        }

        /// <summary>
        /// The "bytedance" default applies only to calls without an argument; Init passes its own
        /// channelId.
        /// </summary>
        private void FetchParams(string channelId = "bytedance")
        {
            RestClient.Request(TSingleton<CreditRemoteConfMgr>.S.GetRequestHelper_Get("notice", channelId))
            .Then(response =>
            {
                if (response.StatusCode == 200 && string.IsNullOrEmpty(response.Error))
                {
                    var data = LitJson.JsonMapper.ToObject<RemoteConfResponse>(response.Text);
                    if (data != null && data.success && !string.IsNullOrEmpty(data.data.v))
                    {
                        m_Data = LitJson.JsonMapper.ToObject<NoticeParamsResponse>(data.data.v);
                        SetNoticeStrings();
                        TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditRemoteConfFetched_Notice);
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
        /// Content that splits into nothing keeps the previous array. Exceptions are logged here,
        /// so the event sent after this call still goes out. Example: "A|B" becomes {"A", "B"}.
        /// </summary>
        private void SetNoticeStrings()
        {
            try
            {
                if (m_Data == null) return;
                var list = Helper.String2ListString(m_Data.content, "|");
                if (list.Count > 0)
                {
                    m_NoticeStrArr = list.ToArray();
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError(e);
            }
        }
    }
}
