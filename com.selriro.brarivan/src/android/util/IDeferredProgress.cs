/*
 * Platform hook to show, hide and query a progress indicator and the network-activity status.
 */
namespace android.util
{
    public interface IDeferredProgress
    {
        void showProgress();
        void hideProgress();
        bool isVisible();

        void showNetworkActivityStatus(bool state);
    }
}
