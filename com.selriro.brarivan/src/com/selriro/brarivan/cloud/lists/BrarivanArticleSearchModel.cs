/*
 * Search model for BrarivanArticle rows where both type arguments are BrarivanArticle; every
 * behaviour comes from the shared base class.
 */
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.app;

namespace com.selriro.brarivan.cloud.lists
{
    public class BrarivanArticleSearchModel : DefaultSearchModel<BrarivanArticle, BrarivanArticle>
    {
        public BrarivanArticleSearchModel(FoodApp foodApp, IBrarivanDataBeanContext _dataBeanContext) : base(foodApp, _dataBeanContext)
        {
        }
    }
}
