using com.selriro.brarivan.cloud.app;

namespace com.selriro.brarivan.cloud.consumer
{
	/// <summary>
	/// Hands a complaint about a product (subject and XML body) to the server, which files it as a message and
	/// answers its id, the way a food-inspection protocol is filed.
	/// </summary>
	public class PRDXComplainConsumer : BSP4MNCProtocolConsumer
	{
		public PRDXComplainConsumer(FoodApp brarivanApp, Callback callback, string subject, string protocol)
			: base(brarivanApp, callback, subject, protocol, "WSTXX_PRDX_COMPLAIN_INS")
		{
		}
	}
}
