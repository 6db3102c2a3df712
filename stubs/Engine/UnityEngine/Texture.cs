// Stand-in for UnityEngine's Texture and Texture2D (the Unity engine is not here): a size and,
// once loaded, the encoded image bytes (pixels are not decoded).
namespace UnityEngine
{
    public class Texture : Object
    {
        internal int m_Width;
        internal int m_Height;

        public virtual int width { get { return m_Width; } set { m_Width = value; } }
        public virtual int height { get { return m_Height; } set { m_Height = value; } }
    }

    public class Texture2D : Texture
    {
        // The encoded image given to LoadImage (null until then).
        internal byte[] m_Encoded;

        public Texture2D(int width, int height)
        {
            m_Width = width;
            m_Height = height;
        }
    }
}
