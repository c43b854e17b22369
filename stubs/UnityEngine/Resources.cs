// Stand-in for UnityEngine.Resources: there are no assets, so each path gives a blank placeholder, a
// GameObject prefab named after the path's last part (on which missing children and components are made
// when asked for, see GameObject) or a blank Sprite, AudioClip or Material. A prefab carries the project's
// MonoBehaviour named like it, with its engine references filled, as the real prefab held it, and the
// children that the game's src/Resources/<path>.prefab.txt lists.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(GameObject));
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            return new T[] { Load<T>(path) };
        }

        public static void UnloadUnusedAssets()
        {
        }

        static Object Load(string path, Type type)
        {
            string key = type.Name + ":" + path;
            Object asset;
            if (!assets.TryGetValue(key, out asset))
            {
                string name = path.Substring(path.LastIndexOf('/') + 1);
                if (type == typeof(GameObject))
                {
                    GameObject prefab = new GameObject(name, false, true);
                    prefab.placeholder = true;
                    prefab.isAsset = true;
                    prefab.tag = "Collision";
                    Held(prefab, path);
                    Type script = Script(name);
                    if (script != null)
                    {
                        prefab.AddComponent(script, true);
                    }
                    asset = prefab;
                }
                else if (type == typeof(Sprite))
                {
                    asset = new Sprite(name);
                }
                else if (type == typeof(AudioClip))
                {
                    asset = new AudioClip(name);
                }
                else if (type == typeof(Material))
                {
                    asset = new Material(name);
                }
                assets[key] = asset;
            }
            return asset;
        }

        // The children a prefab held that a placeholder cannot make on request, one a line (after '#' lines):
        // the path, the components the child holds, and `hidden` where it starts inactive.
        static void Held(GameObject prefab, string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".prefab.txt");
            foreach (string line in File.Exists(file) ? File.ReadAllLines(file) : new string[0])
            {
                string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0 || words[0].StartsWith("#"))
                {
                    continue;
                }
                GameObject child = prefab.transform.Find(words[0]).gameObject;
                for (int i = 1; i < words.Length; i++)
                {
                    if (words[i] == "hidden")
                    {
                        child.SetActive(false);
                    }
                    else
                    {
                        child.AddComponent(Array.Find(typeof(Object).Assembly.GetTypes(), t => t.Name == words[i] && typeof(Component).IsAssignableFrom(t)));
                    }
                }
            }
        }

        // The project's MonoBehaviour named like the prefab, which the prefab held; not one that the code
        // adds itself with AddComponent<T>, or as a subclass of the type it casts AddComponent(Type) to.
        static Type Script(string name)
        {
            if (addedByCode == null)
            {
                addedByCode = new List<Type>();
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    if (Array.Exists(a.GetReferencedAssemblies(), r => r.Name == typeof(Object).Assembly.GetName().Name))
                    {
                        projectAssemblies.Add(a);
                        foreach (Type t in a.GetTypes())
                        {
                            ScanAddComponent(t);
                        }
                    }
                }
            }
            foreach (Assembly a in projectAssemblies)
            {
                foreach (Type t in a.GetTypes())
                {
                    if (t.Name == name && typeof(MonoBehaviour).IsAssignableFrom(t) && !t.IsAbstract && !addedByCode.Exists(added => added.IsAssignableFrom(t)))
                    {
                        return t;
                    }
                }
            }
            return null;
        }

        // Reads the calls to AddComponent in the type's method bodies (call/callvirt, then isinst).
        static void ScanAddComponent(Type type)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            List<MethodBase> bodies = new List<MethodBase>(type.GetMethods(all));
            bodies.AddRange(type.GetConstructors(all));
            foreach (MethodBase m in bodies)
            {
                byte[] il = m.GetMethodBody() == null ? null : m.GetMethodBody().GetILAsByteArray();
                for (int i = 0; il != null && i + 5 <= il.Length; i++)
                {
                    if (il[i] != 0x28 && il[i] != 0x6F)
                    {
                        continue;
                    }
                    MethodBase called;
                    try
                    {
                        called = type.Module.ResolveMethod(BitConverter.ToInt32(il, i + 1));
                    }
                    catch (Exception)
                    {
                        continue;
                    }
                    if (called.Name != "AddComponent" || called.DeclaringType != typeof(GameObject))
                    {
                        continue;
                    }
                    if (called.IsGenericMethod)
                    {
                        addedByCode.Add(((MethodInfo)called).GetGenericArguments()[0]);
                    }
                    else if (i + 10 <= il.Length && il[i + 5] == 0x75)
                    {
                        addedByCode.Add(type.Module.ResolveType(BitConverter.ToInt32(il, i + 6)));
                    }
                }
            }
        }

        static List<Type> addedByCode;
        static readonly List<Assembly> projectAssemblies = new List<Assembly>();

        internal static void Reset()
        {
            assets.Clear();
        }
    }
}
