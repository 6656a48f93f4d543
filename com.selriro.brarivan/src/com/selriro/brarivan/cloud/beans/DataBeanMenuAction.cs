/*
 * Bundles a menu action with the handler meant to process it and two beans, a main one and a
 * child; the constructor stores all four references unchanged in readonly fields.
 */
using com.selriro.brarivan.cloud.model;

namespace com.selriro.brarivan.cloud.beans
{
	public class DataBeanMenuAction
	{
        public readonly IDataBeanMenuActionHandler _handler;
        public readonly BrarivanDataBeanIf _bean;
        public readonly BrarivanDataBeanIf _childBean;
        public readonly IFoodAppMenueAction _action;

		public DataBeanMenuAction(IDataBeanMenuActionHandler handler, BrarivanDataBeanIf bean, BrarivanDataBeanIf child, IFoodAppMenueAction action)
		{
			this._handler = handler;
			this._bean = bean;
			this._childBean = child;
			this._action = action;
		}
	}
}
