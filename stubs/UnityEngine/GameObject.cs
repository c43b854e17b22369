// Stand-in for UnityEngine.GameObject: components, active flags, Find, and the placeholder objects that
// Resources makes, on which a missing child or component is made when a script asks for it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        readonly List<Component> m_components = new List<Component>();
        Transform m_transform;
        string m_tag = "Untagged";

        internal bool activeSelfValue = true;

        // Comes from a Resources placeholder prefab (the prefab, its instances and their children).
        internal bool placeholder;

        // Part of a prefab asset, not of the scene: its components get no messages.
        internal bool isAsset;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true, false)
        {
        }

        internal GameObject(string name, bool root, bool rect)
        {
            this.name = name;
            m_transform = rect ? new RectTransform() : new Transform();
            Attach(m_transform);
            if (root)
            {
                Engine.roots.Add(this);
            }
        }

        public Transform transform
        {
            get { return m_transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public string tag
        {
            get { return m_tag; }
            // Any string is stored here; Unity rejects a tag that is not defined in the project.
            set { m_tag = value; }
        }

        public bool activeSelf
        {
            get { return activeSelfValue; }
        }

        public bool activeInHierarchy
        {
            get { return activeSelfValue && !destroyed && (m_transform.parent == null || m_transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (value == activeSelfValue)
            {
                return;
            }
            bool was = activeInHierarchy;
            activeSelfValue = value;
            if (!was && activeInHierarchy)
            {
                Engine.Activate(this);
            }
            else if (was && !activeInHierarchy)
            {
                Engine.Deactivate(this);
            }
        }

        internal List<Component> GetComponents()
        {
            return m_components;
        }

        internal void Attach(Component c)
        {
            c.owner = this;
            m_components.Add(c);
        }

        internal void Detach(Component c)
        {
            m_components.Remove(c);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            return AddComponent(componentType, false);
        }

        // serialized: the component is one a prefab would hold, so its engine fields are filled first.
        internal Component AddComponent(Type componentType, bool serialized)
        {
            if (componentType.IsAbstract)
            {
                Debug.Log("AddComponent: cannot add the abstract type " + componentType.Name);
                return null;
            }
            if (typeof(EventSystems.UIBehaviour).IsAssignableFrom(componentType))
            {
                EnsureRectTransform();
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            if (serialized)
            {
                FillReferences(c);
            }
            if (!isAsset && activeInHierarchy)
            {
                Engine.Awaken(c);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_components)
            {
                if (c is T && !c.destroyed)
                {
                    return (T)(object)c;
                }
            }
            // Where Unity gives null for a missing component, this stub, on a placeholder object,
            // adds one through MakeOnRequest; on any other object it gives null as Unity does.
            return (T)(object)MakeOnRequest(typeof(T));
        }

        public T GetComponentInChildren<T>()
        {
            foreach (T found in GetComponentsInChildren<T>())
            {
                return found;
            }
            // As with GetComponent, a placeholder object gets a missing component made here
            // instead of the null Unity would give.
            return (T)(object)MakeOnRequest(typeof(T));
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.m_components)
            {
                if (c is T && !c.destroyed)
                {
                    list.Add((T)(object)c);
                }
            }
            foreach (Transform child in go.m_transform)
            {
                Collect(child.gameObject, includeInactive, list);
            }
        }

        // On a placeholder object a missing component is added when asked for, as the prefab would have
        // had it; an abstract or interface type gives null.
        Component MakeOnRequest(Type t)
        {
            if (!placeholder)
            {
                return null;
            }
            if (t == typeof(Collider2D))
            {
                t = typeof(BoxCollider2D);
            }
            else if (t == typeof(Renderer))
            {
                t = typeof(SpriteRenderer);
            }
            if (t.IsAbstract || t.IsInterface || !typeof(Component).IsAssignableFrom(t) || typeof(Transform).IsAssignableFrom(t))
            {
                return null;
            }
            Component c = AddComponent(t, true);
            c.OnPlaceholder();
            return c;
        }

        // What a prefab serializes for a project script: each public field of an engine type (GameObject or
        // an engine component) that is still null becomes the placeholder child named after the field,
        // holding that component.
        void FillReferences(Component c)
        {
            if (c.GetType().Assembly == typeof(GameObject).Assembly)
            {
                return;
            }
            foreach (System.Reflection.FieldInfo f in c.GetType().GetFields())
            {
                Type t = f.FieldType;
                if (t == typeof(Sprite[]) && f.GetValue(c) == null)
                {
                    // A sprite array (ToolTipUnit's arrows, one a corner) holds four blank sprites.
                    f.SetValue(c, new Sprite[] { new Sprite(f.Name), new Sprite(f.Name), new Sprite(f.Name), new Sprite(f.Name) });
                    continue;
                }
                bool engine = t.Assembly == typeof(GameObject).Assembly && (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t));
                if (!engine || !ReferenceEquals(f.GetValue(c), null))
                {
                    continue;
                }
                GameObject child = transform.Find(f.Name).gameObject;
                if (t == typeof(GameObject))
                {
                    f.SetValue(c, child);
                }
                else if (typeof(Transform).IsAssignableFrom(t))
                {
                    f.SetValue(c, child.transform);
                }
                else
                {
                    Component found = null;
                    foreach (Component existing in child.m_components)
                    {
                        if (t.IsInstanceOfType(existing) && !existing.destroyed)
                        {
                            found = existing;
                        }
                    }
                    f.SetValue(c, found ?? child.MakeOnRequest(t));
                }
            }
        }

        internal void EnsureRectTransform()
        {
            if (m_transform is RectTransform)
            {
                return;
            }
            Transform old = m_transform;
            RectTransform rt = new RectTransform();
            old.CopyTo(rt);
            old.ReplaceWith(rt);
            rt.owner = this;
            m_components[m_components.IndexOf(old)] = rt;
            m_transform = rt;
            old.destroyed = true;
        }

        // Active objects, by name, or by path ("Canvas/LoginView(Clone)/StartGame"), breadth-first.
        public static GameObject Find(string name)
        {
            string[] parts = name.Trim('/').Split('/');
            Queue<Transform> queue = new Queue<Transform>();
            foreach (GameObject root in Engine.roots.ToArray())
            {
                queue.Enqueue(root.transform);
            }
            while (queue.Count > 0)
            {
                Transform t = queue.Dequeue();
                if (!t.gameObject.activeInHierarchy)
                {
                    continue;
                }
                if (t.name == parts[0])
                {
                    Transform found = t;
                    for (int i = 1; i < parts.Length && found != null; i++)
                    {
                        found = found.ActiveChild(parts[i]);
                    }
                    if (found != null)
                    {
                        return found.gameObject;
                    }
                }
                foreach (Transform child in t)
                {
                    queue.Enqueue(child);
                }
            }
            return null;
        }

        public void SendMessage(string methodName, object value = null)
        {
            if (!Engine.Send(this, methodName, value))
            {
                Debug.Log("SendMessage " + methodName + " has no receiver!");
            }
        }
    }
}
