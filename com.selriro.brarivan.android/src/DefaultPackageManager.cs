using System;
using global::android.content;
using global::android.content.pm;
using com.selriro.brarivan.cloud.app;

namespace com.selriro.brarivan.android
{

    public class DefaultPackageManager:PackageManager
    {
        private readonly FoodApp foodapp;
        private static string _bundleidentifier;
        private static Version _bundleversion;
        public DefaultPackageManager(FoodApp foodapp)
        {
            this.foodapp = foodapp;
        }

        public override void setComponentEnabledSetting(ComponentName componentName, int newState, int flags)
        {
        }

        /// <summary>
        /// Cached per instance, so setting the bundle version after the first getPackageInfo call
        /// does not change what this instance returns.
        /// </summary>
        private PackageInfo pi;
        public override PackageInfo getPackageInfo(string packageName, int flags)
        {
            if (pi == null)
            {
                if(_bundleversion == null)
                {
                    _bundleversion = new System.Version(0, 0, 0, 0);
                }
                if(_bundleidentifier == null)
                {
                    _bundleidentifier = "unknown bundle";
                }
                pi = new DefaultPackageInfo(_bundleversion, _bundleidentifier);
            }
            return pi;
        }

        public static void setBundleIdentifier(string bundleidentifier)
        {
            DefaultPackageManager._bundleidentifier = bundleidentifier;
        }

        public static void setBundleVersion(System.Version bundleversion)
        {
            DefaultPackageManager._bundleversion = bundleversion;
        }
    }

}
