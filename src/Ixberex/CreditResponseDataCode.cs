namespace Ixberex
{
    /// <summary>
    /// Codes of the credit server's answers. CreditServerMgr shows the message of every code from
    /// CODE_MISSION_NO_VIDEOAD to CODE_MISSION_MONTH_OVERLIMIT, so the numbers keep that order.
    /// </summary>
    public enum CreditResponseDataCode
    {
        CODE_OK = 0,
        CODE_MISSION_NO_VIDEOAD = 1001,
        CODE_MISSION_GLOBAL_COUNT = 1002,
        CODE_MISSION_DAILY_COUNT = 1003,
        CODE_MISSION_BONUS_MAX = 1007,
        CODE_MISSION_MONTH_OVERLIMIT = 1008,
        CODE_INVITEE_NO_WECHAT = 1301,
        CODE_CLIENT_OUTDATED = 1401,
    }
}
