namespace com.selriro.brarivan.cloud.lists
{
    using System;

    using com.selriro.brarivan.cloud.beans;

    public interface ISupportIncrementalLoading
    {
        // Summary:
        //     Gets a value that indicates whether the collection can provide more items.
        bool HasMoreItems { get; }
        //
        // Summary:
        //     Loads more items for the collection, using the desired number
        //     of items to load.
        // Returns:
        //     The number of items actually loaded.
        LoadMoreItemsResult LoadMoreItemsAsync(UInt32 count);
    }
}
