/*
 * Exposes the default Display for the window.
 */
using android.view;

namespace android.view
{
	public interface WindowManager
	{
		Display DefaultDisplay { get; }
	}
}
