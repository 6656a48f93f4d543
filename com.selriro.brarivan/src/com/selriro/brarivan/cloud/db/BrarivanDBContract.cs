/*
 * Row object for the sellytables table, which stores a table name, a version and a stamp per row.
 * It reads those fields back by column name through getLong and getString. Names are matched
 * without regard to case under the current culture, and any name outside the handled set throws
 * ArgumentException.
 */
using android.content;
using android.content.res;
using android.database.sqlite;
using android.provider;
using System;
using SQLite.Net.Attributes;

namespace com.selriro.brarivan.cloud.db
{
    public sealed class BrarivanDBContract : DataContract
    {

        public BrarivanDBContract()
        {}

        public long _id { set; get; }

        public string tablename { set; get; }

        public long version { set; get; }

        public long stmp { set; get; }



        public abstract class BrarivanDBEntry : BaseColumns
        {
            /// <summary>
            /// BrarivanDBTableHelper creates this table with the same column names.
            /// </summary>
            public const string TABLE_NAME = "sellytables";
            public const string COLUMN_NAME_NAME = "tablename";
            public const string COLUMN_NAME_STMP = "stmp";
            public const string COLUMN_NAME_VERSION = "version";
        }


        /// <summary>
        /// Only _id, version and stmp are handled, so "VERSION" returns version while "tablename"
        /// throws. A null field fails on the Equals call itself.
        /// </summary>
        public long getLong(string field)
        {
            if (field.Equals("_id", StringComparison.CurrentCultureIgnoreCase))
            {
                return _id;
            }
            else if (field.Equals("version", StringComparison.CurrentCultureIgnoreCase))
            {
                return version;
            }
            else if (field.Equals("stmp", StringComparison.CurrentCultureIgnoreCase))
            {
                return stmp;
            }
            else
            {
                throw new System.ArgumentException("unknown field identifier: " + field);
            }
        }

        /// <summary>
        /// tablename is the only string column, and every other name throws.
        /// </summary>
        public string getString(string field)
        {
            if (field.Equals("tablename", StringComparison.CurrentCultureIgnoreCase))
            {
                return tablename;
            }
            else
            {
                throw new System.ArgumentException("unknown field identifier: " + field);
            }
        }

    }
}
