/*
 * Holds an item's id and its UI parts. SetIcon and GetIconSpr fall back to the object's own Image
 * when no icon is assigned, and SetLv writes the level number into the text.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class DragnDropItem : MonoBehaviour
    {
        [SerializeField] Image m_Icon;
        [SerializeField] Text m_LvText;
        public int m_Id = -1;

        public int itemId
        {
            get
            {
                return m_Id;
            }
            set
            {
                m_Id = value;
            }
        }

        //设置图标
        public void SetIcon(Sprite spr)
        {
            if (m_Icon == null)
            {
                m_Icon = gameObject.GetComponent<Image>();
            }
            m_Icon.sprite = spr;
            // SetNativeSize resizes the Image to the sprite's pixel size, so icons of different
            // sizes keep their own dimensions.
            m_Icon.SetNativeSize();
        }

        public Sprite GetIconSpr()
        {
            if (m_Icon == null)
            {
                m_Icon = gameObject.GetComponent<Image>();
            }
            return m_Icon.sprite;
        }


        public void SetLv(int _lv)
        {
            m_LvText.text = _lv.ToString();
        }
    }
}
