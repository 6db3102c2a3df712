/*
 * Fetches the "act_params" remote-config entry for a channel and exposes its entry level and
 * initial chance, which fall back to -1 and 8 until a fetch succeeds. Init starts the request. A
 * 200 reply with no error, whose envelope reports success and carries a non-empty value, has that
 * inner JSON parsed into ActParamsResponse. The parsed chance then sets the jackpot's daily
 * supply, and OnCreditRemoteConfFetched_Act is raised. Any failure is only logged, so the defaults
 * stay.
 */
using SydaTia.Game;
using Proyecto26;
using UnityEngine;
using static Ixberex.CreditRCHandler;

namespace Ixberex
{
    public class CreditRCActivityHandler : CreditRCHandler
    {
        public class ActParamsResponse
        {
            public int entry_lvl { get; set; }

            public int init_chance { get; set; }

            public string announcement { get; set; }
        }

        /// <summary>
        /// Reads -1 until FetchActParams has stored a parsed reply in m_Data.
        /// </summary>
        public int entryLvl
        {
            get
            {
                if (m_Data != null)
                {
                    return m_Data.entry_lvl;
                }
                else
                {
                    return -1;
                }
            }
        }

        public int init_chance
        {
            get
            {
                if (m_Data != null)
                {
                    return m_Data.init_chance;
                }
                // This default of 8 is the same fallback that SetInitActChance uses.
                return 8;
            }
        }

        /// <summary>
        /// Null until a successful fetch; both properties check it before reading.
        /// </summary>
        private ActParamsResponse m_Data;

        public override void Init(string channelId)
        {
            base.Init(channelId);
            FetchActParams(channelId);
        }

        private void FetchActParams(string channelId = "all")
        {
            RestClient.Request(TSingleton<CreditRemoteConfMgr>.S.GetRequestHelper_Get("act_params", channelId))
            .Then(response =>
            {
                if (response.StatusCode == 200 && string.IsNullOrEmpty(response.Error))
                {
                    var data = LitJson.JsonMapper.ToObject<RemoteConfResponse>(response.Text);
                    if (data != null && data.success && !string.IsNullOrEmpty(data.data.v))
                    {
                        m_Data = LitJson.JsonMapper.ToObject<ActParamsResponse>(data.data.v);
                        // The daily supply is set before the event is sent, so listeners see the
                        // remote chance already applied.
                        SetInitActChance(m_Data);
                        TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditRemoteConfFetched_Act);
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
            }).
            Catch(e =>
            Debug.LogError(GetType().Name + " remote conf :" + e.Message));
        }

        private void SetInitActChance(ActParamsResponse data)
        {
            // A null data falls back to 8, matching the init_chance default.
            DataClassHandler<CreditJackpotData>.data.SetDailySupply(data == null ? 8 : data.init_chance);
        }
    }
}
