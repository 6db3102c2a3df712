/*
 * Parses a JSON game list with MiniJSON into Game_Info_Data entries, one per item of game_lists.
 * It copies the icon URL, name, slogan and id as strings.
 */
using System.Collections.Generic;

namespace SydaTia.Game
{
    public class Game_All_Data
    {
        public List<Game_Info_Data> game_Info_Datas;

        public Game_All_Data(string json)
        {
            Dictionary<string, object> obj = MiniJSON.Json.Deserialize(json) as Dictionary<string, object>;
            game_Info_Datas = new List<Game_Info_Data>();

            // A game_lists value that is not an array, or that is empty, leaves game_Info_Datas
            // empty rather than null. A missing game_lists key throws a KeyNotFoundException.
            List<object> tempList = obj["game_lists"] as List<object>;
            if (tempList != null && tempList.Count > 0)
            {
                for (int i = 0; i < tempList.Count; i++)
                {
                    Dictionary<string, object> item = tempList[i] as Dictionary<string, object>;

                    Game_Info_Data tempGameData = new Game_Info_Data();
                    // The icon is read from the game_icon_url_square key, not from a key named
                    // game_icon_url.
                    tempGameData.game_icon_url = item["game_icon_url_square"].ToString();
                    tempGameData.game_name = item["game_name"].ToString();
                    tempGameData.slogan = item["slogan"].ToString();
                    tempGameData.game_id = item["game_id"].ToString();

                    game_Info_Datas.Add(tempGameData);
                }
            }
        }
    }

    public class Game_Info_Data
    {
        public string game_icon_url;
        public string game_name;
        public string slogan;
        public string game_id;
    }

}
