namespace android.util
{
	/**
	 * A structure describing general information about a display, such as its
	 * size and orientation.
	 */
	/*
	 * This class represents a platform independent DisplayMetric 
	 * of android.util
	 */
	public class DisplayMetrics
	{
		/**
		 * The absolute height of the display in pixels.
		 */
		public int heightPixels { get; set; }
		/**
		 * The absolute width of the display in pixels.
		 */
		public int widthPixels { get; set; }
		/*
		 * Determines that the device is in landscape orientation
		 */
		public bool landscape { get; set; }
	}
}
