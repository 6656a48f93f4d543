/*
 * PLB contract combining a change notice with two operations that take PLB arrays.
 */
using com.selriro.brarivan.cloud.beans;

namespace com.selriro.brarivan.cloud.receiver
{
    public interface PLBObserver 
    {
        void onNotifyPLBChanged();
        void clearPLBCache(PLB[] plbs);
        void doPLBInsert(PLB[] plbs);
    }
}
