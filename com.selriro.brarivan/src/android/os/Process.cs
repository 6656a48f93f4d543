namespace android.os
{
	/*
	 The app runs as one emulated process; the activity manager names it with this id.
	 */
	public static class Process
	{
		public static int currentProcessId = 1;

		public static int myPid()
		{
			return currentProcessId;
		}
	}
}
