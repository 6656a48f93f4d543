/*
 * Abstract configuration type holding two orientation constants.
 */
namespace android.content.res
{
    public abstract class Configuration
    {
        public const int ORIENTATION_PORTRAIT = 1;
        public const int ORIENTATION_LANDSCAPE = 2;
    }
}
