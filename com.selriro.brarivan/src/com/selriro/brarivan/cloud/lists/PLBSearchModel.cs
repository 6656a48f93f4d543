/*
 * Search model for PLB rows where both type arguments are PLB; all behaviour comes from the base
 * class.
 */
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.app;

namespace com.selriro.brarivan.cloud.lists
{
    public class PLBSearchModel : DefaultSearchModel<PLB, PLB>
    {
        public PLBSearchModel(FoodApp foodApp, IBrarivanDataBeanContext _dataBeanContext) : base(foodApp, _dataBeanContext)
        {
        }
    }
}
