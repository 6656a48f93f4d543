/*
 * Platform hook to schedule a repeating, inexact alarm that fires a PendingIntent, and to cancel
 * it.
 */
namespace android.util
{
    using android.app;

    public interface IDeferredAlarmManager
    {
        void setInexactRepeating(int type, long triggerAtMillis, long intervalMillis, PendingIntent operation);
        void cancel(PendingIntent operation);
    }
}
