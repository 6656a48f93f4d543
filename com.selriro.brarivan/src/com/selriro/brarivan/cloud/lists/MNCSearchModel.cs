/*
 * Binds DefaultSearchModel to MNC records, with LIF as the second type argument, and adds no
 * members of its own.
 */
using com.selriro.brarivan.toolkit;
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;

namespace com.selriro.brarivan.cloud.lists
{
	public class MNCSearchModel : DefaultSearchModel<MNC , LIF> {
		
		/// <summary>
		/// Both arguments go to the base unchanged, since the class declares no fields.
		/// </summary>
		public MNCSearchModel ( FoodApp foodApp , IBrarivanDataBeanContext _dataBeanContext ) : base ( foodApp , _dataBeanContext ) {
		}
		
	}
}
