// Stand-in for UnityEngine's Behaviour (the Unity engine is not here): a component that can be
// enabled and disabled; the state changes send OnEnable/OnDisable.
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        [SerializeField]
        private bool m_Enabled = true;

        // Lifecycle bookkeeping (not serialized, so a clone starts fresh).
        internal bool m_Awoken;
        internal bool m_Live;
        internal bool m_Started;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                {
                    return;
                }
                m_Enabled = value;
                Scene.OnEnabledChanged(this);
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy; }
        }
    }
}
