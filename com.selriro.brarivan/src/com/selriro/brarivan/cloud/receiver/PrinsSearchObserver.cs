/*
 * Internal callback through which a Prins search returns its search string together with the
 * resulting PRDSearchModel.
 */
using System;

using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.lists;

namespace com.selriro.brarivan.cloud.receiver
{
    internal interface PrinsSearchObserver
    {
        void onNotifyPrinsSearchSucceeded(String asearch, 
                PRDSearchModel amodel);

    }
}
