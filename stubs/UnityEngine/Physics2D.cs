// Stand-in for UnityEngine.Collider2D, BoxCollider2D and PolygonCollider2D: settings only; contacts
// come from the player (see DESIGN.md, Physics).
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        bool m_isTrigger;
        Vector2 m_offset;

        public bool isTrigger
        {
            get { return m_isTrigger; }
            set { m_isTrigger = value; }
        }

        public Vector2 offset
        {
            get { return m_offset; }
            set { m_offset = value; }
        }
    }

    public sealed class BoxCollider2D : Collider2D
    {
        Vector2 m_size = new Vector2(1f, 1f);

        public Vector2 size
        {
            get { return m_size; }
            internal set { m_size = value; }
        }
    }

    public sealed class PolygonCollider2D : Collider2D
    {
    }
}
