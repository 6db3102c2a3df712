/*
 * Describes the reward-doubling request, which uses the same path as
 * CreditHttpApiPath.MISSION_SUBMIT_MULTIPLY. It names the earlier mission by record_id together
 * with a multiple. Its reply has the same shape as the one in Reward_GetReward.
 */
using System.Collections.Generic;

namespace SydaTia.Game
{
    public class Reward_GetRewardDouble
    {
        public const string Port_Name = "/mission/api/v1/multiply";

        public const string Port_REQUEST_TYPE = "GET";

        [System.Serializable]
        public class DataSend
        {
            public string user_id = "user_id";
            public string mission_id = "mission_id";
            public string multiple = "multiple";
            public string record_id = "record_id";
        }

        [System.Serializable]
        public class DataReceive
        {
            public Dictionary<string, object> record; //本次任务记录，是一个json字符? 用于客户端请求翻倍时作为参数传回
            public int coin_delta; //本次任务奖励（coin：坤，每天的任务都有全局限额，是在配置上定义的）
            public double cash_delta; //本次任务奖励（cash）
            public int current_coin; //当前总金钱（coin）
            public double current_cash; //当前总金钱（cash）
            public int rest_count; //剩余可完成次数
        }
    }
}
