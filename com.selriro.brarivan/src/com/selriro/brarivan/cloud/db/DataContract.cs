/*
 * Reads long or string values by field name.
 */
namespace com.selriro.brarivan.cloud.db
{
    using System;

    public interface DataContract
    {
        long getLong(String field);

        String getString(String field);
    }
}
