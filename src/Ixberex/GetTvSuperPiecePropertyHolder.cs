/*
 * GetPropertyMgr runs this after a rewarded ad. It opens the super TV-piece panel, adds the reward
 * through AddSuperPhoneChips and floats a message built from the amount.
 */
using SydaTia.Game;

namespace Ixberex
{
    public class GetTvSuperPiecePropertyHolder : IGetPropertyHolderOfDouble
    {
        public double reward { get; set; }

        public void ShowPropertyPanel()
        {
            TMonoSingleton<UIMgr>.S.OpenTopPanel<CreditUI>(CreditUI.GetPropertyPanel, null, PropertyType.TvSuperPiece, reward, false, null, null, null, true);
            DataClassHandler<CreditJackpotData>.data.AddSuperPhoneChips(reward);
            TSingleton<FloatMessage>.S.ShowMsg($"电视碎片*{reward.ToString()}*2");
        }
    }
}
