/*
 * Abstract alarm scheduler with millisecond interval constants. It can set or cancel an inexact
 * repeating alarm that fires a PendingIntent.
 */
using System;

namespace android.app
{
    public abstract class AlarmManager
    {
        /// <summary>
        /// 1000 × 60 × 60 × 24 = 86,400,000 ms, which fits in an int before it is widened to long.
        /// </summary>
        public static readonly long INTERVAL_DAY = 1000 * 60 * 60 * 24;
        public static readonly long INTERVAL_HOUR = 1000 * 60 * 60;
        public static readonly long INTERVAL_HALF_DAY = 1000 * 60 * 60 * 12;
        public static readonly long INTERVAL_FIFTEEN_MINUTES = 1000 * 60 * 15;

        public const Int32 ELAPSED_REALTIME_WAKEUP = 2;

        public abstract void setInexactRepeating(Int32 type, long triggerAtMillis, long intervalMillis, PendingIntent operation);

        public abstract void cancel(PendingIntent operation);
        
    }
}
