/*
 * Describes the guest registration GET, which uses the same path as
 * CreditHttpApiPath.REGISTER_GUEST. The request passes the install time, starting coin and cash,
 * and a risk flag, all as strings that default to their own names. The reply holds the new account
 * with its balances.
 */
namespace SydaTia.Game
{
    public class User_Register_Guest
    {
		public const string Port_Name = "/app_login/api/v1/register";

		public const string Port_REQUEST_TYPE = "GET";

		[System.Serializable]
	    public class DataSend
        {
			public string installed_ts = "installed_ts";
			public string initial_coin = "initial_coin";
			public string initial_cash = "initial_cash";
			public string is_risky = "is_risky";
		}

		[System.Serializable]
		public class DataReceive
        {
			public string id;
			public string name;
			public string avatar;
			public string gender;
			public string device_id;
			public string phone;
			public string wechat_openid;
			public string wechat_appid;
			public int coin;
			public double cash;
		}
    }
}
