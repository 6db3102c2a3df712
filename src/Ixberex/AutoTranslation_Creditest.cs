/*
 * Fills the Text on this GameObject with a formatted string from the credit language table, using
 * the inherited key and value.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    [AddComponentMenu("SydaTia/AutoTranslation/AutoTranslation_Creditest")]
    public class AutoTranslation_Creditest : AutoTranslation
    {
        public override void Translate()
        {
            if (m_Text == null)
            {
                // The lookup runs only while no Text is cached, so later calls reuse it.
                m_Text = GetComponent<Text>();
            }

            if (m_Text == null)
            {
                Log.e("Not Find Text Componment On:" + transform.gameObject.name);
                return;
            }

            m_Text.text = SydaTia.Game.TDCreditLanguageTable.GetFormat(m_Key, m_Value);
        }
    }
}
