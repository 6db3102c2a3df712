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
    }
}
