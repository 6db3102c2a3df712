// Stand-in for UnityEngine.UI's RawImage (the Unity engine is not here): shows a texture.
namespace UnityEngine.UI
{
    public class RawImage : Graphic
    {
        [SerializeField]
        private Texture m_Texture;

        public Texture texture
        {
            get { return m_Texture; }
            set { m_Texture = value; }
        }

        public override void SetNativeSize()
        {
            if (m_Texture != null)
            {
                rectTransform.sizeDelta = new Vector2(m_Texture.width, m_Texture.height);
            }
        }
    }
}
