/*
 * Labels one spin-wheel slot from its config and always hides the icon.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;
namespace Ixberex
{
    public class CreditWheelItemBase : MonoBehaviour
    {
        [SerializeField]
        Text m_TxtDes;
        [SerializeField]
        Image m_ImgIcon;

        public void UpdateItem(AbstractPanel panel, SydaTia.Game.TDCreditWheel conf, int index)
        {
            // A positive amount shows the number above the localized unit. Zero or less shows the
            // localized losing text.
            m_TxtDes.text = conf.amount > 0 ?
                string.Format("{0}\n{1}", conf.amount, SydaTia.Game.TDCreditLanguageTable.GetFormat("spin_unit")) :
                SydaTia.Game.TDCreditLanguageTable.GetFormat("spin_losing");
            m_ImgIcon.gameObject.SetActive(false);
        }
    }
}
