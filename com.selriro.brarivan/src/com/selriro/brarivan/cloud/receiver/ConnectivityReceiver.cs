/*
 * Asks the application's services to refresh the monitor service after each received broadcast.
 */
using android.content;

namespace com.selriro.brarivan.cloud.receiver
{

	using FoodApp = com.selriro.brarivan.cloud.app.FoodApp;

	public class ConnectivityReceiver : BroadcastReceiver
	{

		private static readonly string LOGTAG = typeof(ConnectivityReceiver).Name;

		public override void onReceive(Context context, Intent intent)
		{
			Context appContext = context.ApplicationContext;
			// Contexts whose application is not a FoodApp are ignored.
			if (appContext == null || !(appContext is FoodApp))
			{
				return;
			}
			((FoodApp)appContext).Services.refreshMonitorServiceAfterConnectivityChange();
		}
	}
}
