namespace android.util
{
    using System;

    // Interface to Log to keep Brarivan projects platform independent
    public interface LogHelper
    {
        void d(String tag, String msg);
        void e(String tag, String msg, Exception exc);
    }
}
