using Context = android.content.Context;
using Class = System.Type;
using Intent = android.content.Intent;
using PendingIntent = android.app.PendingIntent;

namespace android.support.v4.app
{
	
	/*
	 * This is code mimicing Api from android.support.v4.app.TaskStackBuilder library.
	 * The code is written independent of Compatibility packages allowing Brarivan Android Projects
	 * to move away from Android SDK.
	 * This is an empty class without implementation because the idea of Compatibility packages is 
	 * to mimic Android API from Device level 4.
	 * TaskStackBuilder class is not from Android 4, skipped for now.
	 * 
	 * For any Android project, we intentionally do not like to add android.v4 support packages libraries.
	 * These libraries are being deprecated on a regular basis started at Marshmallow
	 * 
	 * So Brarivan Android projects attempt to revert the source code from the project, 
	 * and introduce skeleton code of support.v4 packages that is compatible with 
	 * concrete counterpart in the same Android Device.
	 * 
	 * 
	 * If there are errors and run-time exceptions, 
	 * we may consider adding a missing API only if it is a major problem,
	 * if it is easy to fix, or we decide later that we shouldn't use this API anymore.
	 * 
	 * 
	 * */
	/* Skeleton adding only API used in Brarivan Projects  */
	public class TaskStackBuilder
	{
		public static TaskStackBuilder create(Context context)
		{
			return new TaskStackBuilder();
		}

		public virtual TaskStackBuilder addParentStack(Class sourceActivityClass)
		{
			return this;
		}
		
		public virtual TaskStackBuilder addNextIntent(Intent nextIntent)
		{
			return this;
		}
		
		public virtual PendingIntent getPendingIntent(int requestCode, int flags)
		{
			return new PendingIntent();
		}
	}
}
