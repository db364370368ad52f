// Stand-in for Unity's UnityEngine.MonoBehaviour (the engine is not rebuilt here): a script on a GameObject.
namespace UnityEngine
{
    public class MonoBehaviour : Object
    {
        /// <summary>
        /// Unity's Component.gameObject is a read-only property. Here it is a settable field.
        /// </summary>
        public GameObject gameObject;

        public T GetComponent<T>() where T : MonoBehaviour
        {
            return gameObject.GetComponent<T>();
        }
    }
}
