/*
 * Application context for a service process. It always uses the non-primary looper and hands
 * process details to a foreign context it was given. Process and thread IDs, the distribution
 * channel, the SQLite platform object and the deferred platform handler all come from that
 * context, which is cast to FoodApp where needed. sendBroadcast keeps the most recent intent in a
 * single slot. RemoteWorker reads and clears that slot with getBroadcast after each handled
 * intent.
 */
using System;
using android.content;
using com.selriro.brarivan.cloud.model;
using android.util;
using com.selriro.brarivan.cloud.app;

namespace com.selriro.brarivan.android
{
    public sealed class ServiceApp : DefaultFoodApp {
        private Intent broadcast;
        private readonly Context foreignContext;

        public ServiceApp(string processname, Context foreignContext) : base(processname, false) {
            try {
                this.foreignContext = foreignContext;
                // onCreate runs only after foreignContext is assigned, so startup code can reach
                // the foreign context. Any exception is logged and swallowed, leaving a
                // constructed but possibly partly set-up app.
                onCreate();
            } catch (Exception t) {
                Log.e("ServiceApp", "unhandled exception", t);
            }
        }

        public override FoodAppDistributionChannel getMSDistributionChannel() {
            // With no foreign context, the channel is UNDEF, and the process and thread IDs below
            // are -1.
            if (foreignContext == null) {
                return FoodAppDistributionChannel.UNDEF;
            }
            return ((FoodApp) foreignContext).getMSDistributionChannel();
        }

        public override int getCurrentProcessID() {
            if (foreignContext == null) {
                return -1;
            }
            return ((FoodApp)foreignContext).getCurrentProcessID();
        }

        public override int getCurrentThreadID() {
            if (foreignContext == null) {
                return -1;
            }
            return ((FoodApp)foreignContext).getCurrentThreadID();
        }

        public override void sendBroadcast(Intent i) {
            lock( getAppLooper()) {
                // There is only one slot, so if the service sends two broadcasts while handling
                // one intent, only the second reaches getBroadcast.
                broadcast = i;
            }
            base.sendBroadcast(i);
        }

        public Intent getBroadcast() {
            Intent intent;
            lock( getAppLooper()) {
                intent = broadcast;
                // The slot is cleared in the same lock as the read, so a broadcast is handed out
                // at most once.
                broadcast = null;
            }

            return intent;
        }

        public override object getSQLiteIPlatform() {
            return foreignContext.getSystemService("brarivan.db.sqlite.iplatform");
        }

        public override void sendServiceBroadcast2Receiver(Intent i) {
            base.sendServiceBroadcast2Receiver(i);
            // The broadcast is delivered both through this process's Services path and to the
            // foreign context.
            foreignContext.sendServiceBroadcast2Receiver(i);
        }

        protected override IDeferredPlatformHandler DeferredPlatformHandlerOverride
        {
            get
            {
                return foreignContext.DeferredPlatformHandler;
            }
        }
    }
}
