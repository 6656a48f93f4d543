/*
 * An abstract View subtype that declares stepping to the previous or next child and reading the
 * shown child; subclasses implement all three.
 */
using OnClickListener = android.view.View.OnClickListenerIf;
using View = android.view.View;
using PropertyHelper = android.util.PropertyHelper;
using Context = android.content.Context;

namespace android.widget
{
	/*
	 * This is a view wrapper around ViewSwitcher.
	 * 
	 */
	public abstract class ViewSwitcher : View
	{
		public abstract void showPrevious();

		public abstract void showNext();

		public abstract View CurrentView {get;}

	}
}
