/*
 * Callback that receives an array of articles to add to EKL0.
 */
namespace com.selriro.brarivan.cloud.callbacks
{
    using com.selriro.brarivan.cloud.beans;

    public interface Article2EKL0Observer
    {
        void doEKL0AddArticle(BrarivanArticle[] arts);
    }
}
