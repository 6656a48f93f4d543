/*
 * Specializes the shared search model for EKS rows paired with WST, adding no behaviour beyond the
 * base constructor.
 */
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;

namespace com.selriro.brarivan.cloud.lists
{
    public class EKSSearchModel : DefaultSearchModel<EKS, WST>
    {
        public EKSSearchModel(FoodApp foodApp, IBrarivanDataBeanContext _dataBeanContext) : base(foodApp, _dataBeanContext)
        {
        }
    }
}
