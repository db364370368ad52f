/*
 * Runs in-game purchases: it loads a charge table (chargeConfig rows keyed by charge id) and a
 * charge-item table (ChargeItem rows grouped by type and tag), picks a charge point for an item,
 * upgrade or tagged bundle, and hands its charge id to the attached PaymentSDK. Before the SDK is
 * called, a confirm dialog callback, a currency prompt or a start listener may take over and later
 * resume or cancel the flow. Results come back through OnPayHandleResult, which Start subscribes
 * on JavaInterface. That method updates the PayInfo log saved to disk, grants items on success,
 * and notifies the onPayResult event and the per-call callback. Only one purchase runs at a time:
 * isStartPaying blocks new starts until a result is handled, and curItem, curInfo and requestCode
 * carry the selection from start to result.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;
using DYLog;
using Security.Other;
using LitJson;
using System;
using LitJson.Extension;
using UnityEngine.SceneManagement;
using GameUtil;
using GameData;

/// <summary>
/// 计费点管理器
/// </summary>
[RequireComponent(typeof(PaymentSDK))]
public class PaymentManager : MonoBehaviour, OnConfirmPaymentListener
{
    /// <summary>
    /// Set in Awake; the static price helpers near the end of the class reach the loaded tables
    /// through it.
    /// </summary>
    public static PaymentManager instance;
    public PublicData publicData;

    /// <summary>
    /// Awake replaces this with its MD5Code.Encode form, so every later read or write of the pay
    /// log uses the encoded name; LoadPayLog and ClearRecord depend on Awake having run first.
    /// </summary>
    private string FILE_NAME = "_PAY_FILE";

    /// <summary>
    /// Index from charge id to the matching entry of mPayInfo.items, so a record updated here is
    /// the same object that is written to disk; built in LoadPayLog and extended in SavePayRecord.
    /// </summary>
    private Dictionary<int, PayItem> mPayItems = new Dictionary<int, PayItem>();
    /// <summary>
    /// Same kind of index for mPayInfo.curDayItems, the records of the current calendar day.
    /// </summary>
    private Dictionary<int, PayItem> mPayCurDayItems = new Dictionary<int, PayItem>();
    /// <summary>
    /// Index for mPayInfo.curGameItems; LoadPayLog clears that list at startup, so session totals
    /// start from zero on each launch.
    /// </summary>
    private Dictionary<int, PayItem> mPayCurGameItems = new Dictionary<int, PayItem>();
    /// <summary>
    /// 用户未设置时，使用谷歌 付费，按计费点信息来
    /// </summary>
    public bool useGamecenter = true;
    /// <summary>
    /// 这里用对象存储ChargeItem是为了方便以后计费点配置的变化，现在是一个计费点对应只对应一个道具对象
    /// 1. 其实不需要存储对象我这里存储了一下
    /// </summary>
    private Dictionary<int, ChargeItem> chargeIdToInfoMap = new Dictionary<int, ChargeItem>();
    /// <summary>
    /// Maps a ChargeType value to the ids of the charge items of that type, in file order; the
    /// ChargeType.ALL bucket also receives every id.
    /// </summary>
    private Dictionary<int, List<int>> chargeTypeToChageIdMap = new Dictionary<int, List<int>>();
    /// <summary>
    /// Holds only the first item seen for each tag; later rows that share a tag stay reachable by
    /// id but not by tag.
    /// </summary>
    private Dictionary<string, ChargeItem> tagsToChargeItemMap = new Dictionary<string, ChargeItem>();
    /// <summary>
    /// chargeConfig rows keyed by charge id, holding money, desc, count and isGift; several methods
    /// index this directly, which requires the charge id to be present.
    /// </summary>
    private Dictionary<int, chargeConfig> configs = new Dictionary<int, chargeConfig>();
    /// <summary>
    /// pay Result
    /// </summary>
    public event OnPayResult onPayResult
    {
        // The public event only forwards to the private delegate below, which OnPayResultHandle
        // invokes once per handled result.
        add
        {
            OnPayResult += value;
        }
        remove
        {
            OnPayResult -= value;
        }
    }
    /// <summary>
    /// When set, StartPayment consults it after confirmation; if its OnStart or OnShowGift returns
    /// true, the listener's continuation decides whether the SDK is called.
    /// </summary>
    private OnStartPayListener mPayListener = null;
    private OnPayResult OnPayResult;
    /// <summary>
    /// Holds the arguments of a payment waiting on the confirm dialog, so that OnConfirm can replay
    /// it with force set to true.
    /// </summary>
    private LastPaymentRecord mLastRecord = new LastPaymentRecord();

    /// <summary>
    /// Persisted purchase log; stays null until LoadPayLog or ClearRecord creates or loads it.
    /// </summary>
    private PayInfo mPayInfo;
#pragma warning disable 414
    /// <summary>
    /// Default charge-table name; Initialize may swap it for a version-suffixed file.
    /// </summary>
    private string chargesFileName = "chargeItems";
#pragma warning restore 414
    /// <summary>
    /// Default charge-item table name, swapped the same way in Initialize.
    /// </summary>
    public string chargesForItemFileName = "item_charge";
    /// <summary>
    /// Becomes true at the end of LoadPayLog, after onResult has been invoked.
    /// </summary>
    public static bool isInited;
    private float lastPayTime = -1f;
    /// <summary>
    /// The single in-flight guard read by CheckCanPay; set in StartPayment and cleared only in the
    /// finally block of OnPayHandleResult.
    /// </summary>
    private bool isStartPaying = false;
    /// <summary>
    /// Day-scoped counter reloaded by checkIsSurvivalFree and persisted by addSurvivalCount.
    /// </summary>
    private int survivalCount = 0;
    public PaymentSDK paymentSdk;

    /// <summary>
    /// Charge id of the latest StartPayment; OnDealShowPageCallback uses it to resume or report a
    /// result.
    /// </summary>
    private int curChargeId;
    /// <summary>
    /// Selected charge item; SavePayRecord grants items from it on success, so paths that null it
    /// grant nothing there.
    /// </summary>
    private ChargeItem curItem;
    /// <summary>
    /// Selected content entry; its chargeId is the id that OnPayHandleResult prices, records and
    /// reports.
    /// </summary>
    private ChargeItemContent curInfo;
    private int currentRequestCode;

    /// <summary>
    /// When true, IsNeedShowChargeGiftUI stops asking special users for the extra gift
    /// confirmation.
    /// </summary>
    private static bool IsForceValidateUIChannel = false;
    public static void SetIsForceValidateUIChannel(bool isForce)
    {
        IsForceValidateUIChannel = isForce; 
    }
    /// <summary>
    /// 设置监听器
    /// </summary>
    /// <param name="listener"></param>
    public void SetPaymentListener(OnStartPayListener listener)
    {
        mPayListener = listener;
    }
    /// <summary>
    /// 本来构造函数里有方法，发现这会使计费提前初始化，导致依赖pay的start提前无法执行
    /// 重点是OnPayResult无法在使用中尽快添加，所以将这部分方法移到start中
    /// </summary>
    public void Initialize()
    {//初始化

        //获取计费表
        string ss = GameDataManager.getValstr(G_DataType.ScriptDefineSymbol, false);
        // Logs the symbol at error level.
        Debug.LogError("ScriptDefineSymbol => " + ss);
        // With the default name "chargeItems" and symbol S, the candidate file is
        // "chargeItems-vS"; it replaces the default only when FileUtil.HasCfg finds it.
        string channel = chargesFileName + "-v" + ss;
        if (FileUtil.HasCfg(channel))
        {
            chargesFileName = channel;
        }

        string chargeItemsChannel = chargesForItemFileName + "-v" + ss;
        if (FileUtil.HasCfg(chargeItemsChannel))
        {
            chargesForItemFileName = chargeItemsChannel;
        }
        // Both tables are loaded here; either one can be reloaded later through the OnCfgUpgrade
        // callback passed to FileUtil.loadConfig.
        ChargesForItemsConfigLoadResult();
        ChagesConfigLoadResult();
    }
    public static OnLoadResult onResult;
    /// <summary>
    /// Runs before Start, so the SDK is initialized and FILE_NAME encoded before Initialize and
    /// LoadPayLog run; the device step logs 4 and 5 bracket this setup.
    /// </summary>
    void Awake()//只会执行一次
    {
        if (DevieceLogManager.instance != null)
        {
            DevieceLogManager.instance.sendStepLog(4);
        }
        instance = this;
        // FILE_NAME starts from the plain field initializer on each component, so it is encoded
        // once per instance.
        FILE_NAME = MD5Code.Encode(FILE_NAME);
        paymentSdk = GetComponent<PaymentSDK>();
        if (paymentSdk != null)
        {
            paymentSdk.initPaymentSDK();
        }
        else
        {
            Debug.LogError("paymentSDK Empty");
        }
        if (DevieceLogManager.instance != null)
        {
            DevieceLogManager.instance.sendStepLog(5);
        }
    }

    /// <summary>
    /// When set, a non-forced StartPayment only shows this callback's confirm dialog and returns;
    /// this manager is passed in as the listener, so OnConfirm or OnCancel resumes the flow.
    /// </summary>
    private OnPaymentCallBack mPaymentCallBack;
    /// <summary>
    /// 注册回调
    /// </summary>
    /// <param name="OnConfirmPaymentCallBack"></param>
    public void RegisterCallBack(OnPaymentCallBack OnConfirmPaymentCallBack)
    {
        mPaymentCallBack = OnConfirmPaymentCallBack;
    }

    /// <summary>
    /// Used by StartPay to offer buying gold or diamonds with real money when the TwoOrDialog flag
    /// is 1.
    /// </summary>
    private OnCostCurrencyListener mCostCurrencyCallback;
    public void RegisterIOSCallback(IOSInf inf)
    {
        mIOSCallback = inf;
    }

    public IOSInf mIOSCallback;
    /// <summary>
    /// 不足娱乐币，使用钻石，不足钻石，调用支付
    /// </summary>
    /// <param name="callback"></param>
    public void RegisterCostCurrencyCallback(OnCostCurrencyListener callback)
    {
        mCostCurrencyCallback = callback;
    }

    /// <summary>
    /// Order matters: the tables are loaded before the pay log, and the native result handler is
    /// attached last.
    /// </summary>
    void Start()
    {
        Initialize();
        LoadPayLog();

        // Native payment results reach OnPayHandleResult through this event; OnDestroy detaches
        // it.
        JavaInterface.self.OnPayResultHandle += OnPayHandleResult;
    }

    void OnDestroy()
    {
        JavaInterface.self.OnPayResultHandle -= OnPayHandleResult;
        // Saves the log on teardown through LTool to the SELF_RECORD path under the encoded file
        // name; the other saves in this class go through FileUtil.writeConfigToFile.
        LTool.SerializeInfo<PayInfo>(mPayInfo, PathConfig.getFilePath(ConfigType.SELF_RECORD, FILE_NAME, true), false);
    }
    /// <summary>
    /// Rebuilds configs from the charge table, calling Init on each row before it is stored.
    /// </summary>
    private void ChagesConfigLoadResult()
    {//计费表加载完成
        List<chargeConfig> cfg = new List<chargeConfig> ();
        FileUtil.loadConfig<List<chargeConfig>>(chargesFileName, ref cfg, OnCfgUpgrade);
        if (cfg != null && cfg.Count > 0) {
            // Clears only after a non-empty load, so a failed or empty load keeps the previously
            // loaded configs.
            configs.Clear ();
            int length = cfg.Count;
            chargeConfig item;
            for (var i = 0; i < length; i++) {
                item = cfg [i];
                item.Init ();
                // Dictionary.Add throws on a repeated chargeId, which stops the rest of the table
                // from loading.
                configs.Add (item.chargeId, item);
            }
        } else {
            Debug.LogError ("加载 " + chargesFileName + "__出错，请修正");
        }

    }

    /// <summary>
    /// 当config文件需要更新时，会触发这个回调
    /// </summary>
    private void OnCfgUpgrade(string cfgName)
    {
        // Dispatches a config update to the matching loader by file name; any other name is
        // ignored.
        if(cfgName == chargesFileName)
        {
            ChagesConfigLoadResult();
        }
        else if(cfgName == chargesForItemFileName)
        {
            this.ChargesForItemsConfigLoadResult();
        }
    }

    /// <summary>
    /// 计费点计费表加载完成
    /// </summary>
    public void ChargesForItemsConfigLoadResult()
    {
        List<ChargeItemTmp> chargesTmp = new List<ChargeItemTmp>();
        FileUtil.loadConfig<List<ChargeItemTmp>>(chargesForItemFileName, ref chargesTmp, OnCfgUpgrade);
        if (chargesTmp != null && chargesTmp.Count > 0)
        {
            int length = chargesTmp.Count;
            // The three indexes are cleared only after a non-empty load, so a failed load leaves
            // the old indexes in place.
            chargeIdToInfoMap.Clear();
            chargeTypeToChageIdMap.Clear();
            tagsToChargeItemMap.Clear();
            ChargeItemTmp itemTmp;
            ChargeItem itm;
            for (var i = 0; i < length; i++)
            {
                itemTmp = chargesTmp[i];
                if (itemTmp != null)
                {
                    // Parse turns the raw row into a ChargeItem; null rows are skipped.
                    itm = itemTmp.Parse();
                    if (!chargeTypeToChageIdMap.ContainsKey(itm.type))
                    {
                        chargeTypeToChageIdMap.Add(itm.type, new List<int>());
                    }
                    //默认支持增加全部的计费点信息ID
                    if (!chargeTypeToChageIdMap.ContainsKey((int)ChargeType.ALL))
                    {
                        // The ALL bucket is created with the first valid row, so it exists
                        // whenever any row loaded.
                        chargeTypeToChageIdMap.Add((int)ChargeType.ALL, new List<int>());
                    }
                    if (!tagsToChargeItemMap.ContainsKey(itm.tag))
                    {
                        tagsToChargeItemMap.Add(itm.tag, itm);
                    }
                    // A repeated item id throws here, ending the rebuild partway.
                    chargeIdToInfoMap.Add(itm.id, itm);
                    chargeTypeToChageIdMap[itm.type].Add(itm.id);
                    // For example, rows id 1 of type ITEM and id 2 of type UPGRADE give ITEM:[1],
                    // UPGRADE:[2] and ALL:[1,2].
                    chargeTypeToChageIdMap[(int)ChargeType.ALL].Add(itm.id);

                }
            }
        }
        else
        {
            Debug.LogError("加载 " + chargesForItemFileName + "__出错，请修正");
        }
    }

    /// <summary>
    /// 检查 pay 的使用条件
    /// </summary>
    private bool CheckCanPay()
    {
        // The only condition checked is whether another payment is in flight.
        if (isStartPaying)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 购买道具
    /// </summary>
    public bool StartBuyItem(int requestCode, ItemID itemId, int nums = 1)
    {
        // Returns true even when the guard or the lookup stops the purchase.
        StartBuyItem(requestCode, (int)itemId, nums, null);
        return true;
    }

    /// <summary>
    /// 执行升级
    /// </summary>
    /// <param name="requestCode"></param>
    /// <param name="nums"></param>
    /// <returns></returns>
    public bool StartUpgrade(int requestCode, int toLv, int id)
    {
       return StartUpgrade(requestCode, toLv, id,null);
    }

    /// <summary>
    /// 执行升级,带回调
    /// </summary>
    /// <param name="requestCode"></param>
    /// <param name="nums"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    public bool StartUpgrade(int requestCode, int toLv, int id, CallBack_Void_BII callback)
    {
        if (!CheckCanPay())
            return false;
        payCallback = callback;
        // For upgrades, the target level travels as nums and the item id selects the content
        // entry.
        return StartPay(requestCode, (ItemID)id, toLv, ChargeType.UPGRADE);
    }

    public bool StartOneUpgrade(int requestCode, int itemId)
    {
        return StartOneUpgrade(requestCode, itemId, null);
    }


    /// <summary>
    /// 执行升级
    /// </summary>
    public bool StartOneUpgrade(int requestCode, int itemId, CallBack_Void_BII callback)
    {
        if (!CheckCanPay())
            return false;
        payCallback = callback;
        // One-key upgrades always request a quantity of 1.
        return StartPay(requestCode, (ItemID)itemId, 1, ChargeType.ONEKEY_UPGRADE);
    }


    public bool StartPayByTag(int requestCode, string tag, int nums)
    {
        return StartPayByTag(requestCode, tag, nums, null);
    }
    public bool StartPayByTag(int requestCode, string tag, int nums, CallBack_Void_BII callback)
    {
        if (!CheckCanPay())
            return false;
        payCallback = callback;
        // An unknown tag returns false.
        ChargeItem item = FindChargeItemByTag(tag);
        if (item == null) {
            return false;
        }
        int count = item.content.Count;
        // Keeps the last entry whose nums covers the request, not the first. For example, with
        // content nums [1,5,10] and a request for 3, curInfo ends on the 10 entry.
        for (int i = 0; i < count; i++)
        {
            if (item.content[i].nums >= nums)
            {
                curInfo = item.content[i];
            }
        }
        curItem = item;
        // The charge id sent is the first content entry's, whatever entry curInfo points to; flag
        // true keeps curItem and curInfo for the result handler.
        StartPayment(item.content[0].chargeId, requestCode, -1, tag, false, ChargeType.MULTIPLE, true);
        return true;
    }

    /// <summary>
    /// 开始计费，请使用这个方法
    /// </summary>
    public bool StartPay(int requestCode, ItemID itemId, int nums, ChargeType type)
    {
        // Both are reset because findNearestChargeItem fills curInfo as a side effect.
        curItem = null;
        curInfo = null;
        ChargeItem chargeItemInfoTmp = findNearestChargeItem((int)itemId, nums, type);
        if (chargeItemInfoTmp == null)
        {
            return false;
        }
        else
        {
            curItem = chargeItemInfoTmp;
            if (curInfo != null)
            {
                // Indexing configs here requires the selected charge id to be in the charge table.
                Debug.Log("StartPay : " + itemId + "__" + nums + "_花费_" + configs[curInfo.chargeId].money + "_元_");
            }
            else
            {
                Debug.Log("StartPay : " + type);
            }

            // The currency prompt applies only when the TwoOrDialog value is 1 and the SDK does
            // not flag a special user.
            if (GameDataManager.getVali(G_DataType.TwoOrDialog, false) == 1 && !paymentSdk.IsSpecialUser)
            {
                // A request code of -999 skips the prompt; otherwise only ITEM purchases of gold
                // or diamonds are asked about.
                if (requestCode != -999 && type == ChargeType.ITEM && (itemId == ItemID.GOLD || itemId == ItemID.DIAMOND))
                {
                    if (mCostCurrencyCallback != null)
                    {
                        Item item = ItemManager.instance.GetItem(itemId);
                        var desc = item.name + "不足，是否花费" + configs[curInfo.chargeId].money + "元购买" + configs[curInfo.chargeId].count + item.name;
                        // The prompt is asynchronous: yes re-checks CheckCanPay before starting,
                        // and no routes PAYMENT_CANCEL through OnCancel so callbacks still fire.
                        mCostCurrencyCallback.OnCost(requestCode, itemId, nums, desc, (result) =>
                        {
                            if (result)
                            {
                                // Continue Payment
                                if (CheckCanPay())
                                {
                                    StartPayment(curInfo.chargeId, requestCode, (int)itemId, curItem.tag, false, type, true);
                                }
                            }
                            else
                            {
                                // Cancel Payment
                                OnCancel(PaymentResultCode.PAYMENT_CANCEL);
                            }
                        });
                        // false here means the purchase is waiting on the prompt.
                        return false;
                    }
                }
            }
            //不存在计费被拦截的情况
            StartPayment(curInfo.chargeId, requestCode, (int)itemId, curItem.tag, false, type, true);
            return true;
        }
    }

    /// <summary>
    /// 给我购买一个道具，带回调
    /// 同时刷新配置信息
    /// </summary>
    /// <param name="requestCode"></param>
    /// <param name="itemId"></param>
    /// <param name="nums"></param>
    public void StartBuyItem(int request, int itemId, int nums, CallBack_Void_BII callback)
    {
        if (!CheckCanPay())
            return;
        payCallback = callback;
        // The bool from StartPay is dropped.
        StartPay(request, (ItemID)itemId, nums, ChargeType.ITEM);
    }

    /// <summary>
    /// 当多个计费点信息公用一个标签时，这个方法返回最近的计费点信息对象
    /// chargeItem_id,charge_type,tag,没有极限物品信息item_id
    /// </summary>
    public ChargeItem getNearChargeItem()
    {
        //判断是否存在多商品计费点
        return curItem;
    }

    /// <summary>
    /// 当多个计费点信息公用一个标签时，这个方法返回最近的计费点信息对象
    /// chargeId,nums
    /// </summary>
    public ChargeItemContent getNearChargeItemContent()
    {
        //判断是否存在多商品计费点
        return curInfo;
    }

    /// <summary>
    /// Chooses a charge item for a type and fills curInfo as a side effect; callers read curInfo
    /// afterwards.
    /// </summary>
    private ChargeItem findNearestChargeItem(int itemId, int nums, ChargeType type)
    {
        // Indexing requires at least one loaded item of this type.
        List<int> list = chargeTypeToChageIdMap[(int)type];//获取到当前计费点的列表
        ChargeItem itm = null;
        int chargeId = -1;
        int length = 0;
        if (list == null || list.Count == 0)
        {
            return null;
        }
        else if (type == ChargeType.MULTIPLE)
        {
            // MULTIPLE always takes the first item of that type and its first content entry.
            itm = chargeIdToInfoMap[chargeTypeToChageIdMap[(int)type][0]];
            curInfo = itm.content[0];
            return itm;
        }
        if (type == ChargeType.ONEKEY_UPGRADE)
        {
            itm = chargeIdToInfoMap[chargeTypeToChageIdMap[(int)type][0]];
            // Overwrites itemId on the shared ChargeItem in chargeIdToInfoMap, so the upgrade item
            // keeps the latest requested id until the next call changes it.
            itm.itemId = itemId;
        }
        else if (type == ChargeType.UPGRADE)
        {
            itm = chargeIdToInfoMap[chargeTypeToChageIdMap[(int)type][0]];
            itm.itemId = itemId;
        }
        else
        {
            length = list.Count;
            // The loop stops at the first item whose itemId matches; with no match, itm is left as
            // the last item in the list. A single item is used without checking its itemId.
            if (length > 1)
            {
                for (var i = 0; i < length; i++)
                {
                    chargeId = list[i];
                    itm = chargeIdToInfoMap[chargeId];
                    if (itm.itemId == itemId)
                    {
                        break;
                    }
                }
            }
            else
            {
                chargeId = list[0];
                itm = chargeIdToInfoMap[chargeId];
            }
        }
        length = itm.content.Count;
        ChargeItemContent chargeItemContent = null;
        bool isFind = false;
        for (var i = 0; i < length; i++)
        {
            chargeItemContent = itm.content[i];
            // For ITEM, curInfo follows every entry checked, so it ends on the first entry with
            // nums at least the request or, with none, on the last entry. For example, with nums
            // [10,50,100], a request for 60 picks 100, and a request for 200 also ends on 100.
            if (type == ChargeType.ITEM)//对于道具类型判断数量一致的才进入计费点
            {
                curInfo = chargeItemContent;
                if (chargeItemContent.nums >= nums)
                {
                    isFind = true;
                    break;
                }
            }
            else
            {
                // Other types need both the content itemId and nums to match; with no match,
                // curInfo is left as it was.
                if (chargeItemContent.itemId == itemId && chargeItemContent.nums >= nums)
                {
                    isFind = true;
                    curInfo = chargeItemContent;
                    break;
                }
            }
        }
        if (!isFind)//没找到相应的计费点
        {
            Debug.Log("没有找到匹配的计费点，将选择最合适的一个值(最大值)");
        }
        // The item is returned whether or not a content entry matched.
        return itm;
    }

    /// <summary>
    /// Returns null for an unknown tag.
    /// </summary>
    public ChargeItem FindChargeItemByTag(string tag)
    {
        if (tagsToChargeItemMap.ContainsKey(tag))
        {
            return tagsToChargeItemMap[tag];
        }
        return null;
    }

    /// <summary>
    /// 清除实体类存储
    /// </summary>
    public void ClearRecord()
    {
        // Starts an empty log, drops all three indexes, stamps today's date through checkCurDay,
        // and writes the file.
        mPayInfo = new PayInfo();
        mPayItems.Clear();
        mPayCurDayItems.Clear();
        mPayCurGameItems.Clear();
        checkCurDay();
        FileUtil.writeConfigToFile<PayInfo>(FILE_NAME, mPayInfo, true);//写文件
    }

    /// <summary>
    /// force is true only for the replay from OnConfirm; flag true means the caller already chose
    /// curItem and curInfo.
    /// </summary>
    void StartPayment(int chargeId, int requestCode, int itemId, string tag, bool force, ChargeType type,bool flag = false)
    {
        Debug.Log("StartPayment__" + force);
        if (!force)
        {//只有在触发增加弹框层的时候才添加这个事件
            // Fires only on the first, non-forced pass, so a confirmed replay does not announce
            // the flow twice; OnPayHandleResult later fires false.
            if (OnPayEvent != null)
            {
                OnPayEvent(true);
            }
        }
        if (!flag)
        {//如果不能依赖服务器配置做计费，请采用默认的量级10继续
            // Without a prior selection, curInfo is rebuilt with only the charge id, so the result
            // handler can still price and report it, while curItem null means SavePayRecord grants
            // nothing itself.
            curItem = null;
            curInfo = new ChargeItemContent();
            curInfo.chargeId = chargeId;
        }

        this.requestCode = requestCode;
        curChargeId = chargeId;
        // Set before the dialog opens, so other purchases stay blocked until OnConfirm or OnCancel
        // runs.
        isStartPaying = true;

        // Saves the arguments and shows the confirm dialog; OnConfirm replays them with force
        // true, which skips this branch on the second pass.
        if (!force && mPaymentCallBack != null)
        {//先弹确认框,确认后 OnConfirm 以 force 重新发起
            mLastRecord.requestCode = requestCode;
            mLastRecord.chargeId = chargeId;
            mLastRecord.flag = flag;
            mLastRecord.itemId = itemId;
            mLastRecord.tag = tag;
            mLastRecord.type = type;
            string msg = null;
            if (ShowPriceInfoInPayConfirm())
            {
                // The price line is built only for the channels listed in
                // ShowPriceInfoInPayConfirm; otherwise msg stays null.
                msg = string.Format("花费{0}元购买{1}", configs[chargeId].money, configs[chargeId].desc);
            }
            mPaymentCallBack.ShowConfirm(requestCode, chargeId, this, msg);
            return;
        }

        if (mPayListener != null)
        {
            chargeConfig config = configs[chargeId];
            // Non-gift charges may get the listener's gift confirmation UI first; see
            // IsNeedShowChargeGiftUI.
            if (IsNeedShowChargeGiftUI(config.isGift > 0))
            {
                string str = string.Format("点击即为二次确认,花费{0}元购买{1}", config.money, config.desc);
                // A true return means the listener took over; false falls through to calling the
                // SDK directly.
                if (mPayListener.OnShowGift(chargeId, config.desc, str, (isContinue) => {
                    if (isContinue)
                    {
                        paymentSdk.startPayment(chargeId);
                    }
                    else
                    {
                        OnCancel(PaymentResultCode.PAYMENT_NORESULT);
                    }
                }))//单机模式
                {
                    return;
                }
            }
            else
            {
                // isGet true reports success without calling the SDK, with charge id -1.
                if (mPayListener.OnStart(chargeId, (isContinue,isGet) => {
                    if (isGet)
                    {//已经获得道具，直接走成功接口
                        OnPayHandleResult(PaymentResultCode.PAYMENT_SUCCESS, -1, -1);
                    }
                    else
                    {
                        if (isContinue)
                        {//继续拉起计费
                            paymentSdk.startPayment(chargeId);
                        }
                        else
                        {//取消计费
                            OnCancel(PaymentResultCode.PAYMENT_NORESULT);
                        }
                    }
                }))//网络模式
                {
                    return;
                }
            }
        }
        // Reached when no listener is set or the listener declined to take over.
        paymentSdk.startPayment(chargeId);

    }

    /// <summary>
    /// Resumes with curChargeId when confirmed; otherwise reports PAYMENT_NORESULT so the in-flight
    /// flag is cleared.
    /// </summary>
    private void OnDealShowPageCallback(bool isConfirm)
    {
        if (isConfirm)
        {
            paymentSdk.startPayment(curChargeId);
        }
        else
        {
            OnPayHandleResult(PaymentResultCode.PAYMENT_NORESULT, curChargeId, -1);
        }
    }

    /// <summary>
    /// Gift charges never get this extra UI. Otherwise it shows only for special users, and only
    /// while IsForceValidateUIChannel is false.
    /// </summary>
    public bool IsNeedShowChargeGiftUI(bool isGiftCharge)
    {
        // 如果是统一支付UI下的，就不需要头弹了
        if (isGiftCharge)
        {
            return false;
        }
        // 打开强制二次确认UI选项（这是游戏内直接开的一个选项）
        if (!IsForceValidateUIChannel && paymentSdk.IsSpecialUser)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Tests the ChargeMsgChannel value against a fixed list of channel ids; only those channels
    /// show the price in the confirm text.
    /// </summary>
    bool ShowPriceInfoInPayConfirm()
    {
        string channel = GameDataManager.getValstr(G_DataType.ChargeMsgChannel, false);

        if(channel == "0001582" || channel == "0002160" || channel == "3000000" || channel == "1000000" || channel == "2000000" || channel == "0000700" || channel == "0002150" || channel == "4000000" || channel == "0002351" || channel == "0001214")
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 开始计费
    /// </summary>
    /// <param name="chargeId">chargesConfig中定义的ChargeId计费点ID</param>
    /// <param name="requestCode">这个值就是一个表示而已,回调中会把这个值带回来</param>
    /// <param name="type">计费点类型</param>
    /// <param name="itemId">以 PropConstant中的类型为依据</param>
    [Obsolete("不能直接调用计费点", false)]
    public void StartPayment(int chargeId, int requestCode, ChargeType type, int itemId)
    {
        StartPayment(chargeId, requestCode, type, itemId, null);
    }

    /// <summary>
    /// 开始计费,带回调
    /// </summary>
    [Obsolete("不能直接调用计费点", false)]
    public void StartPayment(int chargeId, int requestCode, ChargeType type, int itemId, CallBack_Void_BII callback)
    {
        if (!CheckCanPay())
            return;
        payCallback = callback;
        curInfo = null;
        curItem = null;
        // flag is left false, so curInfo is rebuilt from chargeId alone and no item is granted by
        // SavePayRecord.
        StartPayment(chargeId, requestCode, itemId, "", false, type);
    }
    /// <summary>
    /// One slot shared by all starts and overwritten by each; OnPayHandleResult calls it with
    /// success, charge id and nums, or -1 for both when curInfo is null.
    /// </summary>
    private CallBack_Void_BII payCallback;
    /// <summary>
    /// Echoed back unchanged to onPayResult listeners.
    /// </summary>
    private int requestCode;
    /// <summary>
    /// 匹配计费点
    /// </summary>
    /// <param name="itemId"></param>
    /// <param name="nums"></param>
    /// <returns></returns>
    public ChargeItem getChargeItemInfo(int itemId, int nums)
    {
        // Uses the ALL bucket, so the item is found by scanning every item for itemId, and a
        // content entry matches only on both itemId and nums; curInfo changes as a side effect.
        return findNearestChargeItem(itemId, nums, ChargeType.ALL);
    }
    /// <summary>
    /// Same choice of item as findNearestChargeItem but leaves curInfo alone; types other than
    /// ONEKEY_UPGRADE, UPGRADE and ITEM return null, as does an empty type list.
    /// </summary>
    public chargeConfig getChargeConfig(ChargeType type, int itemId, int nums)
    {
        List<int> list = chargeTypeToChageIdMap[(int)type];
        ChargeItem itm = null;
        int chargeId = -1;
        int length = 0;
        if (list == null || list.Count == 0)
        {
            return null;
        }

        if (type == ChargeType.ONEKEY_UPGRADE)
        {
            itm = chargeIdToInfoMap[chargeTypeToChageIdMap[(int)type][0]];
            itm.itemId = itemId;
        }
        else if (type == ChargeType.UPGRADE)
        {
            itm = chargeIdToInfoMap[chargeTypeToChageIdMap[(int)type][0]];
            // This still overwrites the shared upgrade item's itemId, as findNearestChargeItem
            // does.
            itm.itemId = itemId;
        }
        else if (type == ChargeType.ITEM)//道具计费点
        {
            length = list.Count;
            if (length > 1)
            {
                for (var i = 0; i < length; i++)
                {
                    chargeId = list[i];
                    itm = chargeIdToInfoMap[chargeId];
                    if (itm.itemId == itemId)
                    {
                        break;
                    }
                }
            }
            else
            {
                chargeId = list[0];
                itm = chargeIdToInfoMap[chargeId];
            }
        }
        ChargeItemContent chargeItemContent = null;
        ChargeItemContent matchedContent = null;
        if (itm != null && itm.content != null)
        {
            length = itm.content.Count;
            for (var i = 0; i < length; i++)
            {
                chargeItemContent = itm.content[i];
                if (type == ChargeType.ITEM)//对于道具类型判断数量一致的才进入计费点
                {
                    // Unlike findNearestChargeItem there is no fallback: with nums [10,50,100], a
                    // request for 60 returns the 100 entry's config, and a request for 200 returns
                    // null.
                    if (chargeItemContent.nums >= nums)
                    {
                        matchedContent = chargeItemContent;
                        break;
                    }
                }
                else
                {
                    if (chargeItemContent.itemId == itemId && chargeItemContent.nums >= nums)
                    {
                        matchedContent = chargeItemContent;
                        break;
                    }
                }
            }
            if (matchedContent != null)
            {
                if (configs != null)
                {
                    // A content entry whose charge id is missing from the charge table also gives
                    // null.
                    if (configs.ContainsKey(matchedContent.chargeId))
                    {
                        return configs[matchedContent.chargeId];
                    }
                }
            }
        }

        return null;
    }

    private void addSurvivalCount()
    {
        survivalCount++;
        // Stores the encoded "day_count" string, using the day of the month only.
        PlayerPrefs.SetString("susuivalCount", MD5Code.Encode(DateTime.Now.Day + "_" + survivalCount));
    }

    private bool checkIsSurvivalFree()
    {
        // The default decodes to day -1, which never equals today, so a first run resets the count
        // to 0.
        var str = MD5Code.Decode(PlayerPrefs.GetString("susuivalCount", MD5Code.Encode("-1_0")));
        var opts = str.Split('_');
        if (int.Parse(opts[0]) != DateTime.Now.Day)
            survivalCount = 0;
        else
            survivalCount = int.Parse(opts[1]);
        Debug.Log(opts[0] + "," + survivalCount);
        // For example, a stored "12_15" read on day 12 gives 15, which reaches the threshold and
        // returns true.
        if (survivalCount >= 15) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 这个只是用于生成选择文件的一个简便方法而已
    /// </summary>
    [ContextMenu("创建计费点配置文件模板")]
    public static void CreateDefaultChargeItemsCfg()
    {
        List<chargeConfig> chargeItems = new List<chargeConfig>();
        // Writes an empty template under the literal name "chargeItems", not under
        // chargesFileName.
        FileUtil.writeConfigToFile<List<chargeConfig>>("chargeItems", chargeItems, false);
    }

    /// <summary>
    /// 这个只是用于生成选择文件的一个简便方法而已
    /// </summary>
    [ContextMenu("创建物品计费配置文件模板")]
    public static void CreateDefaultItemChargeCfg()
    {
        List<ChargeItemTmp> chargeItems = new List<ChargeItemTmp>();
        FileUtil.writeConfigToFile<List<ChargeItemTmp>>("item_charge", chargeItems, false);
    }

    /// <summary>
    /// 获取当日计费总额
    /// </summary>
    /// <returns></returns>
    public float getChargePriceCountForToday()
    {
        float count = 0;
        PayItem item;
        // Sums today's records; these reflect today only after checkCurDay has cleared a previous
        // day's list.
        int length = mPayInfo.curDayItems.Count;
        for (var i = 0; i < length; i++)
        {
            item = mPayInfo.curDayItems[i];
            count += item.priceCount;
        }
        return count;
    }

    /// <summary>
    /// 得到存档总计费额
    /// </summary>
    /// <returns></returns>
    public float getChargeCountForGame()
    {
        float count = 0;
        PayItem item;
        // Covers only this launch, since LoadPayLog clears curGameItems.
        int length = mPayInfo.curGameItems.Count;
        for (var i = 0; i < length; i++)
        {
            item = mPayInfo.curGameItems[i];
            count += item.priceCount;
        }
        return count;
    }


    /// <summary>
    /// 得到本地储存,计费总额
    /// </summary>
    /// <returns></returns>
    public float getChargeCount()
    {
        // Lifetime sum of successful prices, added in SavePayRecord.
        return mPayInfo.priceCount;
    }

    public bool HasChargeForTag(string tag)
    {
        return tagsToChargeItemMap.ContainsKey(tag);
    }

    /// <summary>
    /// 用于查找这个计费点是否已经存在
    /// </summary>
    /// <returns></returns>
    public bool HasChargeInfo(ChargeType type, ItemID itemId, int count)
    {
        // Needs an exact nums match rather than the at-least match used for buying; MULTIPLE and
        // unlisted types always answer false. The lookup also moves curInfo and may rewrite the
        // upgrade item's itemId.
        ChargeItem info = findNearestChargeItem((int)itemId, count, type);
        if (info != null)
        {
            switch (type)
            {
                case ChargeType.ITEM:
                    if (info.itemId == (int)itemId)
                    {
                        int length = info.content.Count;
                        for (var i = 0; i < length; i++)
                        {
                            if (info.content[i].nums == count)
                            {
                                return true;
                            }
                        }
                    }
                    break;
                case ChargeType.MULTIPLE:
                    break;
                case ChargeType.UPGRADE:
                case ChargeType.ONEKEY_UPGRADE:
                    int length2 = info.content.Count;
                    for (var i = 0; i < length2; i++)
                    {
                        if (info.content[i].itemId == (int)itemId && info.content[i].nums == count)
                        {
                            return true;
                        }
                    }
                    break;
            }
        }
        return false;
    }

    /// <summary>
    /// 得到计费点配置
    /// </summary>
    public chargeConfig getChargeItem(int chargeId)
    {
        if (configs.ContainsKey(chargeId))
        {
            return configs[chargeId];
        }
        return null;
    }

    /// <summary>
    /// 保存付费次数，并用于判断是否，计入付费次数，用于统计
    /// </summary>
    /// <param name="chargeId"></param>
    private void SetPaySuccessTimes(int chargeId)
    {
        // Keeps one PlayerUtils counter per charge id under "pay_success_times_" plus the id.
        int times = GetPaySuccessTimes(chargeId);
        times++;
        PlayerUtils.Save("pay_success_times_" + chargeId, times);
    }

    /// <summary>
    /// 得到指定计费点付费次数
    /// </summary>
    /// <param name="chargeId"></param>
    /// <returns></returns>
    public int GetPaySuccessTimes(int chargeId)
    {
        return PlayerUtils.GetInt("pay_success_times_" + chargeId);
    }

    private chargeConfig FindChargeConfig(ChargeType type, int itemId, int nums, string tag = "")
    {
        // Only MULTIPLE with a known tag yields a config, taken from that tag's first content
        // entry; every other case returns null.
        ChargeItemContent chargeItemContent = null;
        switch (type)
        {
            case ChargeType.ITEM:
                break;
            case ChargeType.MULTIPLE:
                if (tagsToChargeItemMap.ContainsKey(tag))
                {
                    chargeItemContent = tagsToChargeItemMap[tag].content[0];
                }
                break;
            case ChargeType.ONEKEY_UPGRADE:
                break;
            case ChargeType.UPGRADE:
                break;
        }
        if (chargeItemContent != null)
        {
            if (configs.ContainsKey(chargeItemContent.chargeId))
            {
                return configs[chargeItemContent.chargeId];
            }
        }
        return null;
    }

    /// <summary>
    /// 得到玩家充值信息，玩家充值日志数据
    /// </summary>
    public PayInfo getChargeInfo()
    {
        return mPayInfo;
    }

    /// <summary>
    /// Static hook: true when a payment flow opens, false when its result is handled.
    /// </summary>
    static public OnPayEvent OnPayEvent; 
    /// <summary>
    /// 读取计费日志文件，并反序列化为付费日志对象
    /// </summary>
    public void LoadPayLog()
    {
        // If the file is missing, fails to load or has no items list, a fresh log is created and
        // written at once.
        bool isLoad = FileUtil.loadConfig<PayInfo>(FILE_NAME, ref mPayInfo, null);
        Debug.Log("onLoadPayLogResult");
        if (!isLoad || mPayInfo == null || mPayInfo.items == null)
        {
            mPayInfo = new PayInfo();
            FileUtil.writeConfigToFile<PayInfo>(FILE_NAME, mPayInfo, true);//写文件
        }
        PayItem item;
        int length = mPayInfo.items.Count;
        for (int i = 0; i < length; i++)
        {
            item = mPayInfo.items[i];
            // Duplicate charge ids in the saved items would throw here.
            mPayItems.Add(item.chargeId, item);
        }
        // Rolls the day first, so a previous day's records are cleared before today's index is
        // built.
        checkCurDay();
        length = mPayInfo.curDayItems.Count;
        for (int i = 0; i < length; i++)
        {
            item = mPayInfo.curDayItems[i];
            mPayCurDayItems.Add(item.chargeId, item);
        }
        // Session records never carry over between launches.
        mPayInfo.curGameItems.Clear();

        if (onResult != null)
        {
            onResult();
        }

        isInited = true;
    }

    /// <summary>
    /// The charId argument is only logged; the charge id used for pricing, recording and reporting
    /// comes from curInfo, so curInfo must be set and its id must be in configs.
    /// </summary>
    public void OnPayHandleResult(int resultCode, int charId, int _price)
    {
        Debug.Log("OnPayHandleResult___" + resultCode + "__" + requestCode + "__" + charId);

        int cid = curInfo.chargeId;
        float price = configs[curInfo.chargeId].money;
        if (OnPayEvent != null)
        {
            OnPayEvent(false);
        }

        if (resultCode == PaymentResultCode.PAYMENT_SUCCESS)
        {
            int chargeId = curInfo == null ? -1 : curInfo.chargeId;
            SetPaySuccessTimes(chargeId);
        }
        bool isChargeMoneyData = false;
        try
        {
            // Cancels and no-result codes are not logged; any other code counts as a failed
            // attempt unless it is PAYMENT_SUCCESS.
            if (resultCode != PaymentResultCode.PAYMENT_CANCEL && resultCode != PaymentResultCode.PAYMENT_NORESULT)
            {
                // Returns true only when this class granted the items itself.
                isChargeMoneyData = SavePayRecord(cid, price, resultCode == PaymentResultCode.PAYMENT_SUCCESS);
            }
        }
        catch
        {

        }
        finally
        {
            // The finally block runs even if recording throws, so listeners are told and the
            // in-flight flag is always cleared.
            if (OnPayResult != null)
            {
                OnPayResult(requestCode, resultCode, curInfo.chargeId, isChargeMoneyData);
            }
            if (payCallback != null)
            {
                if (curInfo == null)
                {
                    // Callers get -1 for both charge id and amount when curInfo is null.
                    payCallback(resultCode == PaymentResultCode.PAYMENT_SUCCESS, -1, -1);
                }
                else
                {
                    payCallback(resultCode == PaymentResultCode.PAYMENT_SUCCESS, curInfo.chargeId, curInfo.nums);
                }
					
            }
            isStartPaying = false;
        }
    }

    /// <summary>
    /// Updates three views of one charge id: lifetime, today and this session. It creates missing
    /// entries in both the index and the persisted list, so the two stay in step.
    /// </summary>
    private bool SavePayRecord(int charId, float price, bool isSuccess)
    {
        bool b = false;
        PayItem totalItem = null;
        PayItem itemDay = null;
        PayItem itemGame = null;
        if (!mPayItems.ContainsKey(charId))
        {
            totalItem = new PayItem();
            totalItem.chargeId = charId;
            mPayInfo.items.Add(totalItem);
            mPayItems.Add(totalItem.chargeId, totalItem);
        }
        else
        {
            totalItem = mPayItems[charId];
        }
        // checkCurDay also moves the stored date forward; a new day entry is created only when the
        // date is unchanged and the id has no entry yet.
        if (checkCurDay() && !mPayCurDayItems.ContainsKey(charId))
        {
            itemDay = new PayItem();
            itemDay.chargeId = charId;
            mPayCurDayItems.Add(itemDay.chargeId, itemDay);
            mPayInfo.curDayItems.Add(itemDay);
        }
        else
        {
            itemDay = mPayCurDayItems[charId];
        }
        if (!mPayCurGameItems.ContainsKey(charId))
        {
            itemGame = new PayItem();
            itemGame.chargeId = charId;
            mPayCurGameItems.Add(itemGame.chargeId, itemGame);
            mPayInfo.curGameItems.Add(itemGame);
        }
        else
        {
            itemGame = mPayCurGameItems[charId];
        }
        // Counts every recorded attempt, whether it succeeded or failed.
        mPayInfo.chargeCount++;
        if (isSuccess)
        {
            totalItem.successCount++;
            totalItem.priceCount += price;
            itemDay.successCount++;
            itemDay.priceCount += price;
            itemGame.successCount++;
            itemGame.priceCount += price;
            mPayInfo.priceCount += price;
            // ITEM grants curInfo.nums of curItem.itemId, so a gold item with nums 100 adds 100
            // gold. ITEMS grants every content entry; other types grant nothing here and return
            // false.
            if (curItem != null)
            {
                if (curItem.type == (int)ChargeType.ITEM)
                {
                    ItemManager.instance.AddItem(curItem.itemId, curInfo.nums);
                    b = true;
                }
                else if (curItem.type == (int)ChargeType.ITEMS)
                {
                    List<ChargeItemContent> list = curItem.content;
                    int length = list.Count;
                    for (var i = 0; i < length; i++)
                    {
                        ItemManager.instance.AddItem(curItem.content[i].itemId, curItem.content[i].nums);
                    }
                    b = true;
                }
            }

        }
        else
        {
            totalItem.failedCount++;
            itemDay.failedCount++;
            itemGame.failedCount++;
            mPayInfo.failedCount++;

        }

        // The file is rewritten after every recorded attempt.
        FileUtil.writeConfigToFile<PayInfo>(FILE_NAME, mPayInfo, true);//写文件
        return b;
    }
    /// <summary>
    /// 检查当前日期，并刷新日期
    /// </summary>
    private bool checkCurDay()
    {
        // Builds year, month and day joined by underscores, without zero padding. An empty stored
        // date counts as the same day on a first run; a change clears today's list and returns
        // false.
        DateTime t = DateTime.Now;
        string str = t.Year + "_" + t.Month + "_" + t.Day;
        bool b = "".Equals(mPayInfo.curDateStr) || str.Equals(mPayInfo.curDateStr);

        if (!b)
        {
            mPayInfo.curDayItems.Clear();
        }
        mPayInfo.curDateStr = str;
        return b;
    }


    /// <summary>
    /// Goes through the normal result path with -1 ids, so callbacks fire and the in-flight flag
    /// clears without logging the attempt.
    /// </summary>
    public void OnCancel(int code)
    {
        Debug.Log("cancel payment");
        OnPayHandleResult(code, -1, -1);
    }
    public void OnCancel()
    {
        OnCancel(PaymentResultCode.PAYMENT_NORESULT);
    }

    /// <summary>
    /// Replays the saved call with force true, which skips the dialog and OnPayEvent and goes to
    /// the listener or the SDK.
    /// </summary>
    public void OnConfirm()
    {
        StartPayment(mLastRecord.chargeId, mLastRecord.requestCode, mLastRecord.itemId, mLastRecord.tag, true, mLastRecord.type,mLastRecord.flag);
    }

    /// <summary>
    /// 找到道具购买金额。
    ///返回计费点金额，没找到可以为空
    /// </summary>
    /// <returns>The item price.</returns>
    /// <param name="itemId">Item identifier.</param>
    /// <param name="count">Count.</param>
    public static float FindItemBuyMoney(int itemId,int count)
    {
        // Returns -1 when no ITEM charge entry covers the count; needs instance to have been set
        // by Awake.
        chargeConfig config = PaymentManager.instance.getChargeConfig(ChargeType.ITEM, itemId, count);
        if(config != null)
        {
            return config.money;
        }
        return -1f;
    }

    /// <summary>
    /// 寻找等级升级计费点信息，返回的计费金额，没有找到将返回空
    /// </summary>
    /// <returns>The item upgrade money.</returns>
    /// <param name="itemId">Item identifier.</param>
    /// <param name="count">Count.</param>
    public static float FindItemUpgradeMoney(int itemId, int count)
    {
        // count is the target level, matched as the upgrade entry's nums.
        chargeConfig config = PaymentManager.instance.getChargeConfig(ChargeType.UPGRADE, itemId, count);
        if (config != null)
        {
            return config.money;
        }
        return -1f;
    }

    public static float FindItemQuickUpgradeMoney(int itemId)
    {
        // One-key upgrades are priced at a count of 1, matching StartOneUpgrade.
        chargeConfig config = PaymentManager.instance.getChargeConfig(ChargeType.ONEKEY_UPGRADE, itemId, 1);
        if (config != null)
        {
            return config.money;
        }
        return -1f;
    }

    /// <summary>
    /// 为获取礼包金额信息
    /// </summary>
    /// <param name="giftTag"></param>
    /// <returns></returns>
    public static float FindGiftMoney(string giftTag)
    {
        // Prices the tag's first content entry; a missing config makes cfg.money throw, which is
        // caught and gives -1.
        try
        {
            var chargeItem = PaymentManager.instance.FindChargeItemByTag(giftTag);
            if(chargeItem != null && chargeItem.content != null && chargeItem.content.Count > 0)
            {
                int cid = chargeItem.content[0].chargeId;
                chargeConfig cfg = PaymentManager.instance.getChargeItem(cid);
                return cfg.money;
            }
        }
        catch(Exception)
        {

        }
        return -1f;
    }

    /// <summary>
    /// 启动大额计费，这里通过计费点ID来直接配置支付项，这样对前端显示字符的适应性，将不再敏感，
    /// 这个计费点需要在：chargeItems.json 中配置
    /// </summary>
    /// <param name="chargeId"></param>
    /// <param name="_onPayResult"></param>
    /// <param name="channel"></param>
    public void StartLargePayment(int chargeId, CallBack_Void_BII _onPayResult, string channel = "CHANNEL")
    {
        // Skips the confirm dialog, the listeners and OnPayEvent, and does not set isStartPaying.
        // curItem is null, so SavePayRecord grants nothing itself.
        if (!CheckCanPay())
            return;
        curItem = null;
        curInfo = new ChargeItemContent();
        curInfo.chargeId = chargeId;
        payCallback = _onPayResult;
        paymentSdk.StartLargePayment(curInfo.chargeId, channel);
    }

    /// <summary>
    /// 大额支付方法，只针对计费表中配置大额支付标签进行扩展，
    /// 为了兼容老版本只是添加了这个方法
    /// </summary>
    /// <param name="tag">标签名称</param>
    /// <param name="_onPayResult">回调</param>
    /// <param name="channel">支付类型</param>
    public void StartLargePayment(string tag,CallBack_Void_BII _onPayResult, string channel = "CHANNEL")
    {
        if (!CheckCanPay())
            return;
        //需要找到标签对应的计费点信息
        curItem = tagsToChargeItemMap[tag];
        curInfo = new ChargeItemContent();
        if (curItem.content == null || curItem.content.Count == 0)
        {
            Debug.LogError("计费表里面没有配置大额计费点信息！");
            return;
        }
        curInfo.chargeId = curItem.content[0].chargeId;
        payCallback = _onPayResult;
        paymentSdk.StartLargePayment(curInfo.chargeId, channel);
    }


    /// <summary>
    /// 返回支付平台是否支持亚州超市，银行转账等功能
    /// </summary>
    public bool HasLargeCharge(string tag)
    {
        // A null or empty tag skips the table checks. Otherwise the tag must map to an item whose
        // first content entry has a charge config, and the SDK gives the final answer.
        if (!string.IsNullOrEmpty(tag))
        {
            if (!tagsToChargeItemMap.ContainsKey(tag))
                return false;
            ChargeItem item = tagsToChargeItemMap[tag];
            if (item == null || item.content == null || item.content.Count == 0)
                return false;
            chargeConfig config = getChargeItem(item.content[0].chargeId);
            if (config == null)
                return false;
        }
        return paymentSdk.HasLargeCharge();
    }
}
