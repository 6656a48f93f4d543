/*
 * Specializes the shared search model for LKD rows paired with LIF, adding no behaviour beyond the
 * base constructor.
 */
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;

namespace com.selriro.brarivan.cloud.lists
{
    public class LKDSearchModel : DefaultSearchModel<LKD, LIF>
    {
        public LKDSearchModel(FoodApp foodApp, IBrarivanDataBeanContext _dataBeanContext) : base(foodApp, _dataBeanContext)
        {
        }
    }
}
