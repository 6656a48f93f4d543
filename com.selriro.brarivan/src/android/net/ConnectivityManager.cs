/*
 * Declares network type codes and the active network's state, which subclasses supply.
 */
namespace android.net
{
	public abstract class ConnectivityManager
	{
		public const int TYPE_MOBILE = 0;
		public const int TYPE_WIFI = 1;

		public abstract NetworkInfo ActiveNetworkInfo { get; }
	}
}
