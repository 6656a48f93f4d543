/*
 * Forwards each posted runnable to the looper given at construction, which decides where and when
 * it runs.
 */
using com.selriro.brarivan.app.common;
using com.selriro.brarivan.j2pcl.lang;
using Context = android.content.Context;

namespace android.os
{
	public class Handler
	{
		private readonly Looper looper;
		public Handler(Looper looper)
		{
			this.looper = looper;
		}

		public virtual void post(Runnable runnable)
		{
			looper.post(runnable);
		}
	}
}
