/*
 * Parses a JSON reply with MiniJSON into a user token and a list of name/value pairs taken from
 * the userData array. Each value goes through ToString, so numbers and booleans become text.
 */
using System.Collections.Generic;

namespace SydaTia.Game
{
    public class Account_User_Query_Data_Receive
    {
        public List<keyValue> infoList;
        public string userToken;

        public Account_User_Query_Data_Receive(string json)
        {
            Dictionary<string, object> obj = MiniJSON.Json.Deserialize(json) as Dictionary<string, object>;
            // A missing userToken or userData key makes the dictionary indexer throw a
            // KeyNotFoundException.
            userToken = obj["userToken"].ToString();
            
            List<object> arr = obj["userData"] as List<object>;
            infoList = new List<keyValue>();
            for (int i = 0; i < arr.Count; i++)
            {
                infoList.Add(new keyValue(arr[i] as Dictionary<string, object>));
            }
        }
    }

    public class keyValue
    {
        public string name;
        public string value;

        public keyValue(Dictionary<string, object> obj)
        {
            name = obj["name"].ToString();
            value = obj["value"].ToString();
        }
    }
    
}
