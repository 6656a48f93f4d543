using System;

/// <summary>
/// Java-to-C# converter helper: System.currentTimeMillis().
/// </summary>
public static class DateTimeHelperClass
{
	public static long CurrentUnixTimeMillis()
	{
		return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
	}
}
