/*
 * Binds DefaultSearchModel to ReportREPORT, with ReportPERIOD as parent, the type
 * ReportPeriodSearchModel searches on its own.
 */
using com.selriro.brarivan.toolkit;
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;
namespace com.selriro.brarivan.cloud.lists
{
	public class ReportReportSearchModel : DefaultSearchModel<ReportREPORT , ReportPERIOD> {
		public ReportReportSearchModel ( FoodApp foodApp , IBrarivanDataBeanContext _dataBeanContext ) : base ( foodApp , _dataBeanContext ) {}
	}
}
