/*
 * Binds DefaultSearchModel to BrarivanArticle records, with MNC as the second type argument, adding
 * no members.
 */
using com.selriro.brarivan.toolkit;
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;
namespace com.selriro.brarivan.cloud.lists
{
	public class WST4MNCSearchModel : DefaultSearchModel<BrarivanArticle , MNC> {
		public WST4MNCSearchModel ( FoodApp foodApp , IBrarivanDataBeanContext _dataBeanContext ) : base ( foodApp , _dataBeanContext ) {}
	}
}
