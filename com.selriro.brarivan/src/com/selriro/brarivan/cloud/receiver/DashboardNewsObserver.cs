/*
 * Callback that passes a dashboard news feed to implementers as two strings: its URI and its
 * title.
 */
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.lists;

namespace com.selriro.brarivan.cloud.receiver
{
    public interface DashboardNewsObserver 
    {
        void onNotifyDashboardNews(string feedUri, string feedTitle);
    }
}
