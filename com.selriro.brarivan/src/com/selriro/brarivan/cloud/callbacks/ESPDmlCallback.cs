/*
 * Callbacks for ESP and ESA changes, and for accepting a WST against several EKS.
 */
using com.selriro.brarivan.cloud.beans;

namespace com.selriro.brarivan.cloud.callbacks
{
    public interface ESPDmlCallback
    {
        void doESPDml(WST awst, EKS aeks);

        void doESADml(EKS aeks);

        void doESPAccept(WST awst, EKS[] aekss);
    }
}
