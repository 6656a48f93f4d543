/*
 * Same parameterless ABO change callback as ABOObserver, declared as a separate interface.
 */
namespace com.selriro.brarivan.cloud.receiver
{
    public interface ABORefreshObserver 
    {
        void onNotifyABOChanged();
    }
}
