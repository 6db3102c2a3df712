/*
 * Describes a GET to the health-check path, the same path as CreditHttpApiPath.HEALTH_CHECK. It
 * sends an empty body and is answered with the server's UTC time as a string.
 */
namespace SydaTia.Game
{
    public class Common_Time_Get
    {
        public const string Port_Name = "/common/api/v1/health_check";

        public const string Port_REQUEST_TYPE = "GET";

        [System.Serializable]
        public class DataSend
        { }

        [System.Serializable]
        public class DataReceive
        {
            public string utcTime;
        }
    }
}
