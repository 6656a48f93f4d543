/*
 * Handles intents for the PRDX service, creating a DefaultPRDXService on a ServiceApp named
 * ":BrarivanFoodCloudPRDXService" that uses the intent component's package context.
 */
using android.content;
using com.selriro.brarivan.services;

namespace com.selriro.brarivan.android
{
    public class PRDXServiceWorker : RemoteWorker
    {

        protected override void initialize(Intent i) {
            service = new DefaultPRDXService(this.serviceApp = new ServiceApp( ":BrarivanFoodCloudPRDXService", i.Component.PackageContext));
        }
}
}
