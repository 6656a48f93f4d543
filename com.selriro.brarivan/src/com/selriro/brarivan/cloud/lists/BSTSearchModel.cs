/*
 * Binds DefaultSearchModel to BST and LIF and adds nothing beyond a constructor that forwards both
 * arguments.
 */
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.j2pcl.math;

namespace com.selriro.brarivan.cloud.lists {
	public class BSTSearchModel : DefaultSearchModel<BST, LIF> {
		public BSTSearchModel (FoodApp foodApp, IBrarivanDataBeanContext _dataBeanContext) : base (foodApp, _dataBeanContext){ }
	}

}
