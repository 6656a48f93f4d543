/*
 * Exposes named settings as a mutable string-keyed map, together with a commit call.
 */
namespace android.util
{
    using System;
    using System.Collections.Generic;

    public interface IDeferredPreferences
    {
        IDictionary<String, Object> Values { get; }
        void commit();
    }
}
