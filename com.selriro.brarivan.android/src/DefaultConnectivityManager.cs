/*
 * Answers active-network queries by delegating to a deferred connectivity provider set through
 * setDeferredConnectivity.
 */
using System;
using global::android.net;
using global::android.util;
using com.selriro.brarivan.cloud.app;

namespace com.selriro.brarivan.android
{
    public class DefaultConnectivityManager:ConnectivityManager
    {
        private readonly FoodApp ctx;
        public DefaultConnectivityManager(FoodApp actx)
        {
            this.ctx = actx;
        }

        /// <summary>
        /// Static and shared by all instances.
        /// </summary>
        private static IDeferredConnectivity deferredConnectivity = null;
        public static void setDeferredConnectivity(IDeferredConnectivity adeferred)
        {
            deferredConnectivity = adeferred;
        }

        /// <summary>
        /// With no provider, the result reports NotReachable, so Connected is false and Type is -1.
        /// If the provider throws, the exception goes to handleException and null is returned, so
        /// callers must handle both a disconnected result and null.
        /// </summary>
        public override NetworkInfo ActiveNetworkInfo
        {
            get
            {
                try
                {
                    if (deferredConnectivity != null)
                    {
                        return deferredConnectivity.ActiveNetworkInfo;
                    }
                    else
                    {
                        return new DefaultNetworkInfo(NetworkStatus.NotReachable);
                    }
                }
                catch (Exception t)
                {
                    ctx.handleException(t);
                }
                return null;
            }
        }
    }
}
