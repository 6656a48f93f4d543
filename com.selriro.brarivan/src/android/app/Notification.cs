/*
 * Abstract notification type holding only the DEFAULT_ALL constant.
 */
namespace android.app
{
    public abstract class Notification
    {
        public const int DEFAULT_ALL = -1;
    }
}
