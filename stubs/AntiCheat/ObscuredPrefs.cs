// Stand-in for CodeStage Anti-Cheat Toolkit's ObscuredPrefs: plain PlayerPrefs, nothing obscured.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public static class ObscuredPrefs
    {
        public static bool HasKey(string key) { return PlayerPrefs.HasKey(key); }

        public static int GetInt(string key, int defaultValue = 0) { return PlayerPrefs.GetInt(key, defaultValue); }
        /// <summary>
        /// Values land under the plain key, so PlayerPrefs reads them back; the toolkit stores them
        /// encrypted instead.
        /// </summary>
        public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }

        public static void SetFloat(string key, float value) { PlayerPrefs.SetFloat(key, value); }

        public static string GetString(string key, string defaultValue = "") { return PlayerPrefs.GetString(key, defaultValue); }
        public static void SetString(string key, string value) { PlayerPrefs.SetString(key, value); }

        /// <summary>Kept as an int, 1 for true.</summary>
        public static bool GetBool(string key, bool defaultValue = false) { return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0; }
        public static void SetBool(string key, bool value) { PlayerPrefs.SetInt(key, value ? 1 : 0); }
    }
}
