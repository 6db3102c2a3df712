// Stand-in for UnityEngine.UI's ScrollRect (the Unity engine is not here): holds the content
// that list panels fill; placeholder prefabs give it a blank "m_Content" child.
using UnityEngine.EventSystems;
using UnityEngine.StandIn;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        [SerializeField]
        [PlaceholderChild]
        private RectTransform m_Content;

        public RectTransform content
        {
            get { return m_Content; }
            set { m_Content = value; }
        }
    }
}
