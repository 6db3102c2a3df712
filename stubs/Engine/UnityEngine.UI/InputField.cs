// Stand-in for UnityEngine.UI's InputField (the Unity engine is not here): its text, with
// onValueChanged when the text changes and onEndEdit when typing ends (the host's type command).
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        [Serializable]
        public class SubmitEvent : UnityEvent<string>
        {
        }

        [SerializeField]
        private string m_Text = "";

        [SerializeField]
        private int m_CharacterLimit;

        private OnChangeEvent m_OnValueChanged = new OnChangeEvent();
        private SubmitEvent m_OnEndEdit = new SubmitEvent();

        public OnChangeEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        public SubmitEvent onEndEdit
        {
            get { return m_OnEndEdit; }
            set { m_OnEndEdit = value; }
        }

        /// <summary>
        /// The setter only truncates to the character limit in this stub; Unity's InputField also
        /// checks the new text against the field's content type.
        /// </summary>
        public string text
        {
            get { return m_Text; }
            set
            {
                string v = Limit(value);
                if (v == m_Text)
                {
                    return;
                }
                m_Text = v;
                m_OnValueChanged.Invoke(m_Text);
            }
        }

        public void SetTextWithoutNotify(string value)
        {
            m_Text = Limit(value);
        }

        private string Limit(string value)
        {
            value = value ?? "";
            return m_CharacterLimit > 0 && value.Length > m_CharacterLimit ? value.Substring(0, m_CharacterLimit) : value;
        }
    }
}
