/*
 * GetPropertyMgr runs this after a rewarded ad. It opens the game-token panel, adds the reward as
 * gas, records an ad bonus in local data and floats the amount in short form.
 */
using UnityEngine;
using SydaTia.Game;

namespace Ixberex
{
    public class GetGasPropertyHolder : IGetPropertyHolder
    {
        public BigInteger reward { get; set; }

        public void ShowPropertyPanel()
        {
            TMonoSingleton<UIMgr>.S.OpenTopPanel<CreditUI>(CreditUI.GetPropertyPanel, null, PropertyType.GameToken, reward, false, null, null, null, true);
            PlayerInfoMgr.AddGas(reward);
            DataClassHandler<CreditLocalData>.data.DoAdBonus();
            TSingleton<FloatMessage>.S.ShowMsg($"福气值+{reward.BigToShortString("", BigIntToShortHelper.ShortType.ShortLine)}");
        }
    }
}
