/*
 * Abstract manager that posts a Notification under an integer id.
 */
namespace android.app
{
    public abstract class NotificationManager
    {
        public abstract void notify(int id, Notification notification);
    }
}
