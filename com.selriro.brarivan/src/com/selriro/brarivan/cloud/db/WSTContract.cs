/*
 * Holds only the name of the wst table and its column names. Unlike the other contracts beside it,
 * it has no row class, so these constants are all it defines.
 */
using android.content;
using android.content.res;
using android.database.sqlite;
using android.provider;

namespace com.selriro.brarivan.cloud.db
{
    public sealed class WSTContract
    {

        public WSTContract()
        {}
        
        /// <summary>
        /// lif_id and lif_name reuse the column names of the lif table, and stmp appears here as in
        /// the other tables.
        /// </summary>
        public abstract class WSTEntry : BaseColumns
        {
            public const string TABLE_NAME = "wst";
            public const string COLUMN_NAME_LIF_ID = "lif_id";
            public const string COLUMN_NAME_LIFNAME = "lif_name";
            public const string COLUMN_NAME_BSTNR = "bst_nr";
            public const string COLUMN_NAME_WST_NAME = "wst_name";
            public const string COLUMN_NAME_WST_PAKE = "pake";
            public const string COLUMN_NAME_WST_PAKI = "paki";
            public const string COLUMN_NAME_LST_NAME = "lst_name";
            public const string COLUMN_NAME_WGR_NAME = "wgr_name";
            public const string COLUMN_NAME_STMP = "stmp";
        }
    }
}
