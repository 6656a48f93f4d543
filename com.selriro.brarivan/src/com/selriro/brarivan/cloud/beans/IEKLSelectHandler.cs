/*
 * Handler called with beans as objects, the menu-action handler and the action that triggered it.
 */
using System;
using System.Collections.Generic;

using com.selriro.brarivan.cloud.model;

namespace com.selriro.brarivan.cloud.beans
{
	public interface IEKLSelectHandler
	{
		void OnEKLSelect4Bean(IList<Object> beans, IDataBeanMenuActionHandler handler, IFoodAppMenueAction beanaction);
	}
}
