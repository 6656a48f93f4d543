/*
 * Platform hook that builds a page from a page type and an Intent, and gets or sets the native
 * view controllers.
 */
using android.content;

namespace android.util
{
    using System;
    using Type = System.Type;

    public interface IDeferredPageCreator
    {
        IBrarivanPage create(Type apage, Intent intent);

        object getCurrentViewController();
        object getRootViewController();
        void setNavigationPageViewController(object acontroller, object aview);
    }
}
