/*
 * Builds a transaction of the article detail view type around one BrarivanArticle, passing the
 * activity title and calling type to DefaultTransaction.
 */
using com.selriro.brarivan.cloud.beans;

namespace com.selriro.brarivan.cloud.transactions
{

    public class ViewArticleDetailsTransaction : DefaultTransaction
    {
        private readonly BrarivanArticle article;

        public ViewArticleDetailsTransaction(BrarivanArticle article, string activityTitle, System.Type caller) : base(TransactionType4FoodApp.VIEW_ARTICLE_DETAIL_TRANSACTION, activityTitle, caller)
        {
            this.article = article;
        }
    }
}
