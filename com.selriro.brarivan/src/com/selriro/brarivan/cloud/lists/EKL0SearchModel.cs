/*
 * Specializes the shared search model for EKL rows paired with LIF, adding nothing beyond passing
 * the base constructor arguments.
 */
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;

namespace com.selriro.brarivan.cloud.lists
{
    public class EKL0SearchModel : DefaultSearchModel<EKL, LIF>
    {
        public EKL0SearchModel(FoodApp foodApp, IBrarivanDataBeanContext _dataBeanContext) : base(foodApp, _dataBeanContext)
        {
        }
    }
}
