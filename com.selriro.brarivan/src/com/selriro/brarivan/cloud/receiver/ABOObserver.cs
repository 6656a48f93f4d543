/*
 * Callback contract with a single, parameterless notice that ABO data changed.
 */
namespace com.selriro.brarivan.cloud.receiver
{
    public interface ABOObserver 
    {
        void onNotifyABOChanged();
    }
}
