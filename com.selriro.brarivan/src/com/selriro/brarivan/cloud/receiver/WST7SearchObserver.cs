/*
 * Internal callback delivering one WST7 search result in a single call: the search string, the
 * WST, ELL, LRZ and WGR search models, and a WST7FISearch.
 */
using System;

using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.lists;

namespace com.selriro.brarivan.cloud.receiver
{
    internal interface WST7SearchObserver
    {
        void onNotifyWST7SearchSucceeded(String asearch, 
                WSTSearchModel amodel,
                ELLSearchModel alifmodel,
                LRZSearchModel alrzmodel,
                WGRSearchModel awgrmodel,
                WST7FISearch afiSearch);
        
    }
}
