// Stand-in for UnityEngine's Sprite (the Unity engine is not here): a named area of a texture.
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        private Texture2D m_Texture;
        private Rect m_Rect;
        private Vector2 m_Pivot;

        private Sprite()
        {
        }

        public Texture2D texture { get { return m_Texture; } }
        public Rect rect { get { return m_Rect; } }
        public Vector2 pivot { get { return m_Pivot; } }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { m_Texture = texture, m_Rect = rect, m_Pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height) };
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return Create(texture, rect, pivot);
        }

        // A blank 100x100 sprite with the given name (placeholders and missing art).
        internal static Sprite Blank(string spriteName)
        {
            Texture2D tex = new Texture2D(100, 100) { name = spriteName };
            Sprite s = Create(tex, new Rect(0f, 0f, 100f, 100f), new Vector2(0.5f, 0.5f));
            s.name = spriteName;
            return s;
        }
    }
}
