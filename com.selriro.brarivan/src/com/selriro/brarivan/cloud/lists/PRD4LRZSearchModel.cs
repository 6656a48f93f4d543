/*
 * Binds DefaultSearchModel to ABO and LRZ and adds no members; its constructor forwards both
 * arguments unchanged.
 */
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.j2pcl.math;

namespace com.selriro.brarivan.cloud.lists {
	public class PRD4LRZSearchModel : DefaultSearchModel<ABO, LRZ> {
		public PRD4LRZSearchModel (FoodApp foodApp, IBrarivanDataBeanContext _dataBeanContext) : base (foodApp, _dataBeanContext){ }
	}

}
