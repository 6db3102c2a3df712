/*
 * GetPropertyMgr runs this after a rewarded ad. It opens the coin-bag-piece panel, adds the reward
 * to the jackpot data and floats a message built from the amount.
 */
using SydaTia.Game;

namespace Ixberex
{
    public class GetCoinBagPiecePropertyHolder : IGetPropertyHolderOfDouble
    {
        public double reward { get; set; }

        public void ShowPropertyPanel()
        {
            TMonoSingleton<UIMgr>.S.OpenTopPanel<CreditUI>(CreditUI.GetPropertyPanel, null, PropertyType.CoinBagPiece, reward, false, null, null, null, true);
            DataClassHandler<CreditJackpotData>.data.AddCoinBagPiece(reward);
            TSingleton<FloatMessage>.S.ShowMsg($"金币礼包碎片*{reward.ToString()}*2");
        }
    }
}
