/*
 * Reads a game setting by its enum name from the gameData config, either as text or as an integer.
 */
using System.Collections.Generic;
using GameUtil;

namespace GameData
{
    /// <summary>
    /// 游戏设置,读自 gameData 配置
    /// </summary>
    public class GameDataManager
    {
        /// <param name="isRemote">没有调用者取远端值,按本地设置读</param>
        public static string getValstr(G_DataType type, bool isRemote)
        {
            Dictionary<string, string> data = new Dictionary<string, string>();
            // With no gameData file, data stays empty and every key gives an empty string.
            FileUtil.loadConfig<Dictionary<string, string>>("gameData", ref data, null);
            string key = type.ToString();
            return data.ContainsKey(key) ? data[key] : "";
        }

        public static int getVali(G_DataType type, bool isRemote)
        {
            int val = 0;
            // Non-numeric or empty text gives 0, since TryParse sets val to 0 when it fails.
            int.TryParse(getValstr(type, isRemote), out val);
            return val;
        }
    }
}
