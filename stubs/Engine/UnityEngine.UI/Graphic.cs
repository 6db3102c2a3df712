// Stand-in for UnityEngine.UI's Graphic (the Unity engine is not here): a coloured UI element.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField]
        private Color m_Color = Color.white;

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public RectTransform rectTransform
        {
            get { return (RectTransform)transform; }
        }

        public virtual void SetNativeSize()
        {
            // As in Unity, a plain graphic has no native size; Image and RawImage override this.
        }
    }
}
