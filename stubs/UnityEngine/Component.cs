// Stand-in for UnityEngine.Component and Behaviour: a part of a GameObject, enabled or not.
namespace UnityEngine
{
    /// <summary>
    /// Forwards gameObject, transform, tag and component lookups to the owner; Behaviour sends
    /// OnEnable or OnDisable when enabled changes, only once awoken and active in hierarchy.
    /// </summary>
    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject
        {
            get { return owner; }
        }

        public Transform transform
        {
            get { return owner.transform; }
        }

        public string tag
        {
            get { return owner.tag; }
        }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return owner.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return owner.GetComponentsInChildren<T>(includeInactive);
        }

        // Gives a component made on request for a placeholder object the blank state its prefab would have had.
        internal virtual void OnPlaceholder()
        {
        }
    }

    public class Behaviour : Component
    {
        bool m_enabled = true;

        internal bool awoken;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (value == m_enabled)
                {
                    return;
                }
                m_enabled = value;
                if (awoken && owner.activeInHierarchy)
                {
                    Engine.Call(this, value ? "OnEnable" : "OnDisable");
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_enabled && !destroyed && owner.activeInHierarchy; }
        }
    }
}
