/*
 * Handles a server event by starting the order service with a callback that tags the start intent
 * with the clear-ELL-cache command.
 */
using android.content;

namespace com.selriro.brarivan.cloud.receiver
{

	using ServerEvent = com.selriro.brarivan.app.transfer.ServerEvent;
	using ServerEventListener = com.selriro.brarivan.app.transfer.ServerEventListener;
	using FoodApp = com.selriro.brarivan.cloud.app.FoodApp;
	using ServerEventType4FoodAppConst = com.selriro.brarivan.cloud.model.ServerEventType4FoodAppConst;

	public class ClearELLCacheListener : ServerEventListener
	{

		private const string LOGTAG = nameof(ClearELLCacheListener);

		private readonly FoodApp sellyapplet;

		public ClearELLCacheListener(FoodApp sellyapplet)
		{
			this.sellyapplet = sellyapplet;
		}

		/// <summary>
		/// The event argument is not read; every event routed here sends the same command.
		/// </summary>
		public virtual void handleServerEvent(ServerEvent e)
		{
			sellyapplet.Services.startOrderService(new StartServiceCallbackAnonymousInnerClassHelper(this));
		}

		private class StartServiceCallbackAnonymousInnerClassHelper : StartServiceCallback
		{
			private readonly ClearELLCacheListener outerInstance;

			public StartServiceCallbackAnonymousInnerClassHelper(ClearELLCacheListener outerInstance)
			{
				this.outerInstance = outerInstance;
			}

			public virtual void onStartService(Intent intent)
			{
				// The command travels as a string extra holding the form that ConvertX.ToString
				// gives the constant, under the order.service.cmd key.
				intent.putExtra("order.service.cmd", ConvertX.ToString(ServerEventType4FoodAppConst.ORDER_SERVICE_CLEAR_ELLCACHE));
			}
		}

	}
}
