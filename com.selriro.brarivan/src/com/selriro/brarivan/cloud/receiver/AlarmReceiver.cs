/*
 * Schedules, cancels and handles a repeating wake-up alarm that asks MonitorService to refresh EKS
 * and ABO statistics. Assigning a context to the Alarm property registers an inexact repeating
 * alarm broadcasting to AlarmReceiver and enables the receiver component. cancelAlarm cancels the
 * same pending intent and disables the component. Each alarm broadcast starts the service twice
 * through startWakefulService, once per statistics command.
 */
using android.app;
using android.content;
using android.content.pm;
using android.support.v4.content;

using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.model;
using com.selriro.brarivan.cloud.service;

namespace com.selriro.brarivan.cloud.receiver
{





	public abstract class AlarmReceiver:WakefulBroadcastReceiver
	{
		private const string LOGTAG = "AlarmReceiver";

		/// <summary>
		/// Write-only property used as a call: the assigned value is only the context used to reach
		/// the alarm manager and package manager.
		/// </summary>
		public static Context Alarm
		{
			set
			{
				AlarmManager am = (AlarmManager) value.getSystemService(Context.ALARM_SERVICE);
				Intent intent = new Intent(value, typeof(AlarmReceiver));
				PendingIntent pendingIntent = PendingIntent.getBroadcast(value, 0, intent, 0);
				// ELAPSED_REALTIME_WAKEUP counts from boot and wakes the device; the first fire
				// comes after ALARMMGR_TRIGGER_TIMEOUT and then roughly every
				// ALARMMGR_INTERVAL_TIMEOUT, since inexact alarms may be batched.
				am.setInexactRepeating(AlarmManager.ELAPSED_REALTIME_WAKEUP, FoodAppConstant.ALARMMGR_TRIGGER_TIMEOUT, FoodAppConstant.ALARMMGR_INTERVAL_TIMEOUT, pendingIntent);
				// prevent user stopping alarm after boot
                ComponentName rcv = new ComponentName(value, typeof(AlarmReceiver));
				value.PackageManager.setComponentEnabledSetting(rcv, PackageManager.COMPONENT_ENABLED_STATE_ENABLED, PackageManager.DONT_KILL_APP);
			}
		}

		public virtual void cancelAlarm(Context context)
		{
			AlarmManager am = (AlarmManager) context.getSystemService(Context.ALARM_SERVICE);
			Intent intent = new Intent(context, typeof(AlarmReceiver));
			// Built with the same component, request code 0 and flags as in the Alarm setter, so
			// the system returns the matching pending intent and cancel removes the scheduled
			// alarm.
			PendingIntent pendingIntent = PendingIntent.getBroadcast(context, 0, intent, 0);
			am.cancel(pendingIntent);
			// only then next boot will start this alarm receiver
            ComponentName rcv = new ComponentName(context, typeof(AlarmReceiver));
			context.PackageManager.setComponentEnabledSetting(rcv, PackageManager.COMPONENT_ENABLED_STATE_DISABLED, PackageManager.DONT_KILL_APP);
		}

        public override void onReceive(Context context, Intent intent)
        {
            refreshEKSStatistics(context, intent);
            refreshABOStatistics(context, intent);
        }

        private void refreshEKSStatistics(Context context, Intent intent)
        {
            Intent svcintent = new Intent(context, typeof(MonitorService));
            svcintent.putExtra("monitor.service.cmd", ConvertX.ToString(ServerEventType4FoodAppConst.REPORT_SERVICE_REFRESH_EKSSTATISTICS));
            try
            {
                // If the application context is not a FoodApp or reading the prefs fails, the
                // error is swallowed and the service is still started without the prefs extra.
                FoodApp application = (FoodApp)context.ApplicationContext;
                svcintent.putExtra("monitor.service.prefs", application.PresentationModel.ApplicationPrefs);
            }
            catch (System.Exception)
            {
            }

            startWakefulService(context, svcintent);
        }


        private void refreshABOStatistics(Context context, Intent intent)
        {
            Intent svcintent = new Intent(context, typeof(MonitorService));
            svcintent.putExtra("monitor.service.cmd", ConvertX.ToString(ServerEventType4FoodAppConst.REPORT_SERVICE_REFRESH_ABOSTATISTICS));
            try
            {
                FoodApp application = (FoodApp)context.ApplicationContext;
                svcintent.putExtra("monitor.service.prefs", application.PresentationModel.ApplicationPrefs);
            }
            catch (System.Exception)
            {
            }

            startWakefulService(context, svcintent);
        }
    }

}
