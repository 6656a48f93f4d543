/*
 * Keeps one process-wide progress object in a static field; getDeferredProgress returns null until
 * setDeferredProgress has been called.
 */
using global::android.util;

namespace com.selriro.brarivan.android
{
    public class DefaultProgressManager
    {

        private static IDeferredProgress _progress;

        public static void setDeferredProgress(IDeferredProgress progress)
        {
            _progress = progress;
        }

        public static IDeferredProgress getDeferredProgress()
        {
            return _progress;
        }

    }
}
