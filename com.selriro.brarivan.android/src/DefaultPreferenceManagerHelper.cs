/*
 * Supplies the default shared preferences for an app. It opens them once under a fixed preferences
 * name with mode 0 and returns that same cached object on every later call.
 */
using android.content;
using android.preference;
using com.selriro.brarivan.cloud.app;

namespace com.selriro.brarivan.android
{
    public class DefaultPreferenceManagerHelper : PreferenceManagerHelper {
        private SharedPreferences sharedPrefs;
        private readonly FoodApp app;

        public DefaultPreferenceManagerHelper(FoodApp app) {
            this.app = app;
        }

        /// <summary>
        /// The Context argument is ignored. The preferences always come from the app given to the
        /// constructor.
        /// </summary>
        public SharedPreferences getDefaultSharedPreferences(Context c) {
            if (sharedPrefs == null) {
                sharedPrefs = this.app.getSharedPreferences("com.selriro.brarivan.order.app.PFK.152.default", 0);
            }
            return sharedPrefs;
        }

        /// <summary>
        /// Default values are not applied here, whatever resource ID or flag is passed.
        /// </summary>
        public void setDefaultValues(Context c, int i, bool b) {
        }
    }

}
