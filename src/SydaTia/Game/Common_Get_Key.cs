/*
 * Describes the POST request to the getkey port, whose body carries a single string field, getKey.
 */
namespace SydaTia.Game
{
    public class Common_Get_Key
    {
		public const string Port_Name = "/modoo/extra/getkey";

		public const string Port_REQUEST_TYPE = "POST";

		[System.Serializable]
		public class DataSend
        {
            public string getKey;
        }
    }
}
