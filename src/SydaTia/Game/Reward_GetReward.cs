/*
 * Describes the mission submit request, which uses the same path as
 * CreditHttpApiPath.MISSION_SUBMIT. DataSend fields default to their own names as strings.
 * DataReceive carries the coin and cash deltas, the running totals and the remaining count
 * returned by the server. Reward_GetRewardDouble replies with the same six fields.
 */
using System.Collections.Generic;

namespace SydaTia.Game
{
    public class Reward_GetReward
    {
        public const string Port_Name = "/mission/api/v1/submit";

        public const string Port_REQUEST_TYPE = "GET";

        [System.Serializable]
        public class DataSend
        {
            public string user_id = "user_id";
            public string mission_id = "mission_id";
            public string multiple = "multiple";
            public string bonus = "bonus";
            public string channel = "channel";
            public string cost = "cost";
            //风控
            public string shumei_device_id = "shumei_device_id";
            public string shumei_version_str = "shumei_version_str";
        }

        [System.Serializable]
        public class DataReceive
        {
            public Dictionary<string, object> record; //本次任务记录，是一个json字符串，用于客户端请求翻倍时作为参数传回
            public int coin_delta; //本次任务奖励（coin坤，每天的任务都有全局限额，是在配置上定义的）
            public double cash_delta; //本次任务奖励（cash）
            public int current_coin; //当前总金钱（coin）
            public double current_cash; //当前总金钱（cash）
            public int rest_count; //剩余可完成次数
        }
    }
}
