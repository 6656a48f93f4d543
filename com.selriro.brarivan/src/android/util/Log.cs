using System;

namespace android.util
{
	/*
	 * This class represents a lightweight logging object of Android.
	 * Brarivan Android projects prefer to implement this class in all cases with their own logging interfaces
	 * Instead of using android.util.Log class.
	 */
	public abstract class Log
	{
		public static void d(string tag, string msg)
		{
			if (logHelper == null)
			{
				return;
			}
			logHelper.d(tag, msg);
		}

		public static void e(string tag, string msg, Exception exc)
		{
			if (logHelper == null)
			{
				return;
			}
			logHelper.e(tag, msg, exc);
		}
		
		/*
		 * Each Android project can set a log handler in application objects.
		 */
		protected internal Log(LogHelper aLogHelper)
		{
			logHelper = aLogHelper;
		}

		private static LogHelper logHelper;
	}

}
