// Stand-in for UnityEngine.UI.ScrollRect, GridLayoutGroup and CanvasScaler: the settings the scripts
// read and write; nothing is laid out or scrolled.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
    }

    public class GridLayoutGroup : UIBehaviour
    {
        int m_constraintCount = 2;

        public int constraintCount
        {
            get { return m_constraintCount; }
            set { m_constraintCount = value; }
        }
    }

    public class CanvasScaler : UIBehaviour
    {
        float m_matchWidthOrHeight;
        Vector2 m_referenceResolution = new Vector2(800f, 600f);

        public float matchWidthOrHeight
        {
            get { return m_matchWidthOrHeight; }
            set { m_matchWidthOrHeight = value; }
        }

        // Set by the scene set-up (the player).
        public Vector2 referenceResolution
        {
            get { return m_referenceResolution; }
            internal set { m_referenceResolution = value; }
        }
    }
}
