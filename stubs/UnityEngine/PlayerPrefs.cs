// Stand-in for UnityEngine.PlayerPrefs: the values live in PlayerPrefs.json in
// Application.persistentDataPath, read on first use and written on every change.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        // One key holds one value of one kind, as in Unity.
        private class Store
        {
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
        }

        private static Store s_store;
        private static string s_file;

        private static Store Loaded
        {
            get
            {
                if (s_store == null)
                {
                    s_file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                    s_store = File.Exists(s_file)
                        ? JsonSerializer.Deserialize<Store>(File.ReadAllText(s_file))
                        : new Store();
                }
                return s_store;
            }
        }

        /// <summary>
        /// Private here, so callers have no PlayerPrefs.Save to call as Unity offers; instead every
        /// Set and Delete writes the whole file at once.
        /// </summary>
        private static void Save()
        {
            File.WriteAllText(s_file, JsonSerializer.Serialize(s_store, new JsonSerializerOptions { WriteIndented = true }));
        }

        private static void Remove(string key)
        {
            Store store = Loaded;
            store.strings.Remove(key);
            store.floats.Remove(key);
            store.ints.Remove(key);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string value;
            return Loaded.strings.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Remove(key);
            s_store.strings[key] = value;
            Save();
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            float value;
            return Loaded.floats.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            Remove(key);
            s_store.floats[key] = value;
            Save();
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return Loaded.ints.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Remove(key);
            s_store.ints[key] = value;
            Save();
        }

        public static bool HasKey(string key)
        {
            Store store = Loaded;
            return store.strings.ContainsKey(key) || store.floats.ContainsKey(key) || store.ints.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            Loaded.strings.Clear();
            s_store.floats.Clear();
            s_store.ints.Clear();
            Save();
        }

        // Forget the loaded values; the next use reads the file again (PLAYER_DATA may have changed).
        internal static void Reset()
        {
            s_store = null;
            s_file = null;
        }
    }
}
