/*
 * Callback invoked with the Intent used to start a service.
 */
using android.content;

namespace com.selriro.brarivan.cloud
{
    public interface StartServiceCallback
    {
        void onStartService(Intent intent );
    }
}
