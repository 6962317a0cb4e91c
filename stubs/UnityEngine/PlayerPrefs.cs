// Part of the plain stand-in for the Unity engine (and the phone): PlayerPrefs kept in a JSON file in persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        internal sealed class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        static Store store;
        static string loadedFrom;

        static PlayerPrefs()
        {
            Engine.Resetting += () => store = null;
        }

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        // Loaded on first use, and again when the persistent folder changes (a fresh run or test).
        static Store S
        {
            get
            {
                string path = FilePath;
                if (store == null || loadedFrom != path)
                {
                    loadedFrom = path;
                    store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
                }
                return store;
            }
        }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, JsonSerializer.Serialize(S));
        }

        static void Set<T>(Dictionary<string, T> d, string key, T value)
        {
            S.Ints.Remove(key);
            S.Floats.Remove(key);
            S.Strings.Remove(key);
            d[key] = value;
            // Each change writes the whole store to disk at once, where Unity keeps changes in
            // memory until Save is called or the application quits.
            Save();
        }

        static T Get<T>(Dictionary<string, T> d, string key, T defaultValue)
        {
            T v;
            return d.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value) { Set(S.Ints, key, value); }
        public static void SetFloat(string key, float value) { Set(S.Floats, key, value); }
        public static void SetString(string key, string value) { Set(S.Strings, key, value); }
        public static int GetInt(string key, int defaultValue = 0) { return Get(S.Ints, key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(S.Floats, key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(S.Strings, key, defaultValue); }

        public static bool HasKey(string key) => S.Ints.ContainsKey(key) || S.Floats.ContainsKey(key) || S.Strings.ContainsKey(key);

        public static void DeleteKey(string key)
        {
            S.Ints.Remove(key);
            S.Floats.Remove(key);
            S.Strings.Remove(key);
            // Deleting also writes to disk at once, unlike Unity, which waits for Save or quit.
            Save();
        }

        public static void DeleteAll()
        {
            store = new Store();
            loadedFrom = FilePath;
            Save();
        }
    }
}
