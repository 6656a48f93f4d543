using Resources = android.content.res.Resources;
using Theme = android.content.res.Resources.Theme;
using Context = android.content.Context;
using ContextWrapper = android.content.ContextWrapper;

namespace android.view
{
	/*
	 This is a wrapper for android.view.ContextThemeWrapper.
	 
	 */
	public abstract class ContextThemeWrapper : ContextWrapper
	{
	}
}
