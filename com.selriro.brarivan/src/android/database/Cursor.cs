/*
 * Row-cursor contract: position with moveToFirst or moveToNext, read columns by the index from
 * getColumnIndex, then close.
 */
namespace android.database
{
    using System;

    public interface Cursor
    {
        Int32 Count { get; }
        void moveToFirst();
        long getLong(Int32 i);
        void close();
        Boolean moveToNext();
        int getColumnIndex(String id);
        string getString(int columnIndex);
    }
}
