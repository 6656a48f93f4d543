/*
 * OS version levels: Other is 0 and the default, followed by MIN_IOS_7_0 and MIN_IOS_8_2.
 */
namespace com.selriro.brarivan.cloud.model
{
	public enum BrarivanOSVersion
	{
		Other,
		MIN_IOS_7_0,
		MIN_IOS_8_2
	}
}
