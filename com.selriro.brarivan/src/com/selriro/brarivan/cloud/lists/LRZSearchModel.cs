/*
 * Binds DefaultSearchModel to LRZ records, with LIF as the second type argument, and declares no
 * members.
 */
using com.selriro.brarivan.toolkit;
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;

namespace com.selriro.brarivan.cloud.lists
{
	public class LRZSearchModel : DefaultSearchModel<LRZ , LIF>
    {
        /// <summary>
        /// Forwards the app and data bean context untouched, so any state this search uses lives in
        /// the base.
        /// </summary>
        public LRZSearchModel(FoodApp foodApp, IBrarivanDataBeanContext _dataBeanContext) : base(foodApp, _dataBeanContext)
        {
        }
    }
}
