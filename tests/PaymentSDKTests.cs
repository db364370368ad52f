/*
 * Checks PaymentSDK, reached through manager.paymentSdk: each wrapper should pass its call to
 * PaymentJoy or return the value that PaymentJoy holds. PaymentJoy.calls lists what crossed since
 * Load, whose onCreate comes first, so the order of calls can be checked. One test sends the iOS
 * failure message to the manager's GameObject.
 */
using com.dorteza.PaymentSdkV2;
using UnityEngine;
using Xunit;

public class PaymentSDKTests : SceneTest
{
    /// <summary>
    /// Keeps only the failure message, so a test can see that the message reached the registered
    /// listener.
    /// </summary>
    class IOSListener : IOSInf
    {
        public string failMessage;

        public void OnIOSPaySuccess(int chargeId, int param1, string productIdentifier)
        {
        }

        public void OnIOSPayFail(string message)
        {
            failMessage = message;
        }
    }

    [Fact]
    public void IOSFailureReachesPaymentManagerAndTheCallback()
    {
        Load();
        IOSListener listener = new IOSListener();
        manager.RegisterIOSCallback(listener);
        manager.StartBuyItem(1, ItemID.GOLD, 100);
        // resultCode is cleared after the Android buy has already failed, so the FAILED below can
        // come only from the iOS message, which also adds a second failure.
        resultCode = 0;
        manager.gameObject.SendMessage("OnIOSPayFail", "cancelled");
        Assert.Equal("cancelled", listener.failMessage);
        Assert.Equal(PaymentResultCode.PAYMENT_FAILED, resultCode);
        Assert.Equal(2, manager.getChargeInfo().failedCount);
    }

    [Fact]
    public void SdkSetUpCallsInitSdkAndInitOperator()
    {
        Load();
        manager.paymentSdk.CallInitSDK();
        manager.paymentSdk.InitOperator();
        // Each set-up call adds exactly one entry, after the onCreate of Load.
        Assert.Equal(new[] { "onCreate", "initSdk", "initOperator" }, PaymentJoy.calls);
    }

    [Fact]
    public void LimitPriceIsTheSdksUnlessFreeVersion()
    {
        Load();
        PaymentJoy.price = "50";
        manager.paymentSdk.getLimitPrice();
        // The SDK's price text "50" becomes the number 50.
        Assert.Equal(50, manager.paymentSdk.limitPrice);
        manager.paymentSdk.getFreeVersion();
        // After getFreeVersion the limit price is 0, whatever the SDK says.
        manager.paymentSdk.getLimitPrice();
        Assert.Equal(0, manager.paymentSdk.limitPrice);
    }

    [Fact]
    public void PhoneCardFollowsTheSdksCardType()
    {
        Load();
        PaymentJoy.cardType = "CU";
        // isCM is a field that only getIsCMUser fills, while IsCMUser, isCTCard and isCUCard read
        // the card type at each call, as the later changes without getIsCMUser show.
        manager.paymentSdk.getIsCMUser();
        Assert.False(manager.paymentSdk.isCM);
        Assert.False(manager.paymentSdk.IsCMUser());
        Assert.False(manager.paymentSdk.isCTCard());
        Assert.True(manager.paymentSdk.isCUCard());

        PaymentJoy.cardType = "CT";
        Assert.True(manager.paymentSdk.isCTCard());
        PaymentJoy.cardType = "CM";
        Assert.True(manager.paymentSdk.IsCMUser());
    }

    [Fact]
    public void NetworkIsTheSdksAnswerAndMobileNetIsTold()
    {
        Load();
        PaymentJoy.internet = false;
        // isHaveInternet asks the SDK at each read.
        Assert.False(manager.paymentSdk.isHaveInternet);
        PaymentJoy.internet = true;
        Assert.True(manager.paymentSdk.isHaveInternet);
        manager.paymentSdk.SetMobileNet(true);
        Assert.True(PaymentJoy.mobileNet);
        manager.paymentSdk.SetMobileNet(false);
        Assert.False(PaymentJoy.mobileNet);
    }

    [Fact]
    public void PlatformCallsReachTheSdk()
    {
        Load();
        manager.paymentSdk.onPause();
        manager.paymentSdk.exitGame();
        manager.paymentSdk.startMoreGame();
        // These three calls only pass on; the four getters after them return the SDK's values.
        Assert.Equal(new[] { "onCreate", "pause", "exitGame", "startMoreGame" }, PaymentJoy.calls);
        PaymentJoy.moreGame = true;
        PaymentJoy.musicOn = false;
        Assert.True(manager.paymentSdk.haveMoreGame());
        Assert.False(manager.paymentSdk.isMusic());
        Assert.Equal(PaymentJoy.about, manager.paymentSdk.getAbout());
        Assert.Equal(PaymentJoy.help, manager.paymentSdk.getHelp());
    }

    [Fact]
    public void ScreenRecordingCallsReachTheSdk()
    {
        Load();
        manager.paymentSdk.InitPlayRec();
        manager.paymentSdk.StartPlayRec();
        // The recording flag follows start and stop; init, save and show are logged in order.
        Assert.True(PaymentJoy.recording);
        manager.paymentSdk.StopPlayRec();
        Assert.False(PaymentJoy.recording);
        manager.paymentSdk.SavePlayRec();
        manager.paymentSdk.ShowPlayRec();
        Assert.Equal(new[] { "onCreate", "initPlayRec", "savePlayRec", "showPlayRec" }, PaymentJoy.calls);
    }

    [Fact]
    public void UserStatusIsTheSdksOnAndroidAndTheFieldsInTheEditor()
    {
        Load();
        PaymentJoy.specialUser = true;
        PaymentJoy.monthlyStatus = true;
        Assert.True(manager.paymentSdk.IsSpecialUser);
        Assert.True(manager.paymentSdk.MonthlyStatus);

        // With the platform switched to the editor, both values are false while PaymentJoy still
        // holds true.
        Application.platform = RuntimePlatform.WindowsEditor;
        Assert.False(manager.paymentSdk.IsSpecialUser);
        Assert.False(manager.paymentSdk.MonthlyStatus);
    }
}
