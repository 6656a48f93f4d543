/*
 * Abstract package manager that enables or disables components and fetches PackageInfo by package
 * name. It also holds the NameNotFoundException type and the integer state and flag constants that
 * go with setComponentEnabledSetting.
 */
using System;

namespace android.content.pm
{
    public abstract class PackageManager
    {
        public class NameNotFoundException : Exception {

            internal const long serialVersionUID = 8394594006400965094L;

            public NameNotFoundException() {
                
            }
        }

        public abstract void setComponentEnabledSetting(ComponentName componentName, int newState, int flags);

        public abstract PackageInfo getPackageInfo(string packageName, int flags);
        
        /// <summary>
        /// The ENABLED and DISABLED states are 1 and 2, matching the newState argument;
        /// DONT_KILL_APP is a separate value for flags.
        /// </summary>
        public const int COMPONENT_ENABLED_STATE_ENABLED = 1;
        public const int COMPONENT_ENABLED_STATE_DISABLED = 2;
        public const int DONT_KILL_APP = 1;
    }
}
