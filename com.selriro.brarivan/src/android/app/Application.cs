/*
 * Application base on ContextWrapper with an empty, overridable onCreate hook.
 */
using android.os;
using android.content;
using android.content.res;
using android.util;


namespace android.app {
	public abstract class Application : ContextWrapper
	{
		public virtual void onCreate(){
		}


	}
}
