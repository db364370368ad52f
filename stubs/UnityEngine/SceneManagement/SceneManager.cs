// Stand-in for Unity's UnityEngine.SceneManagement namespace, which PaymentManager imports; nothing in it is used.
namespace UnityEngine.SceneManagement
{
    public class SceneManager
    {
    }
}
