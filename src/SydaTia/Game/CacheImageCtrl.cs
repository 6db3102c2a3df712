/*
 * Keeps a Text label showing the credit user's nickname. It fills the label on Awake and again
 * each time the credit user-info-fetched event fires, and it unregisters from that event on
 * destroy.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class CacheImageCtrl : MonoBehaviour
    {
        Image m_ImgHead;
        [SerializeField]
        Text m_VxName;
        void Awake()
        {
            if (m_ImgHead == null)
            {
                m_ImgHead = GetComponent<Image>();
            }

            TSingleton<EventSystem>.S.Register(
                CreditEventID.OnCreditUserInfoFetched,
                UpdateHeadImage);
            // Called once directly so the label shows any nickname already stored, before the
            // first fetch event arrives.
            UpdateHeadImage(0, "");
        }

        void OnDestroy()
        {
            TSingleton<EventSystem>.S.UnRegister(CreditEventID.OnCreditUserInfoFetched, UpdateHeadImage);
        }

        private void UpdateHeadImage(int key, params object[] parm)
        {
            if (m_VxName != null)
            {
                m_VxName.text = DataClassHandler<CreditLocalData>.data.nickname;
            }
        }


    }
}
