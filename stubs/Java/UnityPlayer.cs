// Stand-in for the device's Java class com.unity3d.player.UnityPlayer (not rebuilt): the game's activity, and
// UnitySendMessage, the way the Java side talks back to a named object of the scene.
using UnityEngine;

namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public static AndroidJavaObject currentActivity = new AndroidJavaObject();

        public static void UnitySendMessage(string objectName, string methodName, string message)
        {
            GameObject.Find(objectName).SendMessage(methodName, message);
        }
    }
}
