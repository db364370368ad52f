using System;
using System.IO;
using com.dorteza.PaymentSdkV2;
using UnityEngine;
using Xunit;

// PaymentManager, the billing stand-in and the engine stand-in keep static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test loads the scene as example/ does, on the Android stand-in, with a persistentDataPath of its own.
/// </summary>
public class SceneTest : IDisposable
{
    protected PaymentManager manager;
    protected int resultCode;
    protected bool alreadyAdded;
    protected string callback;

    /// <summary>
    /// xUnit builds a new instance for every test, so each one starts on Android with its own
    /// directory. The "N" format gives 32 hex digits with no hyphens.
    /// </summary>
    public SceneTest()
    {
        Application.platform = RuntimePlatform.Android;
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "payment-tests", Guid.NewGuid().ToString("N"));
    }

    protected void Load()
    {
        manager = Scene.Load();
        // Only the latest result is kept.
        manager.onPayResult += (requestCode, code, chargeId, added) => { resultCode = code; alreadyAdded = added; };
    }

    protected void Paid(bool result, int chargeId, int nums)
    {
        callback = result + "," + chargeId + "," + nums;
    }

    protected static int Count(ItemID itemId)
    {
        return ItemManager.instance.GetItem(itemId).count;
    }

    public void Dispose()
    {
        // Null when the test never called Load.
        if (manager != null)
        {
            Scene.Unload(manager);
        }
        PaymentJoy.paid = false;
        PaymentJoy.specialUser = false;
        PaymentJoy.calls.Clear();
        // This is static, so a handler left here would fire in the next test.
        PaymentManager.OnPayEvent = null;
        PaymentManager.SetIsForceValidateUIChannel(false);
        Application.platform = RuntimePlatform.Android;
        Directory.Delete(Application.persistentDataPath, true);
    }
}
