/*
 * Names the lif and lkd tables and their columns. It also gives SQLite.Net row classes whose
 * property names equal those column strings. An lkd row carries a lif_id value next to its own
 * lfk_nr, info, lock column and sort. Neither table's _id is auto-incremented, so whoever inserts
 * must supply the key.
 */
using android.content;
using android.content.res;
using android.database.sqlite;
using android.provider;
using SQLite.Net.Attributes;
using com.selriro.brarivan.cloud.app;

namespace com.selriro.brarivan.cloud.db
{
    public sealed class LIFContract
    {

        public LIFContract()
        {
        }

        public abstract class LIFEntry : BaseColumns
        {
            public const string TABLE_NAME = "lif";
            public const string COLUMN_NAME_LIFNAME = "lif_name";
            public const string COLUMN_NAME_LIFNAME2 = "lif_name2";
            public const string COLUMN_NAME_PIC_ID = "pic_id";
            public const string COLUMN_NAME_WRG_CODE = "wrg_code";
            public const string COLUMN_NAME_SORT = "sort";
            public const string COLUMN_NAME_STMP = "stmp";
        }

        public sealed class lif
        {
            /// <summary>
            /// The key has no AutoIncrement, so the inserted value is kept as given.
            /// </summary>
            [PrimaryKey]
            public long _id { set; get; }

            public string lif_name { set; get; }

            public string lif_name2 { set; get; }

            public string pic_id { set; get; }

            public string wrg_code { set; get; }

            public long sort { set; get; }

            public long stmp { set; get; }
        }


        public abstract class LKDEntry : BaseColumns
        {
            public const string TABLE_NAME = "lkd";
            public const string COLUMN_NAME_LIF_ID = "lif_id";
            public const string COLUMN_NAME_LFK_NR = "lfk_nr";
            /// <summary>
            /// The column text is plain "info", which matches the lkd property info and not the
            /// constant's name.
            /// </summary>
            public const string COLUMN_NAME_LFK_INFO = "info";
            /// <summary>
            /// The column text is "_0lck", which matches the lkd property of the same name rather
            /// than the constant's name.
            /// </summary>
            public const string COLUMN_NAME_UNLOCKED = "_0lck";
            public const string COLUMN_NAME_SORT = "sort";
            public const string COLUMN_NAME_STMP = "stmp";
        }

        public sealed class lkd
        {
            [PrimaryKey]
            public long _id { set; get; }

            public long lif_id { set; get; }

            public string lfk_nr { set; get; }

            public string info { set; get; }

            public long _0lck { set; get; }

            public long sort { set; get; }

            public long stmp { set; get; }
        }
    }
}
