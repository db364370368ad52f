/// <summary>
/// 道具id,与 items 表和计费表中的 itemId 一致
/// </summary>
public enum ItemID
{
    GOLD = 1,    //金币
    DIAMOND = 2, //钻石
}
