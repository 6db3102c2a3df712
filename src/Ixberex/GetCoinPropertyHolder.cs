/*
 * GetPropertyMgr runs this after a rewarded ad. It opens the coin panel for the same mission
 * record and submits that record to the server with a multiplier of 2.
 */
using SydaTia.Game;

namespace Ixberex
{
    public class GetCoinPropertyHolder : IGetPropertyHolder
    {
        public BigInteger reward { get; set; }
        public bool canDouble { get; set; }
        public string missionId { get; set; }
        public string recordId { get; set; }

        public void ShowPropertyPanel()
        {
            TMonoSingleton<UIMgr>.S.OpenTopPanel<CreditUI>(CreditUI.GetPropertyPanel, null, PropertyType.Coin, reward, canDouble, missionId, recordId, null, true);
            TSingleton<CreditServerMgr>.S.MissionSubmitMultple(missionId, recordId, 2);
        }
    }
}
