/*
 * Reacts to any server event by starting the order service with a command to clear the ABO cache;
 * the event's content is not read.
 */
using com.selriro.brarivan.app.transfer;
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.model;

namespace com.selriro.brarivan.cloud.receiver
{




	public class ClearABOCacheListener:ServerEventListener
	{
		private const string LOGTAG = "ClearABOCacheListener";

		private readonly FoodApp sellyapplet;

		public ClearABOCacheListener(FoodApp sellyapplet)
		{
			this.sellyapplet = sellyapplet;
		}

		public virtual void handleServerEvent(ServerEvent e)
		{
			sellyapplet.Services.startOrderService(new StartServiceCallbackAnonymousInnerClassHelper(this));
		}

		private class StartServiceCallbackAnonymousInnerClassHelper:StartServiceCallback
		{
			private readonly ClearABOCacheListener outerInstance;

			public StartServiceCallbackAnonymousInnerClassHelper(ClearABOCacheListener outerInstance)
			{
				this.outerInstance = outerInstance;
			}

			/// <summary>
			/// Called with the service intent before it is started; the command constant is passed
			/// in its string form under order.service.cmd.
			/// </summary>
			public virtual void onStartService(android.content.Intent intent)
			{
				intent.putExtra("order.service.cmd", ConvertX.ToString(ServerEventType4FoodAppConst.ORDER_SERVICE_CLEAR_ABOCACHE));
			}
		}
	}
}
