/*
 * Declares one parameterless callback for ABO statistics changes; no data travels with it.
 */
using weldedex.brarivan.transfer;

namespace com.selriro.brarivan.cloud.receiver
{
    public interface ABOStatisticsObserver 
    {
        void onNotifyABOStatisticsChanged();
    }
}
