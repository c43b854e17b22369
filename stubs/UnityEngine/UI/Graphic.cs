// Stand-in for UnityEngine.UI.Graphic: the colour, material and raycast flag of a UI element.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        Color m_color = Color.white;
        Material m_material;
        bool m_raycastTarget = true;

        public Color color
        {
            get { return m_color; }
            set { m_color = value; }
        }

        public Material material
        {
            // Null until it is set, while Unity's Graphic then gives its default material.
            get { return m_material; }
            set { m_material = value; }
        }

        public bool raycastTarget
        {
            get { return m_raycastTarget; }
            set { m_raycastTarget = value; }
        }

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        public virtual void SetNativeSize()
        {
        }
    }
}
