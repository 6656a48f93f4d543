/*
 * Search model for ERZ rows where both type arguments are ERZ; all behaviour comes from the base
 * class.
 */
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.app;

namespace com.selriro.brarivan.cloud.lists
{
    public class ERZSearchModel : DefaultSearchModel<ERZ, ERZ>
    {
        public ERZSearchModel(FoodApp foodApp, IBrarivanDataBeanContext _dataBeanContext) : base(foodApp, _dataBeanContext)
        {
        }
    }
}
