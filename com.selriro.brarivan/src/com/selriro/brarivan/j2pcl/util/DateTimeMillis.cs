/*
 * Wraps a Java-style millisecond timestamp and turns it into a UTC DateTime or a local-time text.
 */
using System;

namespace com.selriro.brarivan.j2pcl.util
{
	/// <summary>
	/// A point in time in Java's milliseconds since 1970-01-01 UTC.
	/// </summary>
	public class DateTimeMillis
	{
		private readonly long millis;

		public DateTimeMillis() : this(DateTimeHelperClass.CurrentUnixTimeMillis())
		{
		}

		public DateTimeMillis(long millis)
		{
			this.millis = millis;
		}

		public virtual DateTime getDateTime()
		{
			return DateTimeOffset.FromUnixTimeMilliseconds(millis).UtcDateTime;
		}

		public override string ToString()
		{
			// Converts UTC to the machine's local zone before formatting, so the same millis print
			// differently on machines in different time zones.
			return getDateTime().ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss");
		}
	}
}
