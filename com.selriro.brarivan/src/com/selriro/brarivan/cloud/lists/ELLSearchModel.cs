/*
 * Search model whose two type arguments are both LIF, adding nothing beyond passing the
 * constructor arguments on.
 */
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;

namespace com.selriro.brarivan.cloud.lists
{
    public class ELLSearchModel : DefaultSearchModel<LIF, LIF>
    {
        public ELLSearchModel(FoodApp foodApp, IBrarivanDataBeanContext _dataBeanContext) : base(foodApp, _dataBeanContext)
        {
        }
    }
}
