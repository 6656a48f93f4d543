/*
 * Row object for the prdx table, which holds an XML text payload under an id with a stamp. Fields
 * are read back by case-insensitive name through getLong and getString. The nested prdx class is
 * the SQLite.Net mapping, and its _id is set by the caller because it has no AutoIncrement.
 */
using android.content;
using android.content.res;
using android.database.sqlite;
using android.provider;
using System;
using SQLite.Net.Attributes;

namespace com.selriro.brarivan.cloud.db
{
    public sealed class PRDXContract : DataContract
    {

        public PRDXContract()
        {}

        public long _id { set; get; }

        public long _count { set; get; }

        public string xml { set; get; }

        public long stmp { set; get; }



        /// <summary>
        /// PRDXDBHelper creates the table with these column names plus _id.
        /// </summary>
        public abstract class PRDXEntry : BaseColumns
        {
            public const string TABLE_NAME = "prdx";
            public const string COLUMN_NAME_XML = "xml";
            public const string COLUMN_NAME_STMP = "stmp";
        }


        public sealed class prdx
        {
            [PrimaryKey]
            public long _id { set; get; }

            public string xml { set; get; }

            public long stmp { set; get; }

        }




        /// <summary>
        /// Only _id and stmp are handled, so "STMP" returns stmp and any other name throws
        /// ArgumentException.
        /// </summary>
        public long getLong(string field)
        {
            if (field.Equals("_id", StringComparison.CurrentCultureIgnoreCase))
            {
                return _id;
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
        /// xml is the only string column, and every other name throws.
        /// </summary>
        public string getString(string field)
        {
            if (field.Equals("xml", StringComparison.CurrentCultureIgnoreCase))
            {
                return xml;
            }
            else
            {
                throw new System.ArgumentException("unknown field identifier: " + field);
            }
        }

    }
}
