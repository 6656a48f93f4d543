/*
 * Re-schedules the repeating alarm through AlarmReceiver.Alarm when the device finishes booting or
 * external applications become available; other broadcast actions are ignored.
 */
using android.content;

namespace com.selriro.brarivan.cloud.receiver
{


	public class AlarmBootReceiver:BroadcastReceiver
	{
		private const string LOGTAG = "AlarmBootReceiver";
		public override void onReceive(Context context, Intent intent)
		{
			if (intent.Action.Equals("android.intent.action.BOOT_COMPLETED"))
			{
				AlarmReceiver.Alarm = context;
			}
			else if (intent.Action.Equals("android.intent.action.EXTERNAL_APPLICATIONS_AVAILABLE"))
			{
				AlarmReceiver.Alarm = context;
			}
		}
	}
}
