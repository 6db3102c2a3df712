/*
 * GetPropertyMgr runs this after a rewarded ad. It opens the super phone-piece panel, adds the
 * reward through AddSuperPhoneChips and floats a message built from the amount.
 */
using SydaTia.Game;

namespace Ixberex
{
    public class GetIphoneSuperPiecePropertyHolder : IGetPropertyHolderOfDouble
    {
        public double reward { get; set; }

        public void ShowPropertyPanel()
        {
            TMonoSingleton<UIMgr>.S.OpenTopPanel<CreditUI>(CreditUI.GetPropertyPanel, null, PropertyType.IphoneSuperPiece, reward, false, null, null, null, true);
            DataClassHandler<CreditJackpotData>.data.AddSuperPhoneChips(reward);
            TSingleton<FloatMessage>.S.ShowMsg($"iphone碎片*{reward.ToString()}*2");
        }
    }
}
