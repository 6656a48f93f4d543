/*
 * Specializes the shared search model for EKP rows paired with EKL, with no members beyond the
 * constructor.
 */
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;

namespace com.selriro.brarivan.cloud.lists
{
    public class EKP0SearchModel : DefaultSearchModel<EKP, EKL>
    {
        public EKP0SearchModel(FoodApp foodApp, IBrarivanDataBeanContext _dataBeanContext) : base(foodApp, _dataBeanContext)
        {
        }
    }
}
