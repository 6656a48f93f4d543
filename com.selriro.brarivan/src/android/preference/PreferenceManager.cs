using Context = android.content.Context;
using SharedPreferences = android.content.SharedPreferences;

namespace android.preference
{

	/*
	 * This class is a wrapper of the android Preference object. 
	 * This class is in the android.preference package.
	 * It passes the calls on to the context's preference handling.
	 */
	public abstract class PreferenceManager
	{
		public static SharedPreferences getDefaultSharedPreferences(Context context)
		{
			return context.getDefaultSharedPreferences();
		}
		
		public static void setDefaultValues(Context context, int resId, bool readAgain)
		{
			context.setDefaultSharedPreferencesValues(resId, readAgain);
		}
	}

}
