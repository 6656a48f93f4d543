/*
 * Info topics; INFO_DUMMY is 0 and the default.
 */
namespace com.selriro.brarivan.cloud.model
{
	public enum FoodAppInfoTopics
	{
		INFO_DUMMY,
		INFO_BSPT_UNAVAILABLE,
		INFO_BSPT_DELETED,
		INFO_EKP_NO_RESULTS,
		INFO_WST_NO_RESULTS
	}
}
