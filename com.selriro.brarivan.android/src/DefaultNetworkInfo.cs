/*
 * Maps a NetworkStatus value onto a NetworkInfo type and connected state.
 */
using global::android.net;
using global::android.os;

namespace com.selriro.brarivan.android
{

    public class DefaultNetworkInfo:NetworkInfo
    {
        private readonly NetworkStatus _networkstatus;
        public DefaultNetworkInfo(NetworkStatus networkstatus)
        {
            this._networkstatus = networkstatus;
        }

        /// <summary>
        /// Carrier data maps to TYPE_MOBILE and Wi-Fi maps to TYPE_WIFI; NotReachable and any other
        /// value give -1.
        /// </summary>
        public override int Type
        {
            get
            {
                switch (_networkstatus)
                {
                    case NetworkStatus.ReachableViaCarrierDataNetwork:
                        return ConnectivityManager.TYPE_MOBILE;
                    case NetworkStatus.ReachableViaWiFiNetwork:
                        return ConnectivityManager.TYPE_WIFI;
                    default:
                        return -1;
                }
            }
        }

        /// <summary>
        /// True only for the two reachable statuses, so Connected is true exactly when Type is
        /// mobile or Wi-Fi.
        /// </summary>
        public override bool Connected
        {
            get
            {
                switch (_networkstatus)
                {
                    case NetworkStatus.ReachableViaCarrierDataNetwork:
                    case NetworkStatus.ReachableViaWiFiNetwork:
                        return true;
                    default:
                        return false;
                }
            }
        }

    }

}
