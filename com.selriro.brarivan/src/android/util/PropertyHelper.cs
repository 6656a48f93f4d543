using Property = weldedex.brarivan.transfer.Property;

namespace android.util
{

	/*
	 * This is a helper class to create a Property object 
	 * The codes is independent of Android SDK.
	 */
	public sealed class PropertyHelper
	{
		public static Property getStringResponse(string remoteObjectReference, string param)
		{
			return new Property(remoteObjectReference, TypeHelper.TYPEOF_S, param);
		}

	}
}
