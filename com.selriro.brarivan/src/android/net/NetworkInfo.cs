namespace android.net
{
	/*
	 The state of a network; the host's connectivity says it (see DefaultNetworkInfo).
	 */
	public abstract class NetworkInfo
	{
		public abstract bool Connected { get; }

		public abstract int Type { get; }
	}
}
