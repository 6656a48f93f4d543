/*
 * Bean context that combines menu-action handling and property observation, plus
 * transaction-module and user-id strings.
 */
namespace com.selriro.brarivan.cloud.beans
{
    public interface IBrarivanDataBeanContext : IDataBeanMenuActionHandler, IObservedBrarivanDataBeanPropertyChannel
    {
        string getTransactionModule();
        string getUsrIdStr();
    }
}
