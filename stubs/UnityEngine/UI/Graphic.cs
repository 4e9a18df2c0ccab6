// Stand-in for UnityEngine.UI's Graphic, MaskableGraphic, Image and RawImage: colours, sprites and textures as data, nothing drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        private Color m_Color = Color.white;

        public bool raycastTarget = true;

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public RectTransform rectTransform
        {
            get { return (RectTransform)transform; }
        }

        // No fade here: the alpha is set at once.
        public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            // Unity's cross-fade tweens the CanvasRenderer alpha and leaves color unchanged; here
            // the alpha is written into color itself.
            Color c = color;
            c.a = alpha;
            color = c;
        }

        public virtual void SetNativeSize()
        {
        }

        public virtual void SetAllDirty()
        {
        }

        public virtual void SetVerticesDirty()
        {
        }

        public virtual void SetLayoutDirty()
        {
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
        public bool maskable = true;
    }

    public class Image : MaskableGraphic
    {
        public enum Type
        {
            Simple,
            Sliced,
            Tiled,
            Filled,
        }

        public enum FillMethod
        {
            Horizontal,
            Vertical,
            Radial90,
            Radial180,
            Radial360,
        }

        private Sprite m_Sprite;
        private Sprite m_OverrideSprite;
        private float m_FillAmount = 1f;

        public Type type;
        public bool preserveAspect;
        public bool fillCenter = true;
        public FillMethod fillMethod = FillMethod.Radial360;
        public bool fillClockwise = true;
        public int fillOrigin;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        public Sprite overrideSprite
        {
            get { return m_OverrideSprite != null ? m_OverrideSprite : m_Sprite; }
            set { m_OverrideSprite = value; }
        }

        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }

        public float preferredWidth
        {
            // Reference pixels per unit is fixed at 100 here, where Unity takes it from the
            // canvas.
            get { return overrideSprite != null ? overrideSprite.rect.width * 100f / overrideSprite.pixelsPerUnit : 0f; }
        }

        public float preferredHeight
        {
            get { return overrideSprite != null ? overrideSprite.rect.height * 100f / overrideSprite.pixelsPerUnit : 0f; }
        }

        // The size of the sprite in pixels (at 100 pixels per unit).
        public override void SetNativeSize()
        {
            if (overrideSprite == null)
            {
                return;
            }
            RectTransform rt = rectTransform;
            rt.anchorMax = rt.anchorMin;
            rt.sizeDelta = new Vector2(preferredWidth, preferredHeight);
        }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;
        public Rect uvRect = new Rect(0f, 0f, 1f, 1f);

        public override void SetNativeSize()
        {
            if (texture != null)
            {
                RectTransform rt = rectTransform;
                rt.anchorMax = rt.anchorMin;
                // uvRect is ignored here, unlike Unity, which scales each side of the texture size
                // by uvRect's width or height.
                rt.sizeDelta = new Vector2(texture.width, texture.height);
            }
        }
    }
}
