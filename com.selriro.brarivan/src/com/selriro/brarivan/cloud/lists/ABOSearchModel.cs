/*
 * Binds DefaultSearchModel to ABO for both type arguments, and the constructor only forwards to
 * the base.
 */
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.j2pcl.math;

namespace com.selriro.brarivan.cloud.lists {
	public class ABOSearchModel : DefaultSearchModel<ABO, ABO> {
		public ABOSearchModel (FoodApp foodApp, IBrarivanDataBeanContext _dataBeanContext) : base (foodApp, _dataBeanContext){ }
	}

}
