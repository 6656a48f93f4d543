/*
 * Binds DefaultSearchModel with ReportPERIOD as both type arguments, making the record its own
 * parent type.
 */
using com.selriro.brarivan.toolkit;
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;

namespace com.selriro.brarivan.cloud.lists
{
	public class ReportPeriodSearchModel : DefaultSearchModel<ReportPERIOD , ReportPERIOD>
    {
        /// <summary>
        /// Forwards the app and data bean context untouched, and the class keeps no state of its
        /// own.
        /// </summary>
        public ReportPeriodSearchModel(FoodApp foodApp, IBrarivanDataBeanContext _dataBeanContext) : base(foodApp, _dataBeanContext)
        {
        }
		
    }
}
