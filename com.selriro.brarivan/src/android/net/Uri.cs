/*
 * Keeps the given string unchanged: parse does no checking or splitting, and ToString returns the
 * string as passed.
 */
namespace android.net
{
	public class Uri
	{
		private readonly string uriString;

		private Uri(string uriString)
		{
			this.uriString = uriString;
		}

		public static Uri parse(string uriString)
		{
			return new Uri(uriString);
		}

		public override string ToString()
		{
			return uriString;
		}
	}
}
