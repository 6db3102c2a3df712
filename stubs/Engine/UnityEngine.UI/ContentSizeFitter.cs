// Stand-in for UnityEngine.UI's ContentSizeFitter (the Unity engine is not here): the fit modes
// are kept; there is no layout.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ContentSizeFitter : UIBehaviour
    {
        public enum FitMode
        {
            Unconstrained,
            MinSize,
            PreferredSize
        }

        [SerializeField]
        private FitMode m_VerticalFit = FitMode.Unconstrained;

        public FitMode verticalFit
        {
            get { return m_VerticalFit; }
            set { m_VerticalFit = value; }
        }
    }
}
