/*
 * Class whose only member is a constructor taking an Android context and a placeholder image
 * string.
 */
namespace com.selriro.brarivan.gui.helper
{
	public class ImageLoader
	{

		public ImageLoader (android.content.Context applicationContext, string defPlaceholderImage)
		{
		}
	}
}
