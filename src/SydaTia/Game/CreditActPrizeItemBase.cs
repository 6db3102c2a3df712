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
            m_TxtProgress.text = string.Format("{0}/{1}", GetPieces(conf.type.GetStringEnum<PropertyType>()).ToString("0.00"), conf.needNum);
        }

        /// <summary>
        /// Pieces collected toward a prize made of pieces of type. Phone and TV pieces share one
        /// count, as the jackpot draw adds them together.
        /// </summary>
        private double GetPieces(PropertyType type)
        {
            CreditJackpotData data = DataClassHandler<CreditJackpotData>.data;
            switch (type)
            {
                case PropertyType.IphonePiece:
                case PropertyType.TvPiece:
                    return data.m_PhoneChip;
                case PropertyType.IphoneSuperPiece:
                case PropertyType.TvSuperPiece:
                    return data.m_SuperPhoneChip;
                case PropertyType.CoinBagPiece:
                    return data.m_TotalCoinsChip;
                default:
                    return 0;
            }
        }
    }
}
