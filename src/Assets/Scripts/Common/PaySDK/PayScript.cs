/*
 * Holds the serializable records behind charging: per-charge purchase counters, store item
 * definitions and billing prices. PayInfo gathers the running totals, with one PayItem per
 * chargeId in each of its three lists. ChargeItemTmp is the flat, table-friendly form of a store
 * item. Its Parse method turns the packed content string into the ChargeItemContent list that
 * ChargeItem carries. LastPaymentRecord keeps the request code, charge and item of the most recent
 * payment, so that state can be rolled back if that payment fails.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PayItem
{
    public int chargeId;
    public float priceCount;//当前累积的总金币值，相当于rmb
    public int successCount;//成功次数
    public int failedCount;//失败次数
}

[Serializable]
public class PayInfo
{
    /**内部版本号==1*/
    public int version;
    /**所有充值次数*/
    public int chargeCount;
    /**所有充值失败次数*/
    public int failedCount;
    public string curDateStr;
    /**查了，没处用*/
    public float priceCount;

    /**表示截至当前游戏全服的充值记录，每个item有独立的金币累积值，充值次数和充值失败值*/
    public List<PayItem> curGameItems;

    /**表示当前天全服充值记录，用chargeId做key后为DateTime.Now 的ToString("yyyyMMdd")*/
    public List<PayItem> curDayItems;//用chargeId做key

    /**表示截至当前游戏的充值记录，每个item有独立的充值次数和充值失败值。。没有金币累积，金币累积为time*/
    public List<PayItem> items;//用chargeId做key

    /// <summary>
    /// All three lists start empty rather than null, so counters can be appended to a fresh
    /// instance straight away.
    /// </summary>
    public PayInfo()
    {
        items = new List<PayItem>();
        curDayItems = new List<PayItem>();
        curGameItems = new List<PayItem>();
    }
}

/// <summary>
/// Both lists start null and must be assigned before anything reads them.
/// </summary>
public class ChargeData//总charge数据包含typeid
{
    /** 用chargeId做key, <chargeid,itemlist>*/
    public List<ChargeItem> chargeItems = null;
    /** 用chargeId做key, <chargeid,chargecnfig>*/
    public List<chargeConfig> configs = null;
}

[Serializable]
public class ChargeItem//charge道具
{
    public int id = 0;//id
    public int itemId = 0;///itemid，可能值为道具id，vip[vipid]，月卡[monthid]，重生[rebornid]，体力上限，装备合成
    public int type = 0;//类型，填coinpkg或packagename，product，或其他类型，可以填product
    public string tag = "tag";//文本标签，策划随便填
    public string desciption = "desc";//描述
    public List<ChargeItemContent> content = null;////itemid_数量,比如299_1,2983_1,11_200
}

[Serializable]
public class ChargeItemTmp//charge道具
{
    /// <summary>
    /// 转成 ChargeItem
    /// </summary>
    public ChargeItem Parse()
    {
        // Only id, itemId, type and tag are copied, so the result's desciption keeps its default
        // "desc".
        ChargeItem m = new ChargeItem();
        m.id = id;
        m.itemId = itemId;
        m.type = type;
        m.tag = tag;

        // For example, "299_1,2983_1,11_200" gives three entries: item 299 x1, item 2983 x1 and
        // item 11 x200. An empty segment, such as the one left by a trailing comma, is skipped
        // below.
        var split = content.Split(new char[] {','});
        var len = split.Length;
        m.content = new List<ChargeItemContent>();
        for (int i = 0; i < len; i++)
        {
            if (string.IsNullOrEmpty(split[i]))
            {
                continue;
            }
            string tmp = split[i];
            var parts = tmp.Split(new char[] {'_'});
            var item = new ChargeItemContent();
            // Each non-empty segment must contain at least itemId_nums. A part that is not a
            // number leaves that field at 0, because TryParse writes 0 when it fails.
            int.TryParse(parts[0], out item.itemId);
            int.TryParse(parts[1], out item.nums);
            // An optional third part sets the charge link, so "11_200_5" gives chargeId 5. Without
            // it, chargeId stays 0.
            if (parts.Length > 2)
            {
                int.TryParse(parts[2], out item.chargeId);
            }
            m.content.Add(item);
        }
        return m;
    }

    public int id = 0;//id
    public int itemId = 0;///itemid，可能值为道具id，vip[vipid]，月卡[monthid]，重生[rebornid]，体力上限，装备合成
    public int type = 0;//类型，填coinpkg或packagename，product，或其他类型，可以填product
    public string tag = "tag";//文本标签，策划随便填
    public string content = "";//itemid_数量,比如299_1,2983_1,11_2000
}


[Serializable]
public class ChargeItemContent
{
    public int itemId;
    public int nums;
    public int chargeId;
}

[Serializable]
public class chargeConfig//billing信息
{
    public int chargeId = 0;//chargeid
    public float money = 0f;//金额
    public int count = 1;//赠送代币
    public string desc = "desc";//描述

    public string validateMessage = "";///错误信息提示
    public int isGift = 0;//随机物品需要选择累积上限

    public void Init() { }//初始化
}

public class PublicData
{
    public int serverPetVersion = 1;
    public int localPetVersion = 2;
    public bool isNeedDeletLocal = false;
}

/// <summary>
/// 最近一次支付记录.用于支付失败时重置数据
/// </summary>
class LastPaymentRecord
{
    public int requestCode;
    public int chargeId;
    public bool flag;
    public int itemId;
    public string tag;
    public ChargeType type;
}
