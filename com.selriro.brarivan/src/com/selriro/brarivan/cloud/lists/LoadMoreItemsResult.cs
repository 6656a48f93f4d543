/*
 * Result of an incremental load; Count is unsigned, so it can never be negative.
 */
namespace com.selriro.brarivan.cloud.lists
{
    using System;

    public struct LoadMoreItemsResult
    {
        public UInt32 Count;
    }
}
