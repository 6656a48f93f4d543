/*
 * Declares a ping activity that starts a task from an app, a prepared server transaction, a data
 * bean and an intent, and reports an integer type.
 */
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.transactions;
using com.selriro.brarivan.cloud.app;

namespace com.selriro.brarivan.android
{
    public interface IBrarivanPingActivity
    {
        void executeStartTask(FoodApp sellyapp, PrepareServerTransaction prepareServerTransaction, bool setNextIntent4Start, BrarivanDataBeanIf bean, global::android.content.Intent overrideIntent);

        int iType { get; }
    }
}
