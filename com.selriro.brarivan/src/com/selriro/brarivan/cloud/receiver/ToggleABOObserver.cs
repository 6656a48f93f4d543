/*
 * ABO change callback combined with an operation that toggles ABO for one BrarivanArticle.
 */
using com.selriro.brarivan.cloud.beans;

namespace com.selriro.brarivan.cloud.receiver
{
    public interface ToggleABOObserver 
    {
        void onNotifyABOChanged();
        void toggleABO(BrarivanArticle article);
    }
}
