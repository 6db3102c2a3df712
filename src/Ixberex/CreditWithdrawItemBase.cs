/*
 * One withdrawal option. UpdateItem copies cash, required points and mission id from the data into
 * read-only properties and shows the price. UpdateTextState recolours both texts for the selected
 * or unselected state.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;
namespace Ixberex
{
    public class CreditWithdrawItemBase : MonoBehaviour
    {
        [SerializeField]
        Text m_TxtCash;
        [SerializeField]
        Image m_ImgNew;
        [SerializeField]
        Text m_TxtPt;

        int m_Index;
        int m_NeedPt;
        double m_Cash;
        string m_MissionId;

        #region property
        public int index
        {
            get { return m_Index; }
        }

        public int needPt
        {
            get { return m_NeedPt; }
        }

        public double cash
        {
            get
            {
                return m_Cash;
            }
        }

        public string missionId
        {
            get
            {
                return m_MissionId;
            }
        }
        #endregion

        public void UpdateItem(int index, CreditWithdrawItemData data)
        {
            m_Index = index;
            m_TxtCash.text = string.Format("{0}元", data.cash);
            m_Cash = data.cash;
            m_MissionId = data.missionId;
            m_NeedPt = data.needPt;
            // The price label is needPt followed by the coin word.
            m_TxtPt.text = string.Format("售价:{0}{1}",data.needPt,"金币");
            // The badge is optional. It shows only when limit equals 1.
            if (m_ImgNew != null)
                m_ImgNew.gameObject.SetActive(data.limit == 1);
        }
        public void UpdateTextState(bool _select)
        {
            if(_select)
            {
                // When selected, both texts share one colour. When unselected, they use two
                // different colours.
                m_TxtCash.color = "a66438".HexToColor();
                m_TxtPt.color = "a66438".HexToColor();
            }
            else
            {
                m_TxtCash.color = "133769".HexToColor();
                m_TxtPt.color = "4086e9".HexToColor();
            }
        }
    }
}
