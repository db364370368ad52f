namespace GameUtil
{
    /// <summary>
    /// 存储文件类型
    /// </summary>
    public enum ConfigType
    {
        SELF_RECORD = 1, //玩家自己的存档记录
    }
}
