/*
 * Keys for the credit module's events, grouped by area: server replies and timing, the
 * RemoteConfFetched set, tasks and achievements, signing, invites and withdrawals, and draws.
 * RegisterEvent keys a handler by the enum type and the member's int value. Members take their
 * values from their order, so inserting one shifts every later value.
 */
namespace Ixberex
{
    /// <summary>
    /// Event keys of the credit module, sent through EventSystem and registered through
    /// AbstractPanel.RegisterEvent.
    /// </summary>
    public enum CreditEventID
    {
        OnCreditPtUpdate,
        OnCreditUserInfoFetched,
        OnCreditUserWechatLogined,
        OnCreditMissionInfoFetched,
        OnCreditMissionVerified,
        OnCreditMissionDoubled,
        OnCreditMissionCompletionQueried,
        OnCreditRequestTimeout,
        OnCreditTimeTick,

        /// <summary>
        /// The RemoteConfFetched members run from 9 to 15.
        /// </summary>
        OnCreditRemoteConfFetched_Act,
        OnCreditRemoteConfFetched_CoinDamp,
        OnCreditRemoteConfFetched_Common,
        OnCreditRemoteConfFetched_InviteNeed,
        OnCreditRemoteConfFetched_Notice,
        OnCreditRemoteConfFetched_Ranking,
        OnCreditRemoteConfFetched_Withdraw,

        OnCreditTaskTrigger,
        OnCreditTaskChecked,
        OnCreditTaskRedPoint,
        OnCreditTaskRewardGet,
        OnCreditTaskRewardVerified,
        OnCreditAchievementChecked,

        OnCreditDoSign,
        OnCreditSignChecked,
        OnCreditDoWithdrawSign,

        OnCreditInviteInfoFetched,
        OnCreditInviteAward,
        OnCreditWithdrawInfoFetched,
        OnCreditWithdrawProgressed,
        OnCreditSettingBack,

        OnCreditGetPropClosed,
        OnOfflineBack,

        OnCreditWorkStart,
        OnCreditWorkDone,

        OnDrawComplete,
        OnJackPotActDone,
        CreditRefreshDrawTestDatas,
    }
}
