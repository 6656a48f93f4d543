/*
 * Platform hook that shows an alert with a title and a message.
 */
namespace android.util
{
    public interface IDeferredAlert
    {
        void showAlert(string title, string msg);
    }
}
