// Stand-in for UnityEngine.UI's Toggle (the Unity engine is not here). Its group is the group
// property or, when that is null, the nearest ToggleGroup among its ancestors. Turning a toggle
// on turns the others in its group off; a group that does not allow switch-off keeps one on.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        [SerializeField]
        private bool m_IsOn;

        [SerializeField]
        private ToggleGroup m_Group;

        private ToggleEvent m_OnValueChanged = new ToggleEvent();

        public ToggleEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        public ToggleGroup group
        {
            get { return m_Group; }
            set
            {
                m_Group = value;
                if (m_Group != null && m_IsOn && IsActive())
                {
                    m_Group.NotifyToggleOn(this, true);
                }
            }
        }

        /// <summary>
        /// The search through ancestors is this stub's own rule. Unity's Toggle takes its group
        /// only from the group property, so in Unity a toggle under a ToggleGroup with no group
        /// assigned belongs to no group.
        /// </summary>
        internal ToggleGroup EffectiveGroup
        {
            get
            {
                if (m_Group != null)
                {
                    return m_Group;
                }
                for (Transform t = transform.parent; t != null; t = t.parent)
                {
                    ToggleGroup g = t.GetComponent<ToggleGroup>();
                    if (g != null)
                    {
                        return g;
                    }
                }
                return null;
            }
        }

        public bool isOn
        {
            get { return m_IsOn; }
            set { Set(value, true); }
        }

        public void SetIsOnWithoutNotify(bool value)
        {
            Set(value, false);
        }

        private void Set(bool value, bool sendCallback)
        {
            if (m_IsOn == value)
            {
                return;
            }
            m_IsOn = value;
            ToggleGroup g = EffectiveGroup;
            if (g != null && g.IsActive() && IsActive())
            {
                if (m_IsOn || (!g.AnyTogglesOn() && !g.allowSwitchOff))
                {
                    m_IsOn = true;
                    g.NotifyToggleOn(this, sendCallback);
                }
            }
            if (sendCallback)
            {
                m_OnValueChanged.Invoke(m_IsOn);
            }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && IsActive() && IsInteractable())
            {
                isOn = !isOn;
            }
        }
    }
}
