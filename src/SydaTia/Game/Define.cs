/*
 * Shared constants: string keys and names for state flags, events, a table, ad placements and
 * missions, plus long-screen top and bottom offsets and a coin drop range.
 */
namespace SydaTia.Game
{
    public class Define
    {
        public const string HAS_RETENTION = "retention_flag_day1";
        public const int LONG_SCREEN_OFFSET_TOP = 60;
        public const int LONG_SCREEN_OFFSET_BOTTOM = 15;
        public const string START_GAME = "StartGaming";
        public const string BUZZ_STATE = "Buzz_State";
        public const string SHAKE_STATE = "Shake_State";
        public const string EVT_SHARE = "ShareGameLink";
        public const string SINGLR_TABLE = "SingleTable";

        public const string AD_PLACEMENT_REWARD = "MainReward";
        public const string AD_PLACEMENT_INTER= "MainInter";

        // #Mission
        public const string MISSION_NEWCAR = "newcar_";
        public const string MISSION_EGG = "egg";

        public const int MIN_DROP_COIN = 20;
        public const int MAX_DROP_COIN = 40;

    }
}
