/*
 * Exposes the cloud PRDXService through RemoteService, forwarding each intent to the inherited
 * handler.
 */
namespace com.selriro.brarivan.services
{

	public class DefaultPRDXService : com.selriro.brarivan.cloud.service.PRDXService, RemoteService
	{
		public DefaultPRDXService(com.selriro.brarivan.cloud.app.FoodApp aFoodApp) : base (aFoodApp)
		{

		}

		// @Override
		void RemoteService.onHandleIntentPub(android.content.Intent intent)
		{
			  // Resolves to the inherited method, not this explicit member.
			  onHandleIntentPub(intent);
		}
	}

}
