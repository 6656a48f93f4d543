/*
 * Creates the prdx table in prdx.db along with an index on _id, and rebuilds both whenever the
 * version changes. An upgrade drops the index and then the table through executeSaveSQL. That
 * method passes failures to the app's exception handler instead of throwing, so a missing index
 * does not stop the rebuild. onCreate then recreates both without that guard.
 */
using android.content;
using android.database;
using android.database.sqlite;
using System;
using com.selriro.brarivan.cloud.app;

namespace com.selriro.brarivan.cloud.db
{
    public class PRDXDBHelper : SQLiteOpenHelper
    {
        private const string TEXT_TYPE = " TEXT";

        private static readonly string SQL_CREATE_ENTRIES =
        "CREATE TABLE " + "prdx" + " (" +
        "_id INTEGER UNIQUE PRIMARY KEY" + "," +
        "stmp INTEGER" + "," +
        "xml TEXT )";

        /// <summary>
        /// Created in onCreate right after the table, since it needs the table to exist.
        /// </summary>
        private static readonly string SQL_CREATE_INDEX_1 =
            "CREATE INDEX prdx_u_idx on prdx(_id ASC)";

        /// <summary>
        /// Without IF EXISTS this statement fails when the index is absent, which is why onUpgrade
        /// runs it through executeSaveSQL.
        /// </summary>
        private static readonly string SQL_DROP_INDEX_1 =
            "DROP INDEX prdx_u_idx";

        private static readonly string SQL_DELETE_ENTRIES =
        "DROP TABLE IF EXISTS " + "prdx";
        
        
        /// <summary>
        /// Given to the base constructor and reported by getTableVersion, so changing it triggers
        /// the drop-and-rebuild path.
        /// </summary>
        public const int DATABASE_VERSION = 9;
        
        public const string DATABASE_NAME = "prdx.db";

        public PRDXDBHelper(Context context) : base(context, DATABASE_NAME, null, DATABASE_VERSION)
        {}
            
        override public void onCreate(SQLiteDatabase db)
        {
            db.execSQL(SQL_CREATE_ENTRIES);
            db.execSQL(SQL_CREATE_INDEX_1);
        }
        
        override public void onUpgrade(SQLiteDatabase db, int oldVersion, int newVersion)
        {
            // The index is dropped before its table, and each step is guarded on its own so one
            // failure does not skip the next.
            this.executeSaveSQL(db, SQL_DROP_INDEX_1);

            this.executeSaveSQL(db, SQL_DELETE_ENTRIES);
            onCreate(db);
        }


        /// <summary>
        /// Any exception is caught and handed to FoodApp.handleException, and execution continues.
        /// The base class's ctx must be a FoodApp for this handler call to work.
        /// </summary>
        private void executeSaveSQL(SQLiteDatabase db, string stmt)
        {
            try
            {
                db.execSQL(stmt);
            }
            catch (Exception e)
            {
                ((FoodApp)this.ctx).handleException(e);
            }
        }

        
        override public void onDowngrade(SQLiteDatabase db, int oldVersion, int newVersion)
        {
            // A downgrade rebuilds the table the same way as an upgrade.
            onUpgrade(db, oldVersion, newVersion);
        }
        
        
        

        override public string getTableName()
        {
            return "prdx";
        }


        override public long getTableVersion()
        {
            return DATABASE_VERSION;
        }

    }
}
