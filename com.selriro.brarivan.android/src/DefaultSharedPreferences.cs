/*
 * Shared preferences whose reads and writes are all handled by the base class over the given
 * deferred settings store.
 */
using android.content;
using android.preference;
using android.util;

namespace com.selriro.brarivan.android {
    public class DefaultSharedPreferences : SharedPreferences {
        public DefaultSharedPreferences(IDeferredPreferences settings )
            : base(settings) {
        }
    }
}
