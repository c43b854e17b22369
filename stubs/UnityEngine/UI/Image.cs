// Stand-in for UnityEngine.UI.Image: a sprite with fill amount; SetNativeSize takes the sprite's size.
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        Sprite m_sprite;
        Sprite m_overrideSprite;
        float m_fillAmount = 1f;

        public Sprite sprite
        {
            get { return m_sprite; }
            set { m_sprite = value; }
        }

        // Shown instead of sprite while set; reads back the sprite shown.
        public Sprite overrideSprite
        {
            get { return m_overrideSprite != null ? m_overrideSprite : m_sprite; }
            set { m_overrideSprite = value; }
        }

        public float fillAmount
        {
            get { return m_fillAmount; }
            set { m_fillAmount = Mathf.Clamp01(value); }
        }

        public override void SetNativeSize()
        {
            Sprite shown = overrideSprite;
            if (shown != null)
            {
                rectTransform.sizeDelta = new Vector2(shown.rect.width, shown.rect.height);
            }
        }

        internal override void OnPlaceholder()
        {
            m_sprite = new Sprite(gameObject.name);
        }
    }
}
