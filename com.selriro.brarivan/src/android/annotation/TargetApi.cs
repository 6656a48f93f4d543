/*
 * Attribute that keeps the integer passed to its constructor.
 */
using System;

namespace android.annotation
{
    public class TargetApi : Attribute
    {
        internal int value;

        public TargetApi(int value)
        {
            this.value = value;
        }
    }
}
