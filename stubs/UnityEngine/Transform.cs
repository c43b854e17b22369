// Stand-in for UnityEngine.Transform and RectTransform: the hierarchy, sibling order and positions.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space
    {
        World,
        Self
    }

    public class Transform : Component, IEnumerable
    {
        Transform m_parent;
        List<Transform> m_children = new List<Transform>();
        Vector3 m_localPosition = Vector3.zero;
        Quaternion m_localRotation = Quaternion.identity;
        Vector3 m_localScale = Vector3.one;

        internal Transform()
        {
        }

        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value); }
        }

        public int childCount
        {
            get { return m_children.Count; }
        }

        public Transform GetChild(int index)
        {
            // On a placeholder object the children up to the index asked for are made, as the prefab held them.
            while (gameObject.placeholder && m_children.Count <= index)
            {
                MakeChild(m_children.Count.ToString());
            }
            return m_children[index];
        }

        /// <summary>
        /// The loop runs over a copy of the children taken when it starts, so adding or removing
        /// children during a foreach does not change what it visits; Unity's enumerator reads the
        /// children by index as it goes, so such changes there can skip or repeat children.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return m_children.ToArray().GetEnumerator();
        }

        public Vector3 localPosition
        {
            get { return m_localPosition; }
            set { m_localPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return m_localRotation; }
            set { m_localRotation = value; }
        }

        public Vector3 localScale
        {
            get { return m_localScale; }
            set { m_localScale = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return m_localRotation.eulerAngles; }
            set { m_localRotation = Quaternion.Euler(value); }
        }

        public Quaternion rotation
        {
            get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
            set { m_localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        /// <summary>
        /// Multiplies the scales axis by axis up the chain and never looks at rotation; Unity's
        /// lossyScale is taken from the world matrix, so a rotated parent changes it there.
        /// </summary>
        public Vector3 lossyScale
        {
            get { return m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); }
        }

        public Vector3 position
        {
            get { return m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
            set { m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        /// <summary>
        /// Private here, while Unity's TransformPoint and InverseTransformPoint are public.
        /// </summary>
        Vector3 TransformPoint(Vector3 p)
        {
            return position + rotation * Vector3.Scale(lossyScale, p);
        }

        Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale;
            Vector3 v = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
        }

        public void Translate(Vector3 translation, Space relativeTo = Space.Self)
        {
            position = position + (relativeTo == Space.Self ? rotation * translation : translation);
        }

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            if (p == m_parent)
            {
                return;
            }
            bool was = gameObject.activeInHierarchy;
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = lossyScale;
            if (m_parent == null)
            {
                Engine.roots.Remove(gameObject);
            }
            else
            {
                m_parent.m_children.Remove(this);
            }
            if (p == null)
            {
                m_parent = null;
                Engine.roots.Add(gameObject);
            }
            else
            {
                Attach(p);
            }
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = m_parent == null ? Vector3.one : m_parent.lossyScale;
                m_localScale = new Vector3(ps.x == 0 ? 0 : scale.x / ps.x, ps.y == 0 ? 0 : scale.y / ps.y, ps.z == 0 ? 0 : scale.z / ps.z);
            }
            if (!was && gameObject.activeInHierarchy)
            {
                Engine.Activate(gameObject);
            }
            else if (was && !gameObject.activeInHierarchy)
            {
                Engine.Deactivate(gameObject);
            }
        }

        internal void Attach(Transform p)
        {
            m_parent = p;
            p.m_children.Add(this);
        }

        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in t.m_children)
                {
                    if (child.name == part && !child.destroyed)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                {
                    if (!t.gameObject.placeholder)
                    {
                        return null;
                    }
                    next = t.MakeChild(part);
                }
                t = next;
            }
            return t;
        }

        public Transform FindChild(string name)
        {
            return Find(name);
        }

        // On a placeholder object a missing child is made when asked for: active and empty, and placed in
        // name order among its siblings, as numbered pages or slots stand in a prefab.
        Transform MakeChild(string childName)
        {
            GameObject go = new GameObject(childName, false, true);
            go.placeholder = true;
            go.isAsset = gameObject.isAsset;
            go.tag = "Collision";
            int index = m_children.FindIndex(child => string.CompareOrdinal(child.name, childName) > 0);
            go.transform.m_parent = this;
            m_children.Insert(index < 0 ? m_children.Count : index, go.transform);
            return go.transform;
        }

        internal Transform ActiveChild(string childName)
        {
            foreach (Transform child in m_children)
            {
                if (child.name == childName && child.gameObject.activeInHierarchy)
                {
                    return child;
                }
            }
            return null;
        }

        internal void RemoveFromParent()
        {
            if (m_parent != null)
            {
                m_parent.m_children.Remove(this);
            }
            m_parent = null;
        }

        internal virtual void CopyTo(Transform t)
        {
            t.m_localPosition = m_localPosition;
            t.m_localRotation = m_localRotation;
            t.m_localScale = m_localScale;
        }

        // Puts t in this transform's place in the hierarchy (Unity swaps Transform for RectTransform so).
        internal void ReplaceWith(Transform t)
        {
            t.m_parent = m_parent;
            if (m_parent != null)
            {
                m_parent.m_children[m_parent.m_children.IndexOf(this)] = t;
            }
            t.m_children = m_children;
            foreach (Transform child in m_children)
            {
                child.m_parent = t;
            }
            m_children = new List<Transform>();
            m_parent = null;
        }
    }

    public class RectTransform : Transform
    {
        Vector2 m_sizeDelta = new Vector2(100, 100);
        Vector2 m_anchorMin = new Vector2(0.5f, 0.5f);
        Vector2 m_anchorMax = new Vector2(0.5f, 0.5f);
        Vector2 m_pivot = new Vector2(0.5f, 0.5f);
        Vector2 m_offsetMin;
        Vector2 m_offsetMax;

        internal RectTransform()
        {
        }

        /// <summary>
        /// Reads and writes only localPosition's x and y, whatever the anchors and pivot are; in
        /// Unity anchoredPosition is measured from the anchor reference point, so it equals
        /// localPosition only when that point falls on the parent's pivot.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Vector2 sizeDelta
        {
            get { return m_sizeDelta; }
            set { m_sizeDelta = value; }
        }

        public Vector2 anchorMin
        {
            get { return m_anchorMin; }
            set { m_anchorMin = value; }
        }

        public Vector2 anchorMax
        {
            get { return m_anchorMax; }
            set { m_anchorMax = value; }
        }

        public Vector2 pivot
        {
            get { return m_pivot; }
            set { m_pivot = value; }
        }

        /// <summary>
        /// Stored on their own here, so setting sizeDelta, the anchors or the pivot never changes
        /// them; in Unity offsetMin and offsetMax are derived from those values and move with them.
        /// </summary>
        public Vector2 offsetMin
        {
            get { return m_offsetMin; }
            set { m_offsetMin = value; }
        }

        public Vector2 offsetMax
        {
            get { return m_offsetMax; }
            set { m_offsetMax = value; }
        }

        internal override void CopyTo(Transform t)
        {
            base.CopyTo(t);
            RectTransform r = t as RectTransform;
            if (r != null)
            {
                r.m_sizeDelta = m_sizeDelta;
                r.m_anchorMin = m_anchorMin;
                r.m_anchorMax = m_anchorMax;
                r.m_pivot = m_pivot;
                r.m_offsetMin = m_offsetMin;
                r.m_offsetMax = m_offsetMax;
            }
        }
    }
}
