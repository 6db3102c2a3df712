/*
 * GetPropertyMgr runs this after a rewarded ad. It opens the item panel with its icon for the
 * mission record and submits that record to the server with a multiplier of 2.
 */
using SydaTia.Game;

namespace Ixberex
{
    public class GetItemPropertyHolder : IGetPropertyHolder
    {
        public BigInteger reward { get; set; }
        public string icon { get; set; }
        public string missionId { get; set; }
        public string recordId { get; set; }
        public float rewardFloat { get; set; }

        public void ShowPropertyPanel()
        {
            TMonoSingleton<UIMgr>.S.OpenTopPanel<CreditUI>(CreditUI.GetPropertyPanel, null, PropertyType.Item, reward, false, missionId, recordId, icon, true);
            TSingleton<CreditServerMgr>.S.MissionSubmitMultple(missionId, recordId, 2);
        }
    }
}
