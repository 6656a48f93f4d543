/*
 * Keeps one process-wide page creator in a static field; getDeferredPageCreator returns null until
 * setDeferredPageCreator has been called.
 */
using global::android.util;

namespace com.selriro.brarivan.android
{
    public class DefaultPageCreationManager
    {

        private static IDeferredPageCreator _creator;

        public static void setDeferredPageCreator(IDeferredPageCreator creator)
        {
            _creator = creator;
        }

        public static IDeferredPageCreator getDeferredPageCreator()
        {
            return _creator;
        }

    }
}
