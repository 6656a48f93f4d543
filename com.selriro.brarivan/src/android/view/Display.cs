namespace android.view
{

	using Point = android.graphics.Point;

	/*
	 * This is a wrapper class of a display object
	 */
	public abstract class Display
	{
		public abstract int Height {get;}

		public abstract int Width {get;}

		public abstract void getSize(Point pt);

	}
}
