/*
 * Receives each batch of distinct property names that RelayedNotifaction delivers.
 */
namespace com.selriro.brarivan.android
{
    public interface RelayedNotifactionListener
    {
        void relayedDataSetChanged(string[] changedproperties);
    }
}
