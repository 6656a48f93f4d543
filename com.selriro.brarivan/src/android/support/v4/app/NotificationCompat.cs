using Context = android.content.Context;
using Intent = android.content.Intent;
using PendingIntent = android.app.PendingIntent;
using Notification = android.app.Notification;
using Bitmap = android.graphics.Bitmap;
using CharSequence = System.String;

namespace android.support.v4.app
{
	/*
	 * This class represents a wrapper of android.support.v4.app.NotificationCompact
	 */
	public class NotificationCompat
	{

		public class BigTextStyle
		{
			/// <summary>
			/// Ignores the text and returns null rather than the style.
			/// </summary>
			public virtual NotificationCompat.BigTextStyle bigText(CharSequence cs)
			{
				return null;
			}
		}

		public class Builder
		{
			public Builder(Context context)
			{
			}

			/// <summary>
			/// Returns null, so the builder is not passed on to the next setter.
			/// </summary>
			public virtual NotificationCompat.Builder setSmallIcon(int ic_stat_ping_notification_price)
			{
				return null;
			}

			public virtual NotificationCompat.Builder setStyle(NotificationCompat.BigTextStyle bigText)
			{
				return null;
			}

			public virtual NotificationCompat.Builder setContentTitle(string title)
			{
				return null;
			}

			public virtual NotificationCompat.Builder setContentText(string msg)
			{
				return null;
			}

			public virtual NotificationCompat.Builder setWhen(long beanStmp)
			{
				return null;
			}

			public virtual NotificationCompat.Builder setContentInfo(string valueOf)
			{
				return null;
			}

			public virtual NotificationCompat.Builder setDefaults(int i)
			{
				return null;
			}

			public virtual NotificationCompat.Builder setTicker(string title)
			{
				return null;
			}

			/// <summary>
			/// Write-only property whose setter discards the intent.
			/// </summary>
			public virtual PendingIntent ContentIntent
			{
                set
                {
                }
			}

			public virtual NotificationCompat.Builder setAutoCancel(bool b)
			{
				return null;
			}

			/// <summary>
			/// Returns null, so no Notification object is ever produced.
			/// </summary>
			public virtual Notification build()
			{
				return null;
			}

			public virtual Bitmap LargeIcon
			{
                set
                {
                }
			}

		}


	}
}
