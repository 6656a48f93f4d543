/*
 * Platform hook exposing information about the active network connection.
 */
using android.net;

namespace android.util
{
    public interface IDeferredConnectivity
    {
        NetworkInfo ActiveNetworkInfo { get; }
    } 
}
