/*
 * Binds DefaultSearchModel to LRZ and ERZ, and the constructor only hands both arguments to the
 * base.
 */
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.j2pcl.math;

namespace com.selriro.brarivan.cloud.lists {
	public class LRZ4ERZSearchModel : DefaultSearchModel<LRZ, ERZ> {
		public LRZ4ERZSearchModel (FoodApp foodApp, IBrarivanDataBeanContext _dataBeanContext) : base (foodApp, _dataBeanContext){ }
	}

}
