/*
 * Platform notification hook: shows a toast, or reports update counts either from separate fields
 * or from an ABOSearchModel.
 */
using System;

namespace android.util
{
    public interface IDeferredNotification
    {
        void ShowToast();
        void handleUpdates4Report(String title, String msg, int updcount, int watchedcount, long stmp, bool alert, int alarmmode, String smallimg, String largeimg);
        void handleUpdates4Report(com.selriro.brarivan.cloud.lists.ABOSearchModel resultmodel);
    }
}
