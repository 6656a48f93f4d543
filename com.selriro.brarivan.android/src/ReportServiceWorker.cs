/*
 * Creates the worker's report service from the incoming intent's package context.
 */
using android.content;
using com.selriro.brarivan.services;

namespace com.selriro.brarivan.android
{
    public class ReportServiceWorker : RemoteWorker
    {
        protected override void initialize(Intent i) {
            // One ServiceApp instance is both stored in serviceApp and passed to the service.
            service = new DefaultReportService( this.serviceApp = new ServiceApp( ":BrarivanFoodCloudReportService", i.Component.PackageContext));
        }
}
}
