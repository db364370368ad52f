/*
 * Serializes an object to JSON with LitJson and writes it to a path, replacing any file already
 * there.
 */
using System.IO;
using LitJson;

namespace GameUtil
{
    public class LTool
    {
        /// <summary>
        /// 把对象以json写到path
        /// </summary>
        /// <param name="isEncrypt">没有调用者加密,按明文写</param>
        public static void SerializeInfo<T>(T info, string path, bool isEncrypt)
        {
            File.WriteAllText(path, JsonMapper.ToJson(info));
        }
    }
}
