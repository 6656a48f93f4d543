/*
 * Handler invoked with a list of beans, the menu-action handler and the chosen action.
 */
using System.Collections.Generic;

using android.content;
using com.selriro.brarivan.cloud.model;

namespace com.selriro.brarivan.cloud.beans
{
	public interface IBrandshopInvokeHandler
	{
		void OnBrowseBrandshop4ERZ(IList<object> beans, IDataBeanMenuActionHandler handler, IFoodAppMenueAction beanaction);
	}
}
