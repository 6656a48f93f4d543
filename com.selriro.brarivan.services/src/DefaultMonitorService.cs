/*
 * Exposes the cloud MonitorService through RemoteService, forwarding each intent to the inherited
 * handler.
 */
namespace com.selriro.brarivan.services
{

	public class DefaultMonitorService : com.selriro.brarivan.cloud.service.MonitorService, RemoteService
	{
		public DefaultMonitorService(com.selriro.brarivan.cloud.app.FoodApp aFoodApp) : base (aFoodApp)
		{

		}


		// @Override
		void RemoteService.onHandleIntentPub(android.content.Intent intent)
		{
			  // Resolves to the inherited method, not this explicit member, so it does not
			  // recurse.
			  onHandleIntentPub(intent);
		}
	}

}
