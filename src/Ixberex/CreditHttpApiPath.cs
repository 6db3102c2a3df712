/*
 * Relative endpoint paths, each starting with a slash and carrying no host, grouped by server
 * service: login and accounts, invitations, missions, withdrawals, cloud save, activity prizes,
 * the activity cash account, coupons, a health check, a mock callback and a device-id report.
 * Several paths equal the Port_Name of request classes in SydaTia.Game: REGISTER_GUEST with
 * User_Register_Guest, GET_USER_INFO with User_GetUserInfo, MISSION_SUBMIT with Reward_GetReward,
 * MISSION_SUBMIT_MULTIPLY with Reward_GetRewardDouble, and HEALTH_CHECK with Common_Time_Get. A
 * path change must be made in both places. MOCK_ACCOUNT contains the literal text {{dealer_id}},
 * and nothing in this class fills it in.
 */
namespace Ixberex
{
    public class CreditHttpApiPath
    {
        /// <summary>
        /// 游客登录
        /// </summary>
        public const string REGISTER_GUEST = "/app_login/api/v1/register";

        /// <summary>
        /// 游客登录+社交账号
        /// </summary>
        public const string REGISTER_GUEST_SNS = "/app_login/api/v1/register_by_sns";

        /// <summary>
        /// 获取账户信息
        /// </summary>
        public const string GET_USER_INFO = "/app_login/api/v1/user_info";

        /// <summary>
        /// 绑定社交账户
        /// </summary>
        public const string BIND_SNS = "/app_login/api/v1/bind";

        /// <summary>
        /// 检查社交账户绑定状态
        /// </summary>
        public const string BIND_SNS_CHECK = "/app_login/api/v1/bind_check";

        /// <summary>
        /// The only login-service path here without a summary. CreditDefine.RANKING_DEFAULT_COUNT
        /// holds 50 as the default ranking count.
        /// </summary>
        public const string USER_RANKING = "/app_login/api/v1/user_ranking";

        /// <summary>
        /// 绑定邀请码
        /// </summary>
        public const string BIND_INVITE = "/invitation/api/v1/bind_invitation_code";

        /// <summary>
        /// 查询提现记录
        /// </summary>
        public const string GET_INVITE_RECORDS = "/invitation/api/v1/get_invitation_records";

        /// <summary>
        /// 获取任务进度与奖励信息
        /// </summary>
        public const string GET_MISSION_INFO = "/mission/api/v1/get_info";
        
        /// <summary>
        /// 任务奖励掉落
        /// </summary>
        public const string MISSION_SUBMIT = "/mission/api/v1/submit";

        /// <summary>
        /// 任务奖励翻倍
        /// </summary>
        public const string MISSION_SUBMIT_MULTIPLY = "/mission/api/v1/multiply";

        public const string MISSION_QUERY = "/mission/api/v1/query";

        public const string MISSION_COUNT = "/mission/api/v1/count";

        /// <summary>
        /// 查询提现信息
        /// </summary>
        public const string GET_WITHDRAW_INFO = "/withdraw/api/v1/get_info";

        /// <summary>
        /// 申请提现
        /// </summary>
        public const string REQUEST_WITHDRAW = "/withdraw/api/v1/request_withdraw";

        /// <summary>
        /// 申请兑换Rebel钯
        /// </summary>
        public const string REQUEST_EXCHANGE = "/withdraw/api/v1/request_exchange";

        /// <summary>
        /// 保存用户云端数据
        /// </summary>
        public const string STORE_DATA = "/app_login/api/v1/store_data";

        /// <summary>
        /// 检查上次记录的云端数据
        /// </summary>
        public const string RETRIEVE_DATA = "/app_login/api/v1/retrieve_data";

        /// <summary>
        /// 获取宝箱状态
        /// </summary>
        public const string GET_PRIZE_STATUS = "/activity/api/v1/get_prize_status";

        /// <summary>
        /// 获取多层宝箱的状态
        /// </summary>
        public const string GET_PRIZES_STATUS = "/activity/api/v1/get_prizes_status";

        /// <summary>
        /// 上报宝箱奖励
        /// </summary>
        public const string REPORT_COLLECT_PRIZE = "/activity/api/v1/report_collect_prize";

        /// <summary>
        /// 申请提现
        /// </summary>
        public const string REPORT_CLAIM_PRIZE = "/activity/api/v1/report_claim_prize";

        #region YZH

        /// <summary>
        /// 获取活动配置信息
        /// </summary>
        public const string GET_ACTIVITY_CONF = "/activity/api/v1/get_activity_config";

        /// <summary>
        /// 获取账户
        /// </summary>
        public const string GET_ACTIVITY_USER_ACCOUNT = "/activity/api/v1/get_user_account";

        /// <summary>
        /// 获取流水
        /// </summary>
        public const string GET_ACTIVITY_USER_RECORDS = "/activity/api/v1/get_user_records";

        /// <summary>
        /// 领取提现金额
        /// </summary>
        public const string DRAW_ACITIVITY_CASH = "/activity/api/v1/draw_activity_cash";

        /// <summary>
        /// 申请提现
        /// </summary>
        public const string REQUEST_ACTIVITY_WITHDRAW = "/activity/api/v1/request_withdraw";

        /// <summary>
        /// 获取提现记录
        /// </summary>
        public const string GET_ACTIVITY_WITHDRAW_RECORDS = "/activity/api/v1/get_withdraw_records";

        #endregion YZH

        #region COUPON

        /// <summary>
        /// 获取福券活动信息
        /// </summary>
        public const string GET_COUPON_ACT_INFO = "/coupon/api/v1/activity_info";

        /// <summary>
        /// 获取福券活动奖池
        /// </summary>
        public const string GET_COUPON_ACT_TICKETS = "/coupon/api/v1/activity_tickets";

        /// <summary>
        /// 申请福券奖池
        /// </summary>
        public const string REQUEST_COUPON_TICKET = "/coupon/api/v1/request_ticket";

        public const string GET_USER_COUPON_TICKETS = "/coupon/api/v1/get_user_tickets";

        /// <summary>
        /// Although it is grouped with the coupons, this path sits under /withdraw/ like
        /// REQUEST_WITHDRAW. Redeem_Cash and Redeem_GiftCard use a separate /f_withdraw/ prefix.
        /// </summary>
        public const string COUPON_TICKET_WITHDRAW = "/withdraw/api/v1/ticket_withdraw";

        #endregion COUPON
        
        /// <summary>
        /// 远端配置
        /// </summary>
        public const string HEALTH_CHECK = "/common/api/v1/health_check";

        /// <summary>
        /// 提交账号
        /// </summary>
        public const string MOCK_ACCOUNT = "/mock/yzh/api/v1/callback/{{dealer_id}}";
        /// <summary>
        /// 上传shuimeideviceid
        /// </summary>
        public const string SHUMEI_REPORT_DEVICE_ID = "/shumei/api/v1/report_device_id";
    }
}
