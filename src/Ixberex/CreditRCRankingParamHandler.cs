/*
 * Supplies ranking rows built from the "rank_params" remote-config entry and falls back to the
 * last reply saved in PlayerPrefs. A successful fetch saves the raw response text under
 * "remote_conf_rankingusers" and parses the f_users list. It then rebuilds the
 * CreditRankPanel.RankData list through ExtractParams and raises
 * OnCreditRemoteConfFetched_Ranking. GetRankDatas returns the built list. If no rows exist yet, it
 * first parses the saved text the same way, so the result is still null when neither source yields
 * users.
 */
using Proyecto26;
using System;
using System.Collections.Generic;
using UnityEngine;
using static Ixberex.CreditRCHandler;

namespace Ixberex
{
    /// <summary>
    ///  排行榜 远程配置
    /// </summary>
    public class CreditRCRankingParamHandler : CreditRCHandler
    {
        public class RankParamsResponse
        {
            public List<RankUserItem> f_users { get; set; }
        }

        public class RankUserItem
        {
            public string name { get; set; }

            public string coins { get; set; }
        }

        /// <summary>
        /// Null until ExtractParams first builds rows; GetRankDatas uses that null to decide
        /// whether to load the saved copy.
        /// </summary>
        private List<CreditRankPanel.RankData> m_LstRankDatas;
        private RankParamsResponse m_Data;

        public override void Init(string channelId)
        {
            base.Init(channelId);
            FetchParams(channelId);
        }

        private void FetchParams(string channelId = "all")
        {
            RestClient.Request(TSingleton<CreditRemoteConfMgr>.S.GetRequestHelper_Get("rank_params", channelId))
            .Then(response =>
            {
                if (response.StatusCode == 200 && string.IsNullOrEmpty(response.Error))
                {
                    var data = LitJson.JsonMapper.ToObject<RemoteConfResponse>(response.Text);
                    if (data != null && data.success && !string.IsNullOrEmpty(data.data.v))
                    {
                        // The whole envelope is saved, not just data.v, so GetRankDatas can later
                        // apply the same success and non-empty checks to it.
                        PlayerPrefs.SetString("remote_conf_rankingusers", response.Text);
                        m_Data = LitJson.JsonMapper.ToObject<RankParamsResponse>(data.data.v);
                        ExtractParams();
                        TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditRemoteConfFetched_Ranking);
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

        // 排行榜数据处理
        public void ExtractParams()
        {
            try
            {
                // Returns early with no data or an empty user list, which keeps any earlier rows.
                // A null f_users throws NullReferenceException, and the catch logs it.
                if (m_Data == null || m_Data.f_users.Count == 0) return;
                // Clearing the existing list means a list already returned by GetRankDatas is
                // refilled in place with the new rows.
                if (m_LstRankDatas == null)
                    m_LstRankDatas = new List<CreditRankPanel.RankData>();
                else
                    m_LstRankDatas.Clear();

                m_Data.f_users.ForEach(p =>
                {
                    // Name and coins are passed as the received strings, with an empty string as
                    // the third argument.
                    m_LstRankDatas.Add(new CreditRankPanel.RankData(p.name, p.coins, ""));
                });
            }
            catch (System.Exception e)
            {
                Debug.LogError(e);
            }
        }

        public List<CreditRankPanel.RankData> GetRankDatas()
        {
            // Reached whenever no rows have been built, either because no fetch has succeeded yet
            // or because every parsed user list was empty.
            if (m_LstRankDatas == null)
            {
                // 离线时 尝试加载本地关闭前的数据
                var cachedRankingData = PlayerPrefs.GetString("remote_conf_rankingusers", "");
                if (!string.IsNullOrEmpty(cachedRankingData))
                {
                    var data = LitJson.JsonMapper.ToObject<RemoteConfResponse>(cachedRankingData);
                    if (data != null && data.success && !string.IsNullOrEmpty(data.data.v))
                    {
                        m_Data = LitJson.JsonMapper.ToObject<RankParamsResponse>(data.data.v);
                        ExtractParams();
                    }
                }
            }
            return m_LstRankDatas;
        }
    }
}
