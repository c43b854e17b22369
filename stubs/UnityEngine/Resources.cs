// Stand-in for UnityEngine.Resources: there are no assets, so each path gives a blank placeholder, a
// GameObject prefab named after the path's last part (on which missing children and components are made
// when asked for, see GameObject) or a blank Sprite, AudioClip or Material.
using System;
using System.Collections.Generic;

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

        internal static void Reset()
        {
            assets.Clear();
        }
    }
}
