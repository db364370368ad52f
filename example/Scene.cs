using UnityEngine;

/// <summary>
/// 场景: 做引擎的那一部分. 先建 JavaInterface 对象, 再建 PaymentManager 对象
/// ([RequireComponent] 带上 PaymentSDK, 引擎替身调用 Awake), 然后发 Start; 结束时发 OnDestroy
/// </summary>
public class Scene
{
    public static PaymentManager Load()
    {
        new GameObject("JavaInterface").AddComponent<JavaInterface>();
        GameObject go = new GameObject("PaymentManager");
        PaymentManager manager = go.AddComponent<PaymentManager>();
        go.SendMessage("Start");
        return manager;
    }

    public static void Unload(PaymentManager manager)
    {
        manager.gameObject.SendMessage("OnDestroy");
    }
}
