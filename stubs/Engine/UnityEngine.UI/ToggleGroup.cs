// Stand-in for UnityEngine.UI's ToggleGroup (the Unity engine is not here). Its members are the
// active toggles whose group (see Toggle) is this one.
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.StandIn;

namespace UnityEngine.UI
{
    public class ToggleGroup : UIBehaviour
    {
        [SerializeField]
        private bool m_AllowSwitchOff;

        public bool allowSwitchOff
        {
            get { return m_AllowSwitchOff; }
            set { m_AllowSwitchOff = value; }
        }

        private List<Toggle> Members()
        {
            List<Toggle> list = new List<Toggle>();
            foreach (Toggle t in AllToggles())
            {
                if (t.IsActive() && t.EffectiveGroup == this && !list.Contains(t))
                {
                    list.Add(t);
                }
            }
            return list;
        }

        // Toggles below this group, and toggles anywhere in its world (scene or asset) pointing at it.
        private IEnumerable<Toggle> AllToggles()
        {
            foreach (Toggle t in GetComponentsInChildren<Toggle>(true))
            {
                yield return t;
            }
            foreach (Object o in gameObject.m_InScene ? Scene.FindObjects(typeof(Toggle)) : new Object[0])
            {
                yield return (Toggle)o;
            }
        }

        internal void NotifyToggleOn(Toggle toggle, bool sendCallback)
        {
            foreach (Toggle t in Members())
            {
                if (t != toggle)
                {
                    if (sendCallback)
                    {
                        t.isOn = false;
                    }
                    else
                    {
                        t.SetIsOnWithoutNotify(false);
                    }
                }
            }
        }

        public bool AnyTogglesOn()
        {
            return Members().Exists(t => t.isOn);
        }
    }
}
