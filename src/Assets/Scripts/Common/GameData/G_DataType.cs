namespace GameData
{
    /// <summary>
    /// 游戏设置项,名称即 gameData 中的键
    /// </summary>
    public enum G_DataType
    {
        ScriptDefineSymbol, //渠道版本符号,计费表 -v 后缀
        TwoOrDialog,        //1: 金币钻石不足时先弹确认
        ChargeMsgChannel,   //计费渠道号
    }
}
