/*
 * Parameterless callback for EKS statistics changes; no changed data is passed along.
 */
using weldedex.brarivan.transfer;
using weldedex.brarivan.toolkit;

namespace com.selriro.brarivan.cloud.receiver
{
    public interface EKSStatisticsObserver 
    {
        void onNotifyEKSStatisticsChanged();
    }
}
