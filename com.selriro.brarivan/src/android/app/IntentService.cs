/*
 * Abstract service whose subclasses must implement onHandleIntent. The constructor discards its
 * name, and onCreate and onDestroy are empty hooks.
 */
using System;

using android.content;
using android.os;
using android.util;

namespace android.app
{
    public abstract class IntentService : Service
    {
        public IntentService(String name)
        {

        }

        public virtual void onCreate()
        {
        }

        protected internal abstract void onHandleIntent(Intent intent);

        public virtual void onDestroy()
        {
        }
    }
}
