/*
 * Initialises each prize view found under this object with the prize table row at the same index,
 * and wires a button that opens the address panel.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;
namespace Ixberex
{
    public class CreditMyPrizeGroup : MonoBehaviour
    {
        public SydaTia.Game.CreditActPrizeItemBase[] m_PrizeItemArray;
        [SerializeField]
        public Button m_BtnAddress;

        public void Init()
        {
            m_PrizeItemArray = GetComponentsInChildren<SydaTia.Game.CreditActPrizeItemBase>();
            // The prize table needs at least as many rows as there are child prize views.
            for (int i = 0; i < m_PrizeItemArray.Length; i++)
                m_PrizeItemArray[i].InitItem(SydaTia.Game.TDCreditPrizeTable.dataList[i].id);
            
            m_BtnAddress.onClick.AddListener(OnClickAddress);
        }

        private void OnClickAddress()
        {
            TMonoSingleton<UIMgr>.S.OpenPanel(CreditUI.CreditPrizeAddressPanel);
        }
    }
}
