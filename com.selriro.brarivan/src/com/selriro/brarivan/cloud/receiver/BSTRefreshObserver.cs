/*
 * Parameterless callback telling implementers that BST data has changed.
 */
namespace com.selriro.brarivan.cloud.receiver
{
    public interface BSTRefreshObserver 
    {
        void onNotifyBSTChanged();
    }
}
