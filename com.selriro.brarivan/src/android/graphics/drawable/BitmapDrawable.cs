/*
 * Holds the Bitmap given at construction and hands it back unchanged.
 */
namespace android.graphics.drawable
{
	public class BitmapDrawable
	{
		public BitmapDrawable(Bitmap bitmap)
		{
			Bitmap = bitmap;
		}

		public virtual Bitmap Bitmap { get; private set; }
	}
}
