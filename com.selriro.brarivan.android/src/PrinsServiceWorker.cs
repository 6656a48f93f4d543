/*
 * Handles intents for the Prins service, creating a DefaultPrinsService on a ServiceApp named
 * ":BrarivanFoodCloudPrinsService" that uses the intent component's package context.
 */
using android.content;
using com.selriro.brarivan.services;

namespace com.selriro.brarivan.android
{
    public class PrinsServiceWorker : RemoteWorker
    {
        protected override void initialize(Intent i) {
            service = new DefaultPrinsService( this.serviceApp = new ServiceApp( ":BrarivanFoodCloudPrinsService", i.Component.PackageContext));
        }
    }
}
