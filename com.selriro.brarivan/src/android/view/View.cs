using PropertyHelper = android.util.PropertyHelper;
using Canvas = android.graphics.Canvas;
using Context = android.content.Context;

namespace android.view
{
	/*
	 * This is a view wrapper around android.view.view 
	 */
	public abstract class View
	{

		// Summary:
		//     This view is visible.Use with setVisibility(int) and android:visibility.
		public const int VISIBLE = 0x00000000;
		//
		// Summary:
		//     This view is invisible, and it doesn't take any space for layout purposes.
		//     Use with setVisibility(int) and android:visibility.
		public const int GONE = 0x00000008;

		public abstract int Height {get;}

		public abstract int Width {get;}

		public interface OnClickListenerIf
		{
			void onClick(View arg0);
		}

		public interface OnLongClickListenerIf
		{
			bool onLongClick(View v);
		}

		public abstract void draw(Canvas c);

		public abstract OnLongClickListenerIf OnLongClickListener {set;}

		public abstract OnClickListenerIf OnClickListener {set;}


		public abstract int Visibility {set;}


	}

}
