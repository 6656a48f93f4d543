/*
 * Filter built from an action string, which it does not store.
 */
using System;

namespace android.content
{
	public class IntentFilter
	{
		public IntentFilter(String action)
		{
		}
	}
}
