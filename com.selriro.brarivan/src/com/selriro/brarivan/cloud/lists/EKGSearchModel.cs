/*
 * Binds DefaultSearchModel with EKG as both type arguments, so the record type also fills the
 * parent slot.
 */
using com.selriro.brarivan.toolkit;
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;
namespace com.selriro.brarivan.cloud.lists
{
	public class EKGSearchModel : DefaultSearchModel<EKG , EKG> {
		public EKGSearchModel ( FoodApp foodApp , IBrarivanDataBeanContext _dataBeanContext ) : base ( foodApp , _dataBeanContext ) {}
	}
}
