/*
 * Declares the abstract Context contract: starting and stopping services, registering receivers,
 * looking up system services by name, and reading strings, resources, preferences and platform
 * hooks. ContextWrapper is a partial Context that implements only Theme, storing the id, and adds
 * an abstract named SharedPreferences lookup.
 */
using android.content.res;
using android.util;
using android.content.pm;
using android.os;

namespace android.content
{
    public abstract class ContextWrapper : Context
    {
        /// <summary>
        /// Holds the last id assigned through Theme; the property has no getter, so nothing here
        /// reads the value back.
        /// </summary>
        int themeid;

        public override int Theme
        {
            set
            {
                themeid = value;
            }
        }

        public abstract SharedPreferences getSharedPreferences(string name, int mode);
    }

    public abstract class Context
    {
        /// <summary>
        /// Value 0, for the integer mode argument of getSharedPreferences.
        /// </summary>
        public const int MODE_PRIVATE = 0;

        public const string CONNECTIVITY_SERVICE = "connectivity";
        public const string ALARM_SERVICE = "alarm";
        public const string NOTIFICATION_SERVICE = "notification";
        public const string ACTIVITY_SERVICE = "activity";
        /// <summary>
        /// String key in the same style as the service names above, here under the brarivan
        /// namespace.
        /// </summary>
        public const string SQLITE_PLATFORM_SERVICE = "brarivan.db.sqlite.iplatform";

        public abstract ComponentName startService(Intent service);
        public abstract bool stopService(Intent service);
        public abstract void unregisterReceiver(BroadcastReceiver receiver);
		public abstract Intent registerReceiver(BroadcastReceiver receiver, IntentFilter filter);
		public abstract Context ApplicationContext { get; }
		/// <summary>
		/// Returns object rather than a typed service, so the result must be cast to use it.
		/// </summary>
		public abstract object getSystemService(string name);
        public abstract int Theme { set; }
        public abstract PackageManager PackageManager { get; }

        /// <summary>
        /// Overloaded with getString(string) below; this one takes an integer resource id.
        /// </summary>
        public abstract string getString(int resid);

        public abstract Resources Resources { get; }

        public abstract void sendBroadcast(Intent intent);

        public abstract string PackageName { get; }
        public abstract IDeferredPlatformHandler DeferredPlatformHandler { get; }
		public abstract object getSQLiteIPlatform();

		public abstract void sendServiceBroadcast2Receiver(Intent i);
		public abstract SharedPreferences getDefaultSharedPreferences();
		public abstract void setDefaultSharedPreferencesValues(int resId, bool readAgain);
		public abstract string getString(string p);
	}
}
