/*
 * Abstract receiver whose subclasses handle each delivered Intent, together with its Context, in
 * onReceive.
 */
namespace android.content
{
	public abstract class BroadcastReceiver
	{
		protected BroadcastReceiver()
		{
		}

		public abstract void onReceive(Context context, Intent intent);
	}
}
