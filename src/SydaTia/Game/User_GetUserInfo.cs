/*
 * Describes the GET for account info, which uses the same path as CreditHttpApiPath.GET_USER_INFO.
 * The request sends a user_id that defaults to its own name. The reply carries profile, WeChat
 * binding, balance and invitation fields. UserInfoMgr keeps this reply type in CurLoginInfo.
 */
namespace SydaTia.Game
{
    public class User_GetUserInfo
    {
        public const string Port_Name = "/app_login/api/v1/user_info";

        public const string Port_REQUEST_TYPE = "GET";

        [System.Serializable]
        public class DataSend
        {
            public string user_id = "user_id";
        }

        [System.Serializable]
        public class DataReceive
        {
            public string id;
            public string name;
            public string avatar;
            public string device_id;
            public string wechat_openid;
            public string wechat_appid;
            public string wechat_bound_at;
            public int coin;
            public double cash;
            public bool has_withdrawn;
            public string installed_at;
            public string inviter_id;
            public string invitation_code;
        }
    }
}
