/*
 * Declares the callback contracts between the payment SDK and the game: a result delegate that
 * reports request code, result code and chargeId, listeners that confirm a payment or gift, and a
 * hook for spending in-game currency. PaymentResultCode fixes the result values those callbacks
 * use.
 */
using System;
using UnityEngine;

public delegate void OnPayResult(int requestCode, int resultCode, int chargeId, bool alreadyAddToUserData);

public delegate void OnLoadResult();

public interface OnStartPayListener
{
    ///<param name="callback">bool isRequestAvaible</param>
    bool OnStart(int chargeId, Action<bool, bool> callback);

    ///<param name="callback">bool isConfirm</param>
    bool OnShowGift(int chargeId, string title, string message, Action<bool> callback);
}

/// <summary>
/// Success (1) and failure (2) are positive, while unknown (-1) and cancel (-9) are both negative.
/// A check of resultCode &lt; 0 therefore catches both non-final outcomes.
/// </summary>
public class PaymentResultCode
{
    /** 支付成功*/
    public const int PAYMENT_SUCCESS = 1;

    /** 支付失败*/
    public const int PAYMENT_FAILED = 2;

    /** 支付结果未知*/
    public const int PAYMENT_NORESULT = -1;

    /** 取消支付。使用时注意少于0的判定*/
    public const int PAYMENT_CANCEL = -9;
}

public delegate void OnPayEvent(bool isReq);
public delegate void OnPayHandleResult(int resultCode, int charId, int price);

public interface OnConfirmPaymentListener
{
    /**接受支付*/

    void OnConfirm();

    /**拒绝支付*/
    void OnCancel();
}

public interface OnPaymentCallBack
{
    /**
     * @params reqCode 请求码由PaySdk发出,返回
     * @params chargeId itemConfigId
     * @params msg 需要显示的窗体消息
     */

    void ShowConfirm(int requestCode, int chargeId, OnConfirmPaymentListener listener, string msg = null);
}

public interface OnCostCurrencyListener
{
    void OnCost(int reqCode, ItemID itemId, int requestCount, string message, CallBack_Void_B onResult);
}
