using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// The game's answers to the credit module's questions: the player's level is the highest
    /// car level reached on the board.
    /// </summary>
    public class GameParamValidator : CreditGameParamValidator
    {
        public override int GetGameLvl()
        {
            return DataClassHandler<GameData>.data.maxLevel;
        }

        public override bool IsLevelReportEvt(int target)
        {
            return GetGameLvl() == target;
        }

        /// <summary>
        /// A new player's starting coins (initial_coin) show the welcome popup.
        /// </summary>
        public override bool HandleGameItemMission(CreditHttpPortData.Mission_Submit.SubData data)
        {
            if (data.record.mission_id != CreditDefine.MISSION_INIT_COIN)
            {
                return false;
            }

            TMonoSingleton<UIMgr>.S.OpenTopPanel<CreditUI>(CreditUI.GuidePropertyPanel, null, "icon_coin", data.coin_delta);
            return true;
        }
    }
}
