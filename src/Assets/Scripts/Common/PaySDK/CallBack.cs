/// <summary>
/// 通用回调
/// </summary>
public delegate void CallBack_Void_B(bool result);

/// <summary>
/// 支付回调: 是否成功, chargeId, 数量
/// </summary>
public delegate void CallBack_Void_BII(bool result, int chargeId, int nums);
