/*
 * An abstract View subtype whose Text and TextRes setters discard their values unless a subclass
 * overrides them.
 */
using OnClickListener = android.view.View.OnClickListenerIf;
using PropertyHelper = android.util.PropertyHelper;
using View = android.view.View;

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
