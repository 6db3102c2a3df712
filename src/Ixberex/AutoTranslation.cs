using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    /// <summary>
    /// Sets the Text of its object from a language key when it starts. The base uses the game's
    /// language table; subclasses translate through their own.
    /// </summary>
    public class AutoTranslation : MonoBehaviour
    {
        protected Text m_Text;

        [SerializeField]
        protected string m_Key;

        /// <summary>
        /// Format arguments of the text.
        /// </summary>
        [SerializeField]
        protected string[] m_Value;

        protected virtual void Start()
        {
            if (!string.IsNullOrEmpty(m_Key))
            {
                Translate();
            }
        }

        public virtual void Translate()
        {
            if (m_Text == null)
            {
                m_Text = GetComponent<Text>();
            }

            if (m_Text == null)
            {
                Log.e("AutoTranslation: no Text on " + gameObject.name);
                return;
            }

            string text = TDLanguageTable.Get(m_Key);
            if (m_Value != null && m_Value.Length > 0)
            {
                try
                {
                    text = string.Format(text, m_Value);
                }
                catch (System.FormatException)
                {
                    Log.w("AutoTranslation: text of {0} does not take {1} values", m_Key, m_Value.Length);
                }
            }
            m_Text.text = text;
        }
    }
}
