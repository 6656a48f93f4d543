/*
 * Adds an OnDataBeanMenuAction overload that carries an extra localState object alongside master,
 * child and action.
 */
namespace com.selriro.brarivan.cloud.beans
{
    public interface ILocalDataBeanMenuActionHandler : IDataBeanMenuActionHandler
    {
        void OnDataBeanMenuAction(BrarivanDataBeanIf masterBean, BrarivanDataBeanIf childBean, com.selriro.brarivan.cloud.model.IFoodAppMenueAction _action, object localState);
    }
}
