/*
 * Distribution channels with fixed ints 0 to 8; UNDEF aliases UNDEFINED, so ToString of 0 may
 * print either name.
 */
namespace com.selriro.brarivan.cloud.model
{
	public enum FoodAppDistributionChannel
	{
		UNDEFINED = 0, UNDEF = UNDEFINED,
		GOOGLEPLAYSTORE = 1,
		AMAZONAPPSTORE = 2,
		SELLYDOWNLOAD = 3,
		WINDOWS_RT_STORE = 4,
		WINDOWS_PF_STORE = 5,
		WINDOWS_RT_TEST = 6,
		WINDOWS_PF_TEST = 7,
        APPLE_IOS = 8 // contemporary channel for all apple devices
    }
}
