// Stand-in for UnityEngine.Object: names, Unity's null for destroyed objects, Destroy and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string m_name = "";

        internal bool destroyed;

        // A component has the name of its GameObject.
        public string name
        {
            get
            {
                Component c = this as Component;
                return !ReferenceEquals(c, null) && !ReferenceEquals(c.owner, null) ? c.owner.name : m_name;
            }
            set
            {
                Component c = this as Component;
                if (!ReferenceEquals(c, null) && !ReferenceEquals(c.owner, null))
                {
                    c.owner.name = value;
                }
                else
                {
                    m_name = value;
                }
            }
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b))
            {
                return IsNull(a) && IsNull(b);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object o)
        {
            if (o != null && !(o is Object))
            {
                return false;
            }
            return this == (Object)o;
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            // Uses the field rather than name, so a component attached to a GameObject shows its
            // own, usually empty, name field, where Unity shows the GameObject's name.
            return m_name + " (" + GetType().FullName + ")";
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            if (!IsNull(obj))
            {
                Engine.ScheduleDestroy(obj, t);
            }
        }

        public static void DestroyImmediate(Object obj)
        {
            if (!IsNull(obj))
            {
                Engine.DestroyNow(obj);
            }
        }

        /// <summary>
        /// Does nothing in this stub; in Unity the target's root object is kept when a new scene
        /// loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            if (original is GameObject)
            {
                return (T)(Object)Clone((GameObject)(Object)original, null, true);
            }
            Component c = (Component)(Object)original;
            GameObject copy = Clone(c.gameObject, null, true);
            return (T)(Object)copy.GetComponents()[c.gameObject.GetComponents().IndexOf(c)];
        }

        public static GameObject Instantiate(GameObject original, Transform parent, bool worldPositionStays)
        {
            return Clone(original, parent, worldPositionStays);
        }

        // A copy of the hierarchy with each component and its fields, named "Name(Clone)"; the copy is in
        // the scene and its components get Awake and OnEnable once it is whole.
        static GameObject Clone(GameObject original, Transform parent, bool worldPositionStays)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            copy.name = original.name + "(Clone)";
            Engine.roots.Add(copy);
            if (parent != null)
            {
                copy.transform.SetParent(parent, worldPositionStays);
            }
            if (copy.activeInHierarchy)
            {
                Engine.Activate(copy);
            }
            return copy;
        }

        static GameObject CopyTree(GameObject original, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(original.name, false, original.transform is RectTransform);
            copy.placeholder = original.placeholder;
            copy.tag = original.tag;
            copy.activeSelfValue = original.activeSelf;
            original.transform.CopyTo(copy.transform);
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component c in original.GetComponents())
            {
                if (!(c is Transform))
                {
                    Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                    copy.Attach(cc);
                    map[c] = cc;
                }
            }
            foreach (Transform child in original.transform)
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.Attach(copy.transform);
            }
            return copy;
        }

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool stand_in = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Project types get only their public fields copied, so a private field marked
                    // [SerializeField] keeps its default in the copy, where Unity would copy it.
                    if ((f.IsPublic || stand_in) && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                    {
                        f.SetValue(to, CopyValue(f.GetValue(from), map));
                    }
                }
            }
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            if (!ReferenceEquals(o, null) && map.ContainsKey(o))
            {
                return map[o];
            }
            if (value is Events.UnityEvent)
            {
                // A UnityEvent comes out as a new, empty instance here; Unity's Instantiate copies
                // its persistent listeners.
                return Activator.CreateInstance(value.GetType());
            }
            if (value is Array)
            {
                Array a = (Array)((Array)value).Clone();
                for (int i = 0; i < a.Length; i++)
                {
                    a.SetValue(CopyValue(a.GetValue(i), map), i);
                }
                return a;
            }
            if (value is IList && value.GetType().IsGenericType)
            {
                IList list = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in (IList)value)
                {
                    list.Add(CopyValue(item, map));
                }
                return list;
            }
            return value;
        }
    }
}
