using Bundle = android.os.Bundle;
using Activity = android.app.Activity;

namespace android.support.v4.app
{
	/*
	 * This is a wrapper class mimicing android.support.v4.app.FragmentActivity provided in 
	 * Android compatibility package.
	 * Brarivan Android project prefers to write code independent of the compatibility packages in order to make
	 * the code independent of Android SDK.
	 * 
	 */
	public abstract class FragmentActivity : Activity
	{
	}
}
