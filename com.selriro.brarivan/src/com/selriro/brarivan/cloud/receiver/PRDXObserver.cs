/*
 * Parameterless callback telling implementers that PRDX data changed.
 */
namespace com.selriro.brarivan.cloud.receiver
{
    public interface PRDXObserver 
    {
        void onNotifyPRDXChanged();
    }
}
