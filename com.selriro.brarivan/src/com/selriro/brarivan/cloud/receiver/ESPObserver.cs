/*
 * Parameterless callback telling implementers that ESP data changed.
 */
using weldedex.brarivan.toolkit;
using weldedex.brarivan.transfer;

namespace com.selriro.brarivan.cloud.receiver
{
    public interface ESPObserver 
    {
        void onNotifyESPChanged();
    }
}
