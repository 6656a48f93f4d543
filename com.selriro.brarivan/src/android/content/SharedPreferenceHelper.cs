/*
 * Caches SharedPreferences objects by name. getPreferences returns null for a name never set, and
 * setPreferences replaces any earlier entry.
 */
using System;
using com.selriro.brarivan.j2pcl.util;

namespace android.content
{
	public class SharedPreferenceHelper
	{
		readonly Hashtable<String, SharedPreferences> prefs = new Hashtable<String, SharedPreferences>();

		public virtual SharedPreferences getPreferences(String name)
		{
			return (prefs.ContainsKey(name)) ? prefs[name] : null;
		}

		public virtual void setPreferences(String name, SharedPreferences apref)
		{
			prefs[name] = apref;
		}
	}
}
