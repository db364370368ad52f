/*
 * Turns the SDK's result string into three integers and raises OnPayResultHandle for subscribers.
 * testSuccess raises the same event with success and price -1. Awake keeps the instance in self so
 * subscribers can reach it.
 */
using UnityEngine;

/// <summary>
/// Java端回调接口,挂在名为JavaInterface的对象上.
/// 计费SDK的PaySDKCallback通过UnitySendMessage把结果发到这里
/// </summary>
public class JavaInterface : MonoBehaviour
{
    public static JavaInterface self;

    public event OnPayHandleResult OnPayResultHandle;

    void Awake()
    {
        self = this;
    }

    /// <summary>
    /// 计费结果,格式: 结果码_chargeId_价格
    /// </summary>
    void OnPayResult(string message)
    {
        // For example, "1_5_600" gives code 1, chargeId 5 and price 600; fewer than three parts or
        // non-numbers throw.
        string[] opts = message.Split('_');
        PayResult(int.Parse(opts[0]), int.Parse(opts[1]), int.Parse(opts[2]));
    }

    /// <summary>
    /// 编辑器下直接返回支付成功
    /// </summary>
    public void testSuccess(int chargeId)
    {
        PayResult(PaymentResultCode.PAYMENT_SUCCESS, chargeId, -1);
    }

    private void PayResult(int resultCode, int chargeId, int price)
    {
        Debug.Log("JavaInterface PayResult__" + resultCode + "__" + chargeId);
        // With no subscriber, the result is only logged.
        if (OnPayResultHandle != null)
        {
            OnPayResultHandle(resultCode, chargeId, price);
        }
    }
}
