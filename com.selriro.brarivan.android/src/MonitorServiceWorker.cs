/*
 * Handles intents for the monitor service, creating a DefaultMonitorService on a ServiceApp named
 * ":BrarivanFoodCloudMonitorService" that uses the intent component's package context.
 */
using android.content;
using com.selriro.brarivan.services;

namespace com.selriro.brarivan.android
{
    public class MonitorServiceWorker : RemoteWorker
    {

        protected override void initialize(Intent i) {
            service = new DefaultMonitorService( this.serviceApp = new ServiceApp( ":BrarivanFoodCloudMonitorService", i.Component.PackageContext));
        }
}
}
