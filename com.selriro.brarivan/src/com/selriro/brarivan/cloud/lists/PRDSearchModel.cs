/*
 * Search model for PRD rows where both type arguments are PRD; all behaviour comes from the base
 * class.
 */
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;

namespace com.selriro.brarivan.cloud.lists
{
    public class PRDSearchModel : DefaultSearchModel<PRD, PRD>
    {
        public PRDSearchModel(FoodApp foodApp, IBrarivanDataBeanContext _dataBeanContext) : base(foodApp, _dataBeanContext)
        {
        }
    }
}
