/*
 * Builds a player record path, the name plus .json directly under persistentDataPath, creating
 * that folder first when asked.
 */
using System.IO;
using UnityEngine;

namespace GameUtil
{
    /// <summary>
    /// 文件路径
    /// </summary>
    public class PathConfig
    {
        /// <summary>
        /// 记录文件路径,在 persistentDataPath 下
        /// </summary>
        /// <param name="createDir">是否创建所在目录</param>
        public static string getFilePath(ConfigType type, string name, bool createDir)
        {
            if (createDir)
            {
                // CreateDirectory does not fail when the folder already exists.
                Directory.CreateDirectory(Application.persistentDataPath);
            }
            return Path.Combine(Application.persistentDataPath, name + ".json");
        }
    }
}
