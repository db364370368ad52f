using System;

/// <summary>
/// 道具
/// </summary>
[Serializable]
public class Item
{
    public int id;
    public string name;//名称,来自 items 表
    public int count;//数量
}
