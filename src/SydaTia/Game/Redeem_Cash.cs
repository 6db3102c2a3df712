/*
 * Describes the GET request for a cash withdrawal under the /f_withdraw/ prefix. Each DataSend
 * field defaults to its own name as a string.
 */
namespace SydaTia.Game
{
    public class Redeem_Cash
    {
        public const string Port_Name = "/f_withdraw/api/v1/request_cash_withdraw";

        public const string Port_REQUEST_TYPE = "GET";

        [System.Serializable]
        public class DataSend
        {
            public string user_id = "user_id";
            public string mission_id = "mission_id";
            public string comment = "comment";
            public string account = "account";
            public string contact = "contact";
        }
    }
}
