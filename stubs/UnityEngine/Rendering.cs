// Stand-in for UnityEngine.Sprite, Material, Renderer and SpriteRenderer: blank assets and the bounds
// the scripts read. A blank sprite is 100 x 100 pixels at 100 pixels a unit.
namespace UnityEngine
{
    public sealed class Material : Object
    {
        internal Material(string name)
        {
            this.name = name;
        }
    }

    public sealed class Sprite : Object
    {
        const float pixelsPerUnit = 100f;

        internal Sprite(string name)
        {
            this.name = name;
        }

        internal Rect rect
        {
            get { return new Rect(0f, 0f, 100f, 100f); }
        }

        // Centred on the pivot (the middle), in world units.
        public Bounds bounds
        {
            get { return new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f)); }
        }
    }

    public class Renderer : Component
    {
        public Bounds bounds
        {
            get { return WorldBounds(); }
        }

        internal virtual Bounds WorldBounds()
        {
            return new Bounds(transform.position, Vector3.zero);
        }
    }

    public sealed class SpriteRenderer : Renderer
    {
        Sprite m_sprite;
        Color m_color = Color.white;
        bool m_flipX;

        public Sprite sprite
        {
            get { return m_sprite; }
            set { m_sprite = value; }
        }

        public Color color
        {
            get { return m_color; }
            set { m_color = value; }
        }

        public bool flipX
        {
            get { return m_flipX; }
            set { m_flipX = value; }
        }

        // The sprite's bounds scaled by the transform and placed at its position (rotation ignored).
        internal override Bounds WorldBounds()
        {
            if (m_sprite == null)
            {
                return base.WorldBounds();
            }
            Vector3 scale = transform.lossyScale;
            Bounds b = m_sprite.bounds;
            Vector3 center = transform.position + Vector3.Scale(b.center, scale);
            Vector3 size = Vector3.Scale(b.size, new Vector3(Mathf.Abs(scale.x), Mathf.Abs(scale.y), Mathf.Abs(scale.z)));
            return new Bounds(center, size);
        }

        internal override void OnPlaceholder()
        {
            m_sprite = new Sprite(gameObject.name);
        }
    }
}
