using com.selriro.brarivan.cloud.model;
using android.content;
using com.selriro.brarivan.j2pcl.util;


namespace com.selriro.brarivan.cloud.beans
{
    public interface IDataBeanMenuActionHandler
    {
        J2CList<IFoodAppMenueAction> getDataBeanMenuActions(BrarivanDataBeanIf _source, DataBeanMenuActionEvent eventsource);

        void OnDataBeanMenuAction(BrarivanDataBeanIf masterBean, BrarivanDataBeanIf childBean, IFoodAppMenueAction _action);

        /**
		 * Methode for getting the version in time based list of actions.
		 * @param actions list describing all actions.
		 * @param versions version list of the same size as actions list.
		 * @return true: version viable for display 
		 */
        bool getDataBeanModifications(BrarivanDataBeanIf bean, out J2CList<IFoodAppMenueAction> actions, out J2CList<BrarivanDataBeanIf> versions);

        bool getDataBeanChangedPositions(BrarivanDataBeanIf bean, out int oldpos, out int newpos);
    }
}
