/*
 * Stores player integers in PlayerPrefs, giving the default for a missing key and saving right
 * after each write.
 */
using UnityEngine;

namespace GameUtil
{
    /// <summary>
    /// 玩家本地存储
    /// </summary>
    public class PlayerUtils
    {
        public static int GetInt(string key, int defaultValue = 0)
        {
            return PlayerPrefs.GetInt(key, defaultValue);
        }

        public static void Save(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
            PlayerPrefs.Save();
        }
    }
}
