/*
 * Binds DefaultSearchModel to BSPHistory and WST; all behaviour comes from the base, which
 * receives both constructor arguments.
 */
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.j2pcl.math;

namespace com.selriro.brarivan.cloud.lists {
	public class BSPHistorySearchModel : DefaultSearchModel<BSPHistory, WST> {
		public BSPHistorySearchModel (FoodApp foodApp, IBrarivanDataBeanContext _dataBeanContext) : base (foodApp, _dataBeanContext){ }
	}

}
