/*
 * Empty abstract service base that takes all its members from ContextWrapper.
 */
namespace android.app
{
	public abstract class Service : android.content.ContextWrapper
	{
	}

}
