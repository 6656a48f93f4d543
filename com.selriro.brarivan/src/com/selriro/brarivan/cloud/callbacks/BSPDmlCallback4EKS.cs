/*
 * Callback for a BSP change, given an EKS and its search model.
 */
using com.selriro.brarivan.cloud.lists;
using com.selriro.brarivan.cloud.beans;

namespace com.selriro.brarivan.cloud.callbacks
{
    public interface BSPDmlCallback4EKS
    {
        void doBSPDml(EKS aeks, EKSSearchModel searchModel);
    }
}
