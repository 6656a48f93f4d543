/*
 * Exposes the cloud ReportService through RemoteService, forwarding each intent to the inherited
 * handler.
 */
namespace com.selriro.brarivan.services
{

	public class DefaultReportService : com.selriro.brarivan.cloud.service.ReportService, RemoteService
	{
		public DefaultReportService(com.selriro.brarivan.cloud.app.FoodApp aFoodApp) : base (aFoodApp)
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
