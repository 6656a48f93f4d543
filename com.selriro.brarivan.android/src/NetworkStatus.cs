/*
 * Reachability states that DefaultNetworkInfo maps to a network type and connected state.
 */
namespace com.selriro.brarivan.android
{
    public enum NetworkStatus
    {
        NotReachable = 0, 
        ReachableViaCarrierDataNetwork = 1, 
        ReachableViaWiFiNetwork = 2
    }
}
