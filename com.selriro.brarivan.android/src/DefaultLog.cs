/*
 * Logging backend that binds the Log base class to a helper tied to one app. Each debug or error
 * call reads the current process and thread IDs from that app. For a ServiceApp, those IDs come
 * from its foreign context, or are -1 when there is none.
 */
using System;
using android.util;
using com.selriro.brarivan.cloud.app;

namespace com.selriro.brarivan.android
{
    public sealed class DefaultLogHelper : LogHelper
    {
        private readonly FoodApp _foodapp;

        public DefaultLogHelper(FoodApp foodapp)
        {
            _foodapp = foodapp;
            try
            {
            }
            catch (Exception)
            {
            }
        }

        public void d(string tag, string msg)
        {
            int processID = _foodapp.getCurrentProcessID();
            int threadID = _foodapp.getCurrentThreadID();
        }


        public void e(string tag, string msg, Exception t)
        {
            int processID = _foodapp.getCurrentProcessID();
            int threadID = _foodapp.getCurrentThreadID();
        }
    }
    /// <summary>
    /// The helper is created per DefaultLog instance and keeps a reference to the app passed in.
    /// </summary>
    public class DefaultLog : Log    {
        public DefaultLog(FoodApp foodapp)
            : base(new DefaultLogHelper(foodapp))
        {
        }
    }
}
