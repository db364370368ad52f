// Stand-in for Unity's UnityEngine.Object (the engine is not rebuilt here): a named object of the scene.
namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// No scene is loaded or unloaded here, so every object already lives on.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }
    }
}
