/*
 * Platform resources: looks up strings by a string id, reports display metrics, and measures the
 * bounds of a test string for a font.
 */
namespace android.util
{
    using android.content.res;

    public interface IDeferredResources
    {
        string getString(string resid);

        DisplayMetrics getDisplayMetrics();

        double[] GetBoundingRect(double width, double height, string teststring, object font);
    }
}
