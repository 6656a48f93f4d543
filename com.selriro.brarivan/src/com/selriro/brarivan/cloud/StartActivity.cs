/*
 * An empty abstract activity type that derives from DefaultActivity.
 */
namespace com.selriro.brarivan.cloud
{
	public abstract class StartActivity : DefaultActivity
	{
	}

}
