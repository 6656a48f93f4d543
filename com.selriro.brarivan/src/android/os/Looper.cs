/*
 * Abstract target for Handler posts; subclasses decide how runnables execute.
 */
using Context = android.content.Context;

using com.selriro.brarivan.j2pcl.lang;


namespace android.os
{
	public abstract class Looper
	{
		public abstract void post(Runnable runnable);
	}
}
