/*
 * Runs PaymentManager through the scene that Load builds and checks what each purchase path does.
 * PaymentJoy answers every doCharge with PAYMENT_FAILED unless a test sets PaymentJoy.paid. The
 * tests check the chargeId sent to doCharge, the callback text, the inventory counts and the pay
 * log. Three nested classes play the game's prompts: they answer at once, or hold the listener
 * until the test answers. Some tests write a table, gameData or the pay log before Load so that
 * start-up reads them.
 */
using System.Collections.Generic;
using System.IO;
using com.dorteza.PaymentSdkV2;
using com.unity3d.player;
using GameUtil;
using LitJson;
using Security.Other;
using UnityEngine;
using Xunit;

public class PaymentManagerTests : SceneTest
{
    /// <summary>
    /// Plays the game's prompt for short currency: keeps the shown message and answers onResult at
    /// once with answer, which is false until a test sets it.
    /// </summary>
    class CostListener : OnCostCurrencyListener
    {
        public bool answer;
        public string message;

        public void OnCost(int reqCode, ItemID itemId, int requestCount, string message, CallBack_Void_B onResult)
        {
            this.message = message;
            onResult(answer);
        }
    }

    /// <summary>
    /// Answers both prompts at once from confirm and alreadyGot, so the test fixes the player's
    /// choice before buying; starts counts OnStart calls to show which prompt the manager used.
    /// </summary>
    class PayListener : OnStartPayListener
    {
        public bool confirm;
        public bool alreadyGot;
        public string message;
        public int starts;

        public bool OnStart(int chargeId, System.Action<bool, bool> callback)
        {
            starts++;
            callback(confirm, alreadyGot);
            return true;
        }

        public bool OnShowGift(int chargeId, string title, string message, System.Action<bool> callback)
        {
            this.message = message;
            callback(confirm);
            return true;
        }
    }

    /// <summary>
    /// Answers nothing: it keeps the listener so the test itself calls OnConfirm or OnCancel, which
    /// shows that the payment waits for that answer.
    /// </summary>
    class ConfirmDialog : OnPaymentCallBack
    {
        public int requestCode;
        public int chargeId;
        public OnConfirmPaymentListener listener;
        public string msg;

        public void ShowConfirm(int requestCode, int chargeId, OnConfirmPaymentListener listener, string msg = null)
        {
            this.requestCode = requestCode;
            this.chargeId = chargeId;
            this.listener = listener;
            this.msg = msg;
        }
    }

    [Fact]
    public void StartUpCreatesSdkLoadsTablesAndSavesPayLogOnDestroy()
    {
        Load();
        Assert.Contains("onCreate", PaymentJoy.calls);
        Assert.Same(UnityPlayer.currentActivity, PaymentJoy.activity);
        // In the shipped table chargeId 102 costs 20 and the tag gift_pack exists, and a newly
        // loaded log holds no charges.
        Assert.Equal(20f, manager.getChargeItem(102).money);
        Assert.True(manager.HasChargeForTag("gift_pack"));
        Assert.Equal(0, manager.getChargeInfo().chargeCount);

        // OnDestroy is expected to write the pay log to the SELF_RECORD file named by the MD5Code
        // of "_PAY_FILE".
        Scene.Unload(manager);
        manager = null;
        Assert.True(File.Exists(PathConfig.getFilePath(ConfigType.SELF_RECORD, MD5Code.Encode("_PAY_FILE"), false)));
    }

    [Fact]
    public void StartUpTakesTheTableOfTheScriptDefineSymbol()
    {
        chargeConfig config = new chargeConfig();
        config.chargeId = 101;
        config.money = 1;
        // The suffix after "-v" is the ScriptDefineSymbol, here cmcc; this table, written before
        // Load, replaces the shipped one, so 101 costs 1 and 102 is gone.
        FileUtil.writeConfigToFile("chargeItems-vcmcc", new List<chargeConfig> { config }, true);
        Load();
        Assert.Equal(1f, manager.getChargeItem(101).money);
        Assert.Null(manager.getChargeItem(102));
    }

    [Fact]
    public void BuyItemUnpaidComesBackFailedAndGrantsNothing()
    {
        Load();
        int gold = Count(ItemID.GOLD);
        // A request for 300 gold goes to chargeId 102, which the callback below reports as 500, so
        // the request rounds up to the next tier; unpaid, it counts one failure and adds no gold.
        manager.StartBuyItem(7, ItemID.GOLD, 300);
        Assert.Equal(102, PaymentJoy.chargeId);
        Assert.Equal(PaymentResultCode.PAYMENT_FAILED, resultCode);
        Assert.Equal(1, manager.getChargeInfo().failedCount);
        Assert.Equal(gold, Count(ItemID.GOLD));

        manager.StartBuyItem(7, (int)ItemID.GOLD, 300, Paid);
        // The expected text gives the result, the chargeId and the count, in the order of
        // CallBack_Void_BII.
        Assert.Equal("False,102,500", callback);
    }

    [Fact]
    public void BuyItemPaidAddsTheTierToTheInventory()
    {
        Load();
        PaymentJoy.paid = true;
        int gold = Count(ItemID.GOLD);
        manager.StartBuyItem(7, (int)ItemID.GOLD, 300, Paid);
        Assert.Equal(PaymentResultCode.PAYMENT_SUCCESS, resultCode);
        Assert.True(alreadyAdded);
        Assert.Equal("True,102,500", callback);
        // The tier's 500 is added, not the 300 asked for.
        Assert.Equal(gold + 500, Count(ItemID.GOLD));
    }

    [Fact]
    public void BuyItemBeyondTheLastTierTakesTheLargest()
    {
        Load();
        // No tier reaches 5000, so the largest tier, 103, is charged.
        manager.StartBuyItem(7, ItemID.GOLD, 5000);
        Assert.Equal(103, PaymentJoy.chargeId);
    }

    [Fact]
    public void UpgradeChargesTheContentOfItemAndLevel()
    {
        Load();
        // The first argument is the request code, then the level and the item: item 11 at level 3
        // is charge 302 with count 3, and level 2 is 301.
        manager.StartUpgrade(1, 3, 11, Paid);
        Assert.Equal(302, PaymentJoy.chargeId);
        Assert.Equal("False,302,3", callback);
        manager.StartUpgrade(1, 2, 11);
        Assert.Equal(301, PaymentJoy.chargeId);
    }

    [Fact]
    public void OneKeyUpgradeChargesItsChargePoint()
    {
        Load();
        manager.StartOneUpgrade(1, 11, Paid);
        Assert.Equal("False,401,1", callback);
        // Clearing chargeId first means the next assertion can pass only through the new doCharge
        // of the overload without a callback.
        PaymentJoy.chargeId = 0;
        manager.StartOneUpgrade(1, 11);
        Assert.Equal(401, PaymentJoy.chargeId);
    }

    [Fact]
    public void PayByUnknownTagGivesFalse()
    {
        Load();
        Assert.False(manager.HasChargeForTag("nope"));
        Assert.Null(manager.FindChargeItemByTag("nope"));
        Assert.False(manager.StartPayByTag(1, "nope", 1, Paid));
        // An unknown tag must stop before the SDK is reached at all.
        Assert.Empty(PaymentJoy.calls.FindAll(call => call == "doCharge"));
    }

    [Fact]
    public void PayByTagPaidGrantsEveryEntryOfThePack()
    {
        Load();
        PaymentJoy.paid = true;
        int gold = Count(ItemID.GOLD);
        int diamond = Count(ItemID.DIAMOND);
        // gift_pack is charge item 6, paid as chargeId 601; one payment grants both entries, 200
        // gold and 20 diamonds, while the callback reports 20.
        Assert.Equal(6, manager.FindChargeItemByTag("gift_pack").id);
        Assert.True(manager.StartPayByTag(1, "gift_pack", 1, Paid));
        Assert.Equal(601, PaymentJoy.chargeId);
        Assert.Equal("True,601,20", callback);
        Assert.Equal(gold + 200, Count(ItemID.GOLD));
        Assert.Equal(diamond + 20, Count(ItemID.DIAMOND));
    }

    [Fact]
    public void LargePaymentReachesDoChargeWithTheChannel()
    {
        Load();
        // The large-payment path hands doCharge a pay channel, "CHANNEL" by default.
        manager.StartLargePayment(701, Paid);
        Assert.Equal(701, PaymentJoy.chargeId);
        Assert.Equal("CHANNEL", PaymentJoy.channel);
        Assert.Equal("False,701,0", callback);

        // The name "large" resolves to the same charge 701, with the given channel instead of the
        // default; the count reported is 0.
        manager.StartLargePayment("large", Paid, "BANK");
        Assert.Equal("BANK", PaymentJoy.channel);
        Assert.Equal("False,701,0", callback);

        // HasLargeCharge is expected to be true only when the SDK's pay types list CHANNEL, and
        // false for an unknown name.
        PaymentJoy.payTypes = "SMS";
        Assert.False(manager.HasLargeCharge("large"));
        PaymentJoy.payTypes = "SMS,CHANNEL";
        Assert.True(manager.HasLargeCharge("large"));
        Assert.False(manager.HasLargeCharge("nope"));
    }

    [Fact]
    public void StartPaymentChargesAndRecordsThatChargePoint()
    {
        Load();
#pragma warning disable 618
        manager.StartPayment(501, 3, ChargeType.MULTIPLE, 1, Paid);
#pragma warning restore 618
        Assert.Equal(501, PaymentJoy.chargeId);
        Assert.Equal(1, manager.getChargeInfo().items.Find(item => item.chargeId == 501).failedCount);
    }

    [Fact]
    public void ShortOfGoldAsksFirstThenPaysOrCancels()
    {
        Load();
        CostListener listener = new CostListener();
        manager.RegisterCostCurrencyCallback(listener);
        manager.StartBuyItem(1, ItemID.GOLD, 100);
        // The prompt says gold is short and offers 100 gold for 6 yuan (charge 101); declining
        // ends in PAYMENT_CANCEL before doCharge.
        Assert.Equal("金币不足，是否花费6元购买100金币", listener.message);
        Assert.Equal(PaymentResultCode.PAYMENT_CANCEL, resultCode);
        Assert.DoesNotContain("doCharge", PaymentJoy.calls);

        listener.answer = true;
        manager.StartBuyItem(1, ItemID.GOLD, 100);
        Assert.Equal(101, PaymentJoy.chargeId);
        Assert.Equal(PaymentResultCode.PAYMENT_FAILED, resultCode);
    }

    [Fact]
    public void SpecialUserConfirmsTheGiftDialogBeforePaying()
    {
        Load();
        // getBwc returns specialUser, so this player counts as a special user.
        PaymentJoy.specialUser = true;
        PayListener listener = new PayListener();
        manager.SetPaymentListener(listener);
        manager.StartBuyItem(1, ItemID.DIAMOND, 10);
        // The gift dialog asks for a second confirmation of 10 diamonds for 10 yuan; declining
        // leaves resultCode at -1 without any charge.
        Assert.Equal("点击即为二次确认,花费10元购买10钻石", listener.message);
        Assert.Equal(-1, resultCode);
        Assert.DoesNotContain("doCharge", PaymentJoy.calls);

        listener.confirm = true;
        manager.StartBuyItem(1, ItemID.DIAMOND, 10);
        Assert.Equal(201, PaymentJoy.chargeId);
        // Zero starts shows that the gift dialog takes the place of OnStart for a special user.
        Assert.Equal(0, listener.starts);
    }

    [Fact]
    public void PayListenerStartsOnceCancelsOrSucceedsWithoutPaying()
    {
        Load();
        PayListener listener = new PayListener();
        manager.SetPaymentListener(listener);
        listener.confirm = true;
        // With confirm set, OnStart leads on to one doCharge, which fails.
        manager.StartBuyItem(1, (int)ItemID.DIAMOND, 10, Paid);
        Assert.Single(PaymentJoy.calls.FindAll(call => call == "doCharge"));
        Assert.Equal("False,201,10", callback);

        listener.confirm = false;
        manager.StartBuyItem(1, (int)ItemID.DIAMOND, 10, Paid);
        Assert.Single(PaymentJoy.calls.FindAll(call => call == "doCharge"));
        // Declining OnStart adds no doCharge.
        Assert.Equal(-1, resultCode);

        int diamond = Count(ItemID.DIAMOND);
        listener.alreadyGot = true;
        // alreadyGot skips doCharge yet reports success and adds the 10 diamonds; OnStart ran once
        // for each of the three purchases.
        manager.StartBuyItem(1, (int)ItemID.DIAMOND, 10, Paid);
        Assert.Single(PaymentJoy.calls.FindAll(call => call == "doCharge"));
        Assert.Equal("True,201,10", callback);
        Assert.Equal(diamond + 10, Count(ItemID.DIAMOND));
        Assert.Equal(3, listener.starts);
    }

    [Fact]
    public void GiftChargeSkipsTheSpecialUsersGiftDialog()
    {
        Load();
        PaymentJoy.specialUser = true;
        PayListener listener = new PayListener();
        listener.confirm = true;
        manager.SetPaymentListener(listener);
        // For a gift charge the special user's gift dialog is skipped (message stays null) and
        // OnStart alone is asked.
        manager.StartPayByTag(1, "gift_pack", 1);
        Assert.Null(listener.message);
        Assert.Equal(1, listener.starts);
        Assert.Equal(601, PaymentJoy.chargeId);
    }

    [Fact]
    public void ConfirmDialogPaysTheSameChargeOrEndsIt()
    {
        Load();
        ConfirmDialog dialog = new ConfirmDialog();
        manager.RegisterCallBack(dialog);
        manager.StartBuyItem(9, ItemID.GOLD, 300);
        Assert.Equal(9, dialog.requestCode);
        Assert.Equal(102, dialog.chargeId);
        Assert.Same(manager, dialog.listener);
        // The dialog gets the request code 9, charge 102, the manager as its listener, and a text
        // offering 500 gold for 20 yuan.
        Assert.Equal("花费20元购买500金币", dialog.msg);
        Assert.DoesNotContain("doCharge", PaymentJoy.calls);

        // Only OnConfirm sends the held charge to doCharge.
        dialog.listener.OnConfirm();
        Assert.Equal(102, PaymentJoy.chargeId);
        Assert.Equal(PaymentResultCode.PAYMENT_FAILED, resultCode);

        // With this ChargeMsgChannel in gameData the next dialog is expected to get no message;
        // OnCancel then ends the purchase at -1 without a second doCharge.
        FileUtil.writeConfigToFile("gameData", new Dictionary<string, string> { { "ChargeMsgChannel", "9999999" } }, true);
        manager.StartBuyItem(9, ItemID.DIAMOND, 10);
        Assert.Null(dialog.msg);
        dialog.listener.OnCancel();
        Assert.Equal(-1, resultCode);
        Assert.Single(PaymentJoy.calls.FindAll(call => call == "doCharge"));
    }

    [Fact]
    public void PricesAndLookupsFollowTheConfiguredCharges()
    {
        Load();
        // Item 1 is GOLD, so 300 gold costs the 20 of tier 102.
        Assert.Equal(20f, PaymentManager.FindItemBuyMoney(1, 300));
        Assert.Equal(8f, PaymentManager.FindItemUpgradeMoney(11, 3));
        Assert.Equal(15f, PaymentManager.FindItemQuickUpgradeMoney(11));
        Assert.Equal(18f, PaymentManager.FindGiftMoney("gift_pack"));
        Assert.Equal(202, manager.getChargeConfig(ChargeType.ITEM, 2, 20).chargeId);
        Assert.Equal(3, manager.getChargeItemInfo(11, 2).id);
        // HasChargeInfo needs the exact count: 500 matches a tier and 300 does not, although
        // StartBuyItem rounds 300 up.
        Assert.True(manager.HasChargeInfo(ChargeType.ITEM, ItemID.GOLD, 500));
        Assert.False(manager.HasChargeInfo(ChargeType.ITEM, ItemID.GOLD, 300));
        Assert.Null(manager.getChargeItem(999));
        Assert.Equal(-1f, PaymentManager.FindGiftMoney("nope"));
        Assert.Equal(-1f, PaymentManager.FindItemUpgradeMoney(99, 2));

        // After a buy, the near charge item and its content are expected to be item 2 and charge
        // 202.
        manager.StartBuyItem(1, ItemID.DIAMOND, 50);
        Assert.Equal(2, manager.getNearChargeItem().id);
        Assert.Equal(202, manager.getNearChargeItemContent().chargeId);
    }

    [Fact]
    public void PayStatisticsFollowPaidAndFailedCharges()
    {
        Load();
        int times = manager.GetPaySuccessTimes(101);
        PaymentJoy.paid = true;
        manager.StartBuyItem(1, ItemID.GOLD, 100);
        PaymentJoy.paid = false;
        manager.StartBuyItem(1, ItemID.GOLD, 100);
        // One paid and one failed buy of charge 101 (6 each): only the paid one adds to the three
        // totals and to the success times, while chargeCount counts both attempts.
        Assert.Equal(6f, manager.getChargePriceCountForToday());
        Assert.Equal(6f, manager.getChargeCountForGame());
        Assert.Equal(6f, manager.getChargeCount());
        Assert.Equal(times + 1, manager.GetPaySuccessTimes(101));
        Assert.Equal(2, manager.getChargeInfo().chargeCount);
        Assert.Equal(1, manager.getChargeInfo().failedCount);
    }

    [Fact]
    public void PayLogSurvivesARestart()
    {
        Load();
        PaymentJoy.paid = true;
        manager.StartBuyItem(1, ItemID.GOLD, 100);
        Scene.Unload(manager);
        Load();
        // The reloaded manager reads back the log that OnDestroy saved.
        Assert.Equal(1, manager.getChargeInfo().chargeCount);
        Assert.Equal(6f, manager.getChargeCount());
        Assert.Equal(6f, manager.getChargePriceCountForToday());
    }

    [Fact]
    public void ANewDayStartsTodaysTotalAtZero()
    {
        PayInfo log = new PayInfo();
        // A day older than the current one: loading keeps the overall count but is expected to
        // start today's total at zero.
        log.curDateStr = "2000_1_1";
        log.chargeCount = 1;
        PayItem item = new PayItem();
        item.chargeId = 101;
        item.priceCount = 6;
        log.items.Add(item);
        log.curDayItems.Add(item);
        // The log is written under the same MD5Code name that start-up reads.
        FileUtil.writeConfigToFile(MD5Code.Encode("_PAY_FILE"), log, true);
        Load();
        Assert.Equal(1, manager.getChargeInfo().chargeCount);
        Assert.Equal(0f, manager.getChargePriceCountForToday());
    }

    [Fact]
    public void ClearRecordEmptiesTheStoredLogAndRecordsAnew()
    {
        Load();
        manager.StartBuyItem(1, ItemID.GOLD, 100);
        manager.ClearRecord();
        Assert.Equal(0, manager.getChargeInfo().chargeCount);
        manager.StartBuyItem(1, ItemID.GOLD, 100);
        // A failedCount of 1, not 2, shows that ClearRecord dropped the earlier failure.
        Assert.Equal(1, manager.getChargeInfo().items.Find(i => i.chargeId == 101).failedCount);
        manager.ClearRecord();
        Scene.Unload(manager);
        Load();
        // The cleared log is also what gets stored, so a restart still shows no charges.
        Assert.Equal(0, manager.getChargeInfo().chargeCount);
    }

    [Fact]
    public void TemplatesAreWrittenAndARewrittenTableIsLoadedAgain()
    {
        Load();
        string chargesPath = Path.Combine(Application.streamingAssetsPath, "chargeItems.json");
        string itemsPath = Path.Combine(Application.streamingAssetsPath, "item_charge.json");
        // Both shipped tables are read first and written back in finally, because the template
        // calls below overwrite them with "[]" and other tests load these files.
        string charges = File.ReadAllText(chargesPath);
        string items = File.ReadAllText(itemsPath);
        try
        {
            PaymentManager.CreateDefaultChargeItemsCfg();
            PaymentManager.CreateDefaultItemChargeCfg();
            Assert.Equal("[]", File.ReadAllText(chargesPath));
            Assert.Equal("[]", File.ReadAllText(itemsPath));

            List<chargeConfig> table = JsonMapper.ToObject<List<chargeConfig>>(charges);
            table[0].money = 7;
            // The table is rewritten while the manager runs, and the next lookup is expected to
            // see the new price of 7.
            FileUtil.writeConfigToFile("chargeItems", table, false);
            Assert.Equal(7f, manager.getChargeItem(table[0].chargeId).money);
        }
        finally
        {
            File.WriteAllText(chargesPath, charges);
            File.WriteAllText(itemsPath, items);
        }
    }

    [Fact]
    public void PayEventTellsStartAndEnd()
    {
        Load();
        List<bool> events = new List<bool>();
        // OnPayEvent is static; it is expected to get true when the charge is asked for and false
        // when it ends.
        PaymentManager.OnPayEvent = isReq => events.Add(isReq);
        manager.StartBuyItem(1, ItemID.GOLD, 100);
        Assert.Equal(new[] { true, false }, events);
    }

    [Fact]
    public void EditorReportsSuccessThroughJavaInterface()
    {
        // In the editor no PaymentJoy call is made, yet the purchase succeeds through
        // JavaInterface and grants the 100 gold.
        Application.platform = RuntimePlatform.WindowsEditor;
        Load();
        int gold = Count(ItemID.GOLD);
        manager.StartBuyItem(1, (int)ItemID.GOLD, 100, Paid);
        Assert.Equal("True,101,100", callback);
        Assert.Equal(gold + 100, Count(ItemID.GOLD));
        Assert.Empty(PaymentJoy.calls);
    }
}
