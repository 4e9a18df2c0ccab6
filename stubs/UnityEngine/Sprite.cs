// Stand-in for UnityEngine.Sprite: a rectangle of a texture, as data.
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        private Texture2D m_texture;
        private Rect m_rect;
        private Vector2 m_pivot;
        private float m_pixelsPerUnit = 100f;

        private Sprite()
        {
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return Create(texture, rect, pivot, 100f);
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            Sprite s = new Sprite();
            s.m_texture = texture;
            s.m_rect = rect;
            s.m_pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height);
            s.m_pixelsPerUnit = pixelsPerUnit;
            s.name = texture != null ? texture.name : "";
            return s;
        }

        public Texture2D texture
        {
            get { return m_texture; }
        }

        public Rect rect
        {
            get { return m_rect; }
        }

        /// <summary>
        /// Always the same as rect here, whereas in Unity a sprite packed into an atlas can have a
        /// textureRect that differs from rect.
        /// </summary>
        public Rect textureRect
        {
            get { return m_rect; }
        }

        // In pixels, as in Unity.
        public Vector2 pivot
        {
            get { return m_pivot; }
        }

        public float pixelsPerUnit
        {
            get { return m_pixelsPerUnit; }
        }
    }
}
