using OnClickListener = android.view.View.OnClickListenerIf;
using ContextHelper = android.util.ContextHelper;
using WidgetAttributes = android.util.WidgetAttributes;
using PropertyHelper = android.util.PropertyHelper;
using View = android.view.View;
using ViewGroup = android.view.ViewGroup;
using LayoutParams = android.view.ViewGroup.LayoutParams;
using PlatformHandler = android.util.PlatformHandler;
using Html = android.text.Html;

namespace android.widget
{
	/*
	 * This is a view wrapper around Button
	 */
	public abstract class Button : View
	{
        public virtual string Text
        {
            set
            {
            }
        }

        public virtual int TextRes
		{
			set
			{
			}
		}
	}
}
