namespace android.util
{
    using System;

    // Interface to Log to keep Brarivan projects platform independent
    public interface LogHelper
    {
        void d(String @string, String string2);
        void e(String @string, String string2, Exception exc);
    }
}
