// Stand-in for Unity's UnityEngine.Application: the player runs on Android unless a test sets another platform;
// the shipped data lies next to the binaries, and the writable folder may be pointed elsewhere.
using System;
using System.IO;

namespace UnityEngine
{
    public class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;

        public static bool isEditor
        {
            get { return platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.OSXEditor; }
        }

        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static string streamingAssetsPath
        {
            get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); }
        }

        public static string persistentDataPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "PersistentData");
    }
}
