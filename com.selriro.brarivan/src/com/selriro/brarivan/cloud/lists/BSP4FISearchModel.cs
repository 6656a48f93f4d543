/*
 * Binds DefaultSearchModel to BSP4MNC records, with LIF as the second type argument, and adds
 * nothing else.
 */
using com.selriro.brarivan.toolkit;
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;
namespace com.selriro.brarivan.cloud.lists
{
	public class BSP4FISearchModel : DefaultSearchModel<BSP4MNC , LIF> {
		public BSP4FISearchModel ( FoodApp foodApp , IBrarivanDataBeanContext _dataBeanContext ) : base ( foodApp , _dataBeanContext ) {}
	}
}
