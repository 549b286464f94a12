// Stand-in for UnityEngine's PlayerPrefs (in memory, saved as playerprefs.json in Application.persistentDataPath).
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Loaded from the file on first use and written back on Save and on every change.
    /// A key holds one kind of value; reading it as another kind gives the default.
    /// </summary>
    public static class PlayerPrefs
    {
        private class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, float> floats = new Dictionary<string, float>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        private static readonly JsonSerializerOptions s_Options = new JsonSerializerOptions { IncludeFields = true };
        private static readonly object s_Lock = new object();
        private static Store s_Store;

        private static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");

        private static Store Data
        {
            get
            {
                if (s_Store == null)
                {
                    try { s_Store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath), s_Options) : null; }
                    catch (JsonException) { s_Store = null; }
                    s_Store ??= new Store();
                }
                return s_Store;
            }
        }

        private static T Get<T>(Dictionary<string, T> map, string key, T defaultValue) { lock (s_Lock) return map.TryGetValue(key, out T v) ? v : defaultValue; }

        private static void Set<T>(Dictionary<string, T> map, string key, T value)
        {
            lock (s_Lock)
            {
                Remove(key);
                map[key] = value;
                // Every set writes the file at once, unlike Unity, which keeps changes in memory
                // until Save or until the application quits.
                Save();
            }
        }

        private static bool Remove(string key) => Data.ints.Remove(key) | Data.floats.Remove(key) | Data.strings.Remove(key);

        public static int GetInt(string key, int defaultValue = 0) => Get(Data.ints, key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(Data.strings, key, defaultValue);
        public static void SetInt(string key, int value) => Set(Data.ints, key, value);
        public static void SetFloat(string key, float value) => Set(Data.floats, key, value);
        public static void SetString(string key, string value) => Set(Data.strings, key, value ?? string.Empty);

        public static bool HasKey(string key)
        {
            lock (s_Lock) return Data.ints.ContainsKey(key) || Data.floats.ContainsKey(key) || Data.strings.ContainsKey(key);
        }

        /// <summary>Empties memory and removes the file.</summary>
        public static void DeleteAll()
        {
            lock (s_Lock)
            {
                s_Store = new Store();
                if (File.Exists(FilePath)) File.Delete(FilePath);
            }
        }

        public static void Save()
        {
            lock (s_Lock) File.WriteAllText(FilePath, JsonSerializer.Serialize(Data, s_Options));
        }
    }
}
