using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    /// <summary>
    /// One physical prize of the jackpot activity: its name and how many of its pieces the
    /// player has.
    /// </summary>
    public class CreditActPrizeItemBase : MonoBehaviour
    {
        [SerializeField]
        private Text m_TxtName;

        [SerializeField]
        private Text m_TxtProgress;

        public void InitItem(int prizeId)
        {
            TDCreditPrize conf = TDCreditPrizeTable.GetData(prizeId);
            if (conf == null)
            {
                return;
            }

            m_TxtName.text = TDCreditLanguageTable.Get(conf.name);
            m_TxtProgress.text = string.Format("{0}/{1}", DataClassHandler<CreditJackpotData>.data.GetPieces(conf.type.GetStringEnum<PropertyType>()).ToString("0.00"), conf.needNum);
        }
    }
}
