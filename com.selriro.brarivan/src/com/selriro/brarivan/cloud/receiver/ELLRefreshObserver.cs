/*
 * Parameterless callback telling implementers that ELL data changed.
 */
namespace com.selriro.brarivan.cloud.receiver
{
    public interface ELLRefreshObserver 
    {
        void onNotifyELLChanged();
    }

}
