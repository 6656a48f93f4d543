/*
 * Binds the shared search model to EKL rows with LIF as second argument; all behaviour comes from
 * the base.
 */
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.app;

namespace com.selriro.brarivan.cloud.lists
{
    public class EKLSearchModel : DefaultSearchModel<EKL, LIF>
    {
        public EKLSearchModel(FoodApp foodApp, IBrarivanDataBeanContext _dataBeanContext) : base(foodApp, _dataBeanContext)
        {
        }
    }
}
