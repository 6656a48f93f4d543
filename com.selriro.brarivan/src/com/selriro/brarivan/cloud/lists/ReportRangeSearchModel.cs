/*
 * Binds DefaultSearchModel with ReportRANGE as both type arguments, and the constructor only
 * forwards its two dependencies.
 */
using com.selriro.brarivan.toolkit;
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;
namespace com.selriro.brarivan.cloud.lists
{
	public class ReportRangeSearchModel : DefaultSearchModel<ReportRANGE , ReportRANGE> {
		public ReportRangeSearchModel ( FoodApp foodApp , IBrarivanDataBeanContext _dataBeanContext ) : base ( foodApp , _dataBeanContext ) {}
	}
}
