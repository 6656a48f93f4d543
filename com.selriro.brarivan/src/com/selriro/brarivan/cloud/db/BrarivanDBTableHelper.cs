/*
 * Creates and keeps the sellytables table in a database file whose name the caller passes in. A
 * change of version in either direction drops the table and recreates it empty, so its stored rows
 * do not survive.
 */
using android.content;
using android.database;
using android.database.sqlite;
using com.selriro.brarivan.cloud.app;

namespace com.selriro.brarivan.cloud.db
{
    public class BrarivanDBTableHelper : SQLiteOpenHelper
    {
        private const string TEXT_TYPE = " TEXT";

        /// <summary>
        /// The column names match the BrarivanDBEntry constants.
        /// </summary>
        private static readonly string SQL_CREATE_ENTRIES =
        "CREATE TABLE " + "sellytables" + " (" +
        "_id INTEGER UNIQUE PRIMARY KEY" + "," +
        "version INTEGER" + "," +
        "stmp INTEGER" + "," +
        "tablename TEXT )";

        private static readonly string SQL_DELETE_ENTRIES =
        "DROP TABLE IF EXISTS " + "sellytables";

        /// <summary>
        /// Passed to the base constructor as the schema version and also reported by
        /// getTableVersion.
        /// </summary>
        public const int DATABASE_VERSION = 4;

        public BrarivanDBTableHelper(Context context, string DATABASE_NAME) : base(context, DATABASE_NAME, null, DATABASE_VERSION)
        {}

        public override void onCreate(SQLiteDatabase db)
        {
            db.execSQL(SQL_CREATE_ENTRIES);
        }

        public override void onUpgrade(SQLiteDatabase db, int oldVersion, int newVersion)
        {
            // IF EXISTS keeps the drop from failing when the table is absent, and onCreate then
            // rebuilds it empty.
            db.execSQL(SQL_DELETE_ENTRIES);
            onCreate(db);
        }

        public override void onDowngrade(SQLiteDatabase db, int oldVersion, int newVersion)
        {
            // A downgrade is handled exactly like an upgrade: drop and recreate.
            onUpgrade(db, oldVersion, newVersion);
        }


        public override string getTableName()
        {
            return "sellytables";
        }

        public override long getTableVersion()
        {
            return DATABASE_VERSION;
        }
        
    }
}
