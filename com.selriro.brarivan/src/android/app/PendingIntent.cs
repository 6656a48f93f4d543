/*
 * Sealed token whose getBroadcast factory ignores all its arguments and returns a new, distinct
 * PendingIntent on each call.
 */
using System;

namespace android.app
{
    public sealed class PendingIntent
    {
        public const Int32 FLAG_UPDATE_CURRENT = 0x08000000;

        public static PendingIntent getBroadcast(android.content.Context context, Int32 requestCode, android.content.Intent intent, Int32 flags)
        {
            return new PendingIntent();
        }
    }
}
