/*
 * Builds device information from fixed "board" and "brand" strings plus the runtime's operating
 * system, architecture, Java vendor, vendor URL and OS version properties.
 */
using android.os;
using com.selriro.brarivan.j2pcl.lang;
using com.selriro.brarivan.j2pcl.util;

namespace com.selriro.brarivan.android
{
    public class DefaultBuild : Build
    {
        public DefaultBuild() : base(
            "board", "brand", SystemX.getProperty("os.name"), SystemX.getProperty("os.arch"), SystemX.getProperty("java.vendor"), SystemX.getProperty("java.vendor.url"), SystemX.getProperty("os.version"))
        {

        }
    }
}
