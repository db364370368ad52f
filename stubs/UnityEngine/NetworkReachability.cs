// Stand-in for Unity's UnityEngine.NetworkReachability.
namespace UnityEngine
{
    public enum NetworkReachability
    {
        /// <summary>
        /// Unity also has ReachableViaCarrierDataNetwork (1), which this stub lacks.
        /// </summary>
        NotReachable = 0,
        ReachableViaLocalAreaNetwork = 2
    }
}
