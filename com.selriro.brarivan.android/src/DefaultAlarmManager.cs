/*
 * Forwards alarm scheduling and cancellation to a deferred alarm manager installed through
 * setDeferredAlarmManager; until one is installed, both calls do nothing.
 */
using global::android.app;
using global::android.content;
using global::android.util;
using com.selriro.brarivan.cloud.app;

namespace com.selriro.brarivan.android
{

    public class DefaultAlarmManager:AlarmManager
    {
        private readonly FoodApp ctx;
        /// <summary>
        /// Static, so one installed manager serves every instance, including instances created
        /// before it was set.
        /// </summary>
        private static IDeferredAlarmManager deferredAlarm = null;

        public static void setDeferredAlarmManager(IDeferredAlarmManager adeferred)
        {
            deferredAlarm = adeferred;
        }

        public DefaultAlarmManager(FoodApp ctx)
        {
            this.ctx = ctx;
        }

        public override void setInexactRepeating(int type, long triggerAtMillis, long intervalMillis, PendingIntent operation)
        {
            if (deferredAlarm != null)
            {
                deferredAlarm.setInexactRepeating(type, triggerAtMillis, intervalMillis, operation);
            }
        }

        public override void cancel(PendingIntent operation)
        {
            if (deferredAlarm != null)
            {
                deferredAlarm.cancel(operation);
            }
        }

    }

}
