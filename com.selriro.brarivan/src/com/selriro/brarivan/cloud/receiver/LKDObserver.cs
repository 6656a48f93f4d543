/*
 * Parameterless callback telling implementers that LKD data changed.
 */
namespace com.selriro.brarivan.cloud.receiver
{
    public interface LKDObserver 
    {
        void onNotifyLKDChanged();
    }
}
