/*
 * Builds Android package info from a .NET Version, passing its revision number and a dotted
 * four-part version string.
 */
using System;
using global::android.content.pm;

namespace com.selriro.brarivan.android
{
    public class DefaultPackageInfo:PackageInfo
    {
        public DefaultPackageInfo(System.Version version, string packageident):base(version.Build*0 + version.Revision, string.Format("{0}.{1}.{2}.{3}", version.Major, version.Minor, version.Build , version.Revision))
        {
        }
    }

}
