using Property = weldedex.brarivan.transfer.Property;

namespace android.util
{

	/*
	 * This is a helper class to create a Property object 
	 * The codes is independent of Android SDK.
	 */
	public sealed class PropertyHelper
	{
		public static Property getStringResponse(string str1, string str2)
		{
			return new Property(str1, TypeHelper.TYPEOF_S, str2);
		}

	}
}
