/*
 * Holds the player's items by id in one shared instance, loaded from the items config on
 * construction. Looking up a missing id creates it with count 0.
 */
using System.Collections.Generic;
using GameUtil;

/// <summary>
/// 道具管理,背包
/// </summary>
public class ItemManager
{
    public static ItemManager instance = new ItemManager();

    private Dictionary<int, Item> items = new Dictionary<int, Item>();

    public ItemManager()
    {
        List<Item> list = new List<Item>();
        FileUtil.loadConfig<List<Item>>("items", ref list, null);
        for (var i = 0; i < list.Count; i++)
        {
            // A repeated id keeps the last entry of the list.
            items[list[i].id] = list[i];
        }
    }

    public Item GetItem(ItemID itemId)
    {
        return GetItem((int)itemId);
    }

    private Item GetItem(int itemId)
    {
        if (!items.ContainsKey(itemId))
        {
            Item item = new Item();
            item.id = itemId;
            // For example, id 7 gets the name "7".
            item.name = itemId.ToString();
            items.Add(itemId, item);
        }
        return items[itemId];
    }

    /// <summary>
    /// 增加道具数量
    /// </summary>
    public void AddItem(int itemId, int nums)
    {
        GetItem(itemId).count += nums;
    }
}
