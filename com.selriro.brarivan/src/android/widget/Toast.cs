using Context = android.content.Context;

namespace android.widget
{
	using IDeferredNotification = android.util.IDeferredNotification;

	/*
	 * This class wraps a deferred toast notification provided by the platform handler.
	 * This is coded to avoid making changes to some existing code depending on android.widget.Toast
	 */
	public class Toast
	{
		public const int LENGTH_SHORT = 0;
		public const int LENGTH_LONG = 1;
		private readonly IDeferredNotification toast;

		private Toast(IDeferredNotification toast)
		{
			this.toast = toast;
		}

		public static Toast makeText(Context context, string atxt, int duration, string param)
		{
			return new Toast(context.DeferredPlatformHandler.getToastNotification(atxt, duration, param));
		}

		public virtual void show()
		{
			toast.ShowToast();
		}
	}
}
