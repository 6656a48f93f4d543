/*
 * Handles intents for the order service, creating a DefaultOrderService on a ServiceApp named
 * ":BrarivanFoodCloudOrderService" that uses the intent component's package context.
 */
using android.content;
using com.selriro.brarivan.services;

namespace com.selriro.brarivan.android
{
    public class OrderServiceWorker : RemoteWorker
    {
        protected override void initialize(Intent i) {
            service = new DefaultOrderService(this.serviceApp = new ServiceApp( ":BrarivanFoodCloudOrderService", i.Component.PackageContext));
        }
}
}
