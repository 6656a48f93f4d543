namespace android.graphics
{
	/*
	 Draws into a Bitmap; no renderer, so only what is called: filling with one colour.
	 */
	public class Canvas
	{
		private readonly Bitmap bitmap;

		public Canvas(Bitmap bitmap)
		{
			this.bitmap = bitmap;
		}

		public virtual void drawColor(Color color)
		{
			bitmap.fill(color.argb);
		}
	}
}
