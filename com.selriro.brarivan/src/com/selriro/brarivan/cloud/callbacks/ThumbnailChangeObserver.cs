/*
 * Parameterless notice that thumbnails changed, so observers must read the new state themselves.
 */
namespace com.selriro.brarivan.cloud.callbacks
{
    public interface ThumbnailChangeObserver
    {
        void onNotifyThumbnailsChanged();
    }
}
