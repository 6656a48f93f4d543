/*
 * Two quick-order callback contracts. The first reports a single BSP with its search, a no-result
 * status, or a removed BSP. The Ex variant carries the same events as arrays.
 */
using System;

using com.selriro.brarivan.cloud.beans;


namespace com.selriro.brarivan.cloud.receiver
{
    public interface QuickOrderObserver 
    {
        void onNotifyQuickOrder(BSP absp, string originalSearch);
        void onNotifyQuickOrderNoResults(ITransactionStatus status);
        void onNotifyBSPTRemovedOrder(BSP absp);
    }

    public interface QuickOrderObserverEx
    {
        void onNotifyQuickOrderEx(BSP[] absp, string[] originalSearch);
        /// <summary>
        /// Besides the removed BSP array, this call takes a Boolean clearallbsps flag.
        /// </summary>
        void onNotifyBSPTRemovedOrderEx(BSP[] absp, Boolean clearallbsps);
        void onNotifyQuickOrderNoResultsEx(ITransactionStatus[] status);
    }
}
