using UnityEngine;

//充值目前类型
//（1礼品包 2升级礼包 3一键升级 4批量购买  5动态统配）
public enum ChargeType
{
    /// <summary>
    /// NONE is 0, the value an unset ChargeType field such as LastPaymentRecord.type holds.
    /// </summary>
    NONE = 0,            //未指定,默认
    ITEM = 1,            //特惠礼包（正常充值）
    UPGRADE = 2,        //升级礼包
    ONEKEY_UPGRADE = 3, //一件升级
    MULTIPLE = 4,        //批量购买
    ALL = 5,            //全部
    ITEMS = 6,          //多道具礼包,成功后发放全部内容

}

public enum PayConfirmType
{
    No = -1,
    All = 1,
    Virtual = 2
}

public interface IOSInf
{
    void OnIOSPaySuccess(int chargeId, int param1, string productIdentifier);
    void OnIOSPayFail(string message);
}
