// Stand-in for the Unity engine: PlayerPrefs kept in a JSON file, so that progress survives a
// restart. Its folder is settable (stand-in-only), so that tests keep their own.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static string s_folder = AppContext.BaseDirectory;
        static Store s_store;
        static bool s_dirty;

        public static string folder
        {
            get { return s_folder; }
            set { s_folder = value; Reload(); }
        }

        static string file { get { return Path.Combine(s_folder, "PlayerPrefs.json"); } }

        static Store store
        {
            get
            {
                if (s_store == null) Reload();
                return s_store;
            }
        }

        internal static void Reload()
        {
            s_store = File.Exists(file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(file)) : new Store();
            s_dirty = false;
        }

        static void Changed(string key)
        {
            store.ints.Remove(key); store.floats.Remove(key); store.strings.Remove(key);
            s_dirty = true;
        }

        public static void SetInt(string key, int value) { Changed(key); store.ints[key] = value; }
        public static void SetFloat(string key, float value) { Changed(key); store.floats[key] = value; }
        public static void SetString(string key, string value) { Changed(key); store.strings[key] = value; }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int v;
            return store.ints.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            float v;
            return store.floats.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string v;
            return store.strings.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static bool HasKey(string key)
        {
            return store.ints.ContainsKey(key) || store.floats.ContainsKey(key) || store.strings.ContainsKey(key);
        }

        public static void DeleteKey(string key) { Changed(key); }

        public static void DeleteAll() { s_store = new Store(); s_dirty = true; Save(); }

        /// <summary>
        /// Nothing reaches the file until Save or DeleteAll runs, unlike Unity, which also writes
        /// PlayerPrefs when the application quits.
        /// </summary>
        public static void Save()
        {
            if (!s_dirty) return;
            Directory.CreateDirectory(s_folder);
            File.WriteAllText(file, JsonSerializer.Serialize(store));
            s_dirty = false;
        }
    }
}
