/*
 * Zoom topics; ZOOM_DUMMY is 0 and the default.
 */
namespace com.selriro.brarivan.cloud.model
{
	public enum FoodAppZoomTopics
	{
		ZOOM_DUMMY,
		ZOOM_EKP_EXT_RESULTS,
		ZOOM_WST_EXT_RESULTS,
		ZOOM_LGP_EXT_RESULTS
	}
}
