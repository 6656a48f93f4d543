/*
 * Specializes the shared search model for LST rows paired with LIF, adding no behaviour beyond the
 * base constructor.
 */
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.app;

namespace com.selriro.brarivan.cloud.lists
{
    public class LSTSearchModel : DefaultSearchModel<LST, LIF>
    {
        public LSTSearchModel(FoodApp foodApp, IBrarivanDataBeanContext _dataBeanContext) : base(foodApp, _dataBeanContext)
        {
        }
    }
}
