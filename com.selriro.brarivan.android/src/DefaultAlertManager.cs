/*
 * Holds one process-wide deferred alert, set through setDeferredAlert; getDeferredAlert returns
 * null until it has been set.
 */
using global::android.util;

namespace com.selriro.brarivan.android
{
    public class DefaultAlertManager
    {

        private static IDeferredAlert _alert;

        public static void setDeferredAlert(IDeferredAlert alert)
        {
            _alert = alert;
        }

        public static IDeferredAlert getDeferredAlert()
        {
            return _alert;
        }

    }
}
