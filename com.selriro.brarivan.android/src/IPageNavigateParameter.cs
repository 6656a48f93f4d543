/*
 * Lets a navigation parameter build the intent that opens a given target type from a context.
 */
using System;
using global::android.content;

namespace com.selriro.brarivan.android
{
    public interface IPageNavigateParameter
    {
        global::android.content.Intent getIntent(Context packageContext, Type cls);
    }
}
