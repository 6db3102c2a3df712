/*
 * Shared constants for the credit system: storage keys, remote-config keys, mission ids and
 * prefixes, reward-type tags, server result messages and small reward tables. Other classes read
 * them by name; CreditDrawMgr.GetBreakReward indexes CREDIT_BREAK_EGG_REWARD by the current coin
 * damping level, and CreditDrawMgr.GetDrawReward passes MISSION_EGG to
 * CreditUtils.GetStagedMissionId. The arrays are static readonly, which fixes only the array
 * reference, so their elements can still be changed at runtime and any change is seen by every
 * reader.
 */
namespace Ixberex
{
    public class CreditDefine
    {
        // 玩家UserID临时保存Key,wx未登录情况下临时记录注册获得的userid
        public const string USERID_TEMP_SAVE_KEY = "userid_temp_save_key";
        // 玩家绑定的wxid临时保存Key,wx未登录情况下临时记录已经绑定的wxid
        public const string WXID_TEMP_SAVE_KEY = "wxid_temp_save_key";
        // 用户首次进入游戏的时间
        public const string SIGN_DAY_KEY = "Creditest_StartDate";
        //登陆框分享
        public const string EVT_SHARE = "Credit_Share";

        // gas持续时间
        public const string GAS_DURATION = "GAS_DURATION";
        // 免费掉落最大的次数
        public const string DAILY_DRAW_LIMIT = "DAILY_DRAW_LIMIT";
        // 金蛋破碎的次数
        public const string DAILY_BREAK_DRAW_LIMIT = "DAILY_BREAK_DRAW_LIMIT";
        // 掉落广告 上限
        public const string DRAW_AD_COUNT = "DRAW_AD_COUNT";
        // 手速每日掉落下限
        public const string DAILY_DROP_COUNT = "DAILY_DROP_COUNT";
        // 手速掉落间隔时间
        public const string DAILY_DROP_DELAY = "DAILY_DROP_DELAY";
        // 蹦出金币次数 
        public const string DAILY_POP_COUNT = "DAILY_POP_COUNT";

        // 翻倍时限
        public const string TASK_DOUBLE_LIMIT_TIME = "TASK_DOUBLE_LIMIT_TIME";

        // 金币获得比例
        public const string DEFAULT_CURRENCY_RATIO = "DEFAULT_CURRENCY_RATIO";

        // 初始GAS
        public const string INIT_GAS = "INIT_GAS";
        // 初始金币
        public const string INIT_COIN = "INIT_COIN";
        // 免费gas广告次数比例
        public const string FREE_GAS_RATIO = "FREE_GAS_RATIO";

        /// <summary>
        /// Four ascending coin amounts in steps of 10000.
        /// </summary>
        public static readonly int[] CREDIT_COIN_DAMPINGS = new int[4]
            { 10000, 20000, 30000, 40000 };
        /// <summary>
        /// Per-level upper bound for the egg-break reward, falling by 10 per level. GetBreakReward
        /// clamps the level to the last index, 4, so any level of 4 or more gives a bound of 10,
        /// and then picks a value in the range [bound/2, bound).
        /// </summary>
        public static readonly int[] CREDIT_BREAK_EGG_REWARD = new int[5]
            { 50, 40, 30, 20, 10 };
        /// <summary>
        /// Five multipliers that halve at each step: entry n equals 1/2^n, so index 3 is 0.125 and
        /// index 4 is 0.0625.
        /// </summary>
        public static readonly float[] CREDIT_COINRANDOM_DAMPINGS = new float[5]
            { 1, 0.5f, 0.25f ,0.125f,0.0625f};


        public const string MOCK_APP_ID = "mock_appid";

        public const string SOCIAL_WECHAT = "wechat";

        // task mission
        public const string MISSION_DAILY_BONUS = "daily_bigbonus";
        public const string MISSION_DAILY_SHARE = "daily_share";
        public const string MISSION_DAILY_VIDEO = "daily_videoreward";
        public const string MISSION_DAILY_SPIN = "daily_roulette";
        public const string MISSION_INIT_COIN = "initial_coin";
        /// <summary>
        /// MISSION_SIGN, MISSION_JACKPOT and MISSION_WORK end with an underscore, unlike the full
        /// ids around them. MISSION_JACKPOT's value "act_" is also the start of the three act_ ids
        /// below.
        /// </summary>
        public const string MISSION_SIGN = "sign_";
        public const string MISSION_WITHDRAW_SIGN = "draw_sign";
        public const string MISSION_DAILY_DROPCOIN = "daily_dropcoin";
        public const string MISSION_DAILY_POPCOIN = "daily_popcoin";
        public const string MISSION_EGG = "egg";
        public const string MISSION_JACKPOT = "act_";
        public const string MISSION_WORK = "work_";
        public const string MISSION_JACKPOT_VIDEO_CHANCE = "act_chancevideo";
        public const string MISSION_JACKPOT_CHANCE = "act_chancedaily";
        public const string MISSION_JACKPOT_COINBAG = "act_coinsbox";
        public const string MISSION_TYPE_GLOBAL = "global";
        public const string MISSION_TYPE_DAILY = "daily";

        // 奖励类型
        public const string CREDIT_COIN = "coin";
        public const string CREDIT_CASH = "cash";

        // 抽奖活动信息类型
        public const string ACT_PRIZEINFO_NAME = "act_prize_info_realname";
        public const string ACT_PRIZEINFO_ADDR = "act_prize_info_addr";
        public const string ACT_PRIZEINFO_PHONE = "act_prize_info_phonenum";
        public const string ACT_PRIZEINFO_COMMENT = "act_prize_info_comment";

        // 排行榜默认数量
        public const int RANKING_DEFAULT_COUNT = 50;
        // 提现签到活跃世界需求
        public const int WITHDRAW_SIGN_PLAYTIME_NEED = 10;
        // 提现签到活跃天数需求
        public const int WITHDRAW_SIGN_DAY_NEED = 10;

        // 服务器返回码，成功||client
        public const string CODE_OK = "操作成功";

        //服务器返回码，操作失败||client,，已经存在了，shumei不通过。æ
        public const string CODE_ERR = "操作失败";
        //服务器返回码，参数错误||client
        public const string CODE_ERR_PARAM = "参数错误";
        //服务器返回码，鉴权失败||client
        public const string CODE_ERR_SIGN = "签名错误";
        //服务器返回码，服务器错误||client。
        public const string CODE_ERR_SERVER = "服务器错误";
        
        /// <summary>
        /// Like the CODE_ constants above, each value is the message text itself rather than a
        /// numeric code. Any comparison with one of them therefore depends on the exact characters,
        /// including full-width and half-width punctuation.
        /// </summary>
        public const string CODE_MISSION_GLOBAL_COUNT = "这个任务奖励已经领取过啦";
        public const string CODE_MISSION_SIGNED = "今天已经签过到啦,请勿重复签到";
        public const string CODE_MISSION_DAILY_COUNT = "当前奖励超出每日领取次数上限";
        public const string CODE_MISSION_DAYS_INTERVAL = "超出最短天数间隔限制";
        public const string CODE_MISSION_MINUTES_INTERVAL = "超出最短分钟数间隔限制";
        public const string CODE_MISSION_DAILY_BONUS = "超出当日任务奖励限额";
        public const string CODE_MISSION_BONUS_MAX = "超出限额";
        public const string CODE_MISSION_REQUEST_TIMEOUT = "网络请求超时，请重试";
        /// <summary>
        /// The CODE_MULTIPLY_ messages cover the refusals of a reward-doubling request: already
        /// doubled, past the time limit, not supported, a multiple that is too large, or a zero
        /// reward.
        /// </summary>
        public const string CODE_MULTIPLY_TWICE = "已经翻倍过了";
        public const string CODE_MULTIPLY_TIMEOUT = "已过可翻倍时间";
        public const string CODE_MULTIPLY_UNSUPPORTED = "奖励不支持翻倍";
        public const string CODE_MULTIPLY_TOO_BIG = "翻倍倍数异常";
        public const string CODE_MULTIPLY_ZERO_BONUS = "奖励为0,不可翻倍";

        public const double DRAW_PHONE_PIECE_MAX_NUM = 9.8;

        public const string DRAW_TYPE_PHONE = "phone";
        public const string DRAW_TYPE_TV = "tv";
    }
}
