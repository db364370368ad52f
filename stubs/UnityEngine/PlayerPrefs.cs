// Stand-in for Unity's UnityEngine.PlayerPrefs: the player's preferences, kept in memory.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps preferences in memory only; Save does nothing here, whereas Unity's writes them to
    /// disk.
    /// </summary>
    public class PlayerPrefs
    {
        private static Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return prefs.ContainsKey(key) ? (int)prefs[key] : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            prefs[key] = value;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return prefs.ContainsKey(key) ? (string)prefs[key] : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            prefs[key] = value;
        }

        public static void Save()
        {
        }
    }
}
