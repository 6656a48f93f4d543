/*
 * Empty marker interface for dialogs; it declares no members.
 */
namespace android.content
{
	public interface DialogInterface
	{
	}
}
