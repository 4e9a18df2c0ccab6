// Stand-in for UnityEngine's Renderer, SpriteRenderer, MeshRenderer, TextMesh, ParticleSystem and Animator: data only, nothing drawn.
namespace UnityEngine
{
    public enum SpriteDrawMode
    {
        Simple,
        Sliced,
        Tiled,
    }

    public enum ScaleMode
    {
        StretchToFill,
        ScaleAndCrop,
        ScaleToFit,
    }

    public class Renderer : Component
    {
        private bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            set { m_enabled = value; }
        }

        public int sortingOrder { get; set; }

        public string sortingLayerName { get; set; } = "Default";
    }

    public sealed class SpriteRenderer : Renderer
    {
        private Sprite m_sprite;
        private Vector2 m_size = Vector2.one;

        public Color color = Color.white;
        public SpriteDrawMode drawMode;
        public bool flipX;
        public bool flipY;

        public Sprite sprite
        {
            get
            {
                return m_sprite;
            }
            set
            {
                m_sprite = value;
                if (value != null && drawMode == SpriteDrawMode.Simple)
                {
                    m_size = value.rect.size / value.pixelsPerUnit;
                }
            }
        }

        public Vector2 size
        {
            get { return m_size; }
            set { m_size = value; }
        }
    }

    public sealed class MeshRenderer : Renderer
    {
    }

    public sealed class TextMesh : Component
    {
        private string m_text = "";

        public Color color = Color.white;
        public int fontSize;
        public TextAnchor anchor;
        public Font font;
        public bool richText = true;
        public float characterSize = 1f;
        public FontStyle fontStyle;

        public string text
        {
            get { return m_text; }
            set { m_text = value ?? ""; }
        }
    }

    public sealed class ParticleSystem : Component
    {
        private float m_startSizeMultiplier = 1f;
        private bool m_playing;

        // A view onto its particle system, as in Unity: writes through a copy reach the system.
        public struct MainModule
        {
            private readonly ParticleSystem m_system;

            internal MainModule(ParticleSystem system)
            {
                m_system = system;
            }

            public float startSizeMultiplier
            {
                get { return m_system.m_startSizeMultiplier; }
                set { m_system.m_startSizeMultiplier = value; }
            }
        }

        public MainModule main
        {
            get { return new MainModule(this); }
        }

        public bool isPlaying
        {
            get { return m_playing; }
        }

        public void Play()
        {
            // Only this system's flag changes: Unity's Play() and Stop() with no argument also act
            // on child particle systems, which this stub never reaches.
            m_playing = true;
        }

        public void Stop()
        {
            m_playing = false;
        }
    }

    public class Animator : Behaviour
    {
    }
}
