/*
 * Reads and writes LitJson config files. A player record under persistentDataPath takes the place
 * of the shipped file of the same name under StreamingAssets. loadConfig can register one callback
 * per name, replacing any earlier one, and writeConfigToFile calls it after rewriting that shipped
 * file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using LitJson;
using UnityEngine;

namespace GameUtil
{
    /// <summary>
    /// 配置与记录文件读写(json).
    /// 配置随包在 StreamingAssets 下,玩家记录在 persistentDataPath 下,同名时记录优先
    /// </summary>
    public class FileUtil
    {
        /// <summary>
        /// 配置重新写入时的回调,按配置名
        /// </summary>
        private static Dictionary<string, Action<string>> onUpgrades = new Dictionary<string, Action<string>>();

        public static bool HasCfg(string name)
        {
            // The record path is built without creating its folder, so this check never writes to
            // disk.
            return File.Exists(getRecordPath(name, false)) || File.Exists(getConfigPath(name));
        }

        /// <summary>
        /// 读取配置,返回是否读到了文件
        /// </summary>
        public static bool loadConfig<T>(string name, ref T cfg, Action<string> onUpgrade)
        {
            // A null callback leaves any earlier callback for this name in place.
            if (onUpgrade != null)
            {
                onUpgrades[name] = onUpgrade;
            }
            string path = getRecordPath(name, false);
            if (!File.Exists(path))
            {
                path = getConfigPath(name);
            }
            if (!File.Exists(path))
            {
                // cfg keeps whatever the caller set, so a preset default survives a missing file.
                return false;
            }
            cfg = JsonMapper.ToObject<T>(File.ReadAllText(path));
            Debug.Log("loadConfig " + name + " <= " + path);
            return true;
        }

        /// <summary>
        /// 写文件
        /// </summary>
        /// <param name="isRecord">true 写玩家记录, false 写随包配置(并通知配置更新)</param>
        public static void writeConfigToFile<T>(string name, T cfg, bool isRecord)
        {
            LTool.SerializeInfo<T>(cfg, isRecord ? getRecordPath(name, true) : getConfigPath(name), false);
            // Writing a record never fires the callback.
            if (!isRecord && onUpgrades.ContainsKey(name))
            {
                onUpgrades[name](name);
            }
        }

        private static string getRecordPath(string name, bool createDir)
        {
            return PathConfig.getFilePath(ConfigType.SELF_RECORD, name, createDir);
        }

        private static string getConfigPath(string name)
        {
            return Path.Combine(Application.streamingAssetsPath, name + ".json");
        }
    }
}
