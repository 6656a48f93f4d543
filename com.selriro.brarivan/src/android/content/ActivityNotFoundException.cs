/*
 * Exception type with a parameterless constructor and a private serialVersionUID constant.
 */
using System;

namespace android.content
{
	public class ActivityNotFoundException : Exception
	{
		private const long serialVersionUID = 8618202487879689740L;

		public ActivityNotFoundException()
		{
			
		}
	}
}
