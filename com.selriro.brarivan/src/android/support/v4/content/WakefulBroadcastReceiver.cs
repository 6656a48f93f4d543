using Context = android.content.Context;
using ComponentName = android.content.ComponentName;
using Intent = android.content.Intent;
using BroadcastReceiver = android.content.BroadcastReceiver;

namespace android.support.v4.content
{
	/*
	 * This is code for the Api in android.support.v4.content for WakefulBroadcastReceiver
	 * 
	 * For any Android project, we intentionally do not like to add android.v4 support packages libraries.
	 * These libraries are being deprecated on a regular basis started at Marshmallow
	 * 
	 * So Brarivan Android projects attempt to revert the source code from the project.
	 * If there are errors and run-time exceptions, 
	 * we may consider adding a missing API only if it is a major problem,
	 * if it is easy to fix, or we decide later that we shouldn't use this API anymore.
	 * */
	public abstract class WakefulBroadcastReceiver : BroadcastReceiver
	{
		public abstract ComponentName startWakefulService(Context context, Intent intent);

		public static bool completeWakefulIntent(Intent intent)
		{
			return false;
		}
	}
}
