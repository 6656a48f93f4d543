/*
 * Declares the abstract resource lookups the app needs: dimensions, strings by id or by name,
 * drawables, display metrics and a bounding rectangle computed from a width, a height and a
 * string. Theme is an empty nested class.
 */
using android.util;

using android.content.pm;

namespace android.content.res
{
    #region ### RESOURCE ###
	public abstract class Resources
	{
		public abstract float getDimension(int test_dimension_dpi);
		public abstract string getString(int resid);
		public abstract string getString(string resid);
		public abstract android.graphics.drawable.BitmapDrawable getDrawable(int ic_launcher);
		public abstract DisplayMetrics DisplayMetrics { get; }
		public abstract double[] GetBoundingRect(double width, double height, string teststring);

		public class Theme
		{
		}
	}

    #endregion
}
