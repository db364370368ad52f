// Stand-in for Unity's UnityEngine.RuntimePlatform: the platforms the payment module names.
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        WindowsEditor = 7,
        Android = 11
    }
}
