/*
 * Manages the local SQLite file wst.db. The string constants hold the schema for the wst, bspt,
 * bspt_grp, bspt_grp_type, wstrow, lif and lkd tables and their indexes. onCreate builds every
 * table and index and seeds default rows. onUpgrade drops all indexes and tables through
 * executeSaveSQL and then calls onCreate, and onDowngrade calls onUpgrade. As a result, any change
 * of DATABASE_VERSION in either direction discards the stored data and recreates the seed rows.
 */
using System;


using android.content;
using android.database.sqlite;

using com.selriro.brarivan.cloud.app;

namespace com.selriro.brarivan.cloud.db
{
	public class WSTDBHelper : SQLiteOpenHelper
	{
		private const string TEXT_TYPE = " TEXT";
		private const string LONG_TYPE = " INTEGER";

		//**********************************
		//WSTRow
		//**********************************
		private static readonly string SQL_CREATE_ENTRIES_WST = "CREATE TABLE wst (_id INTEGER UNIQUE PRIMARY KEY,lif_id INTEGER,lif_name TEXT,bst_nr TEXT,wst_name TEXT,pake TEXT,paki TEXT,lst_name TEXT,wgr_name TEXT,stmp INTEGER )";

		/// <summary>
		/// IF EXISTS keeps this drop from raising an error when the table is absent.
		/// </summary>
		private static readonly string SQL_DELETE_ENTRIES_WST = "DROP TABLE IF EXISTS wst";
		//Zero-Entry UUID == 0 for empty search buffer, referring to last search done in wst_entry._id==0
		private static readonly string SQL_INSERTDEFAULT_WST_ENTRIES_1 = "INSERT INTO wst(_id,lif_id,stmp) VALUES (0, 0, 0)";

		//WST unique index
		private static readonly string SQL_CREATE_INDEX_WST_W = "CREATE INDEX wst_u_idx on wst(_id ASC)";
		//WST foreign key to linkerfactory index
		private static readonly string SQL_CREATE_INDEX_WST_L = "CREATE INDEX wst_lif_idx on wst(lif_id ASC)";

		//WST unique index
		private static readonly string SQL_DROP_INDEX_WST_W = "DROP INDEX wst_u_idx";
		//WST foreign key to linkerfactory index
		private static readonly string SQL_DROP_INDEX_WST_L = "DROP INDEX wst_lif_idx";

		//**********************************
		//ResultBasket groups
		//**********************************
		private static readonly string SQL_CREATE_ENTRIES_BSPT_GRP_TYPE = "CREATE TABLE bspt_grp_type (_id INTEGER UNIQUE PRIMARY KEY,name TEXT,info TEXT,stmp INTEGER)";

		/// <summary>
		/// Each group points at a bspt_grp_type row through type, declared to cascade so groups go
		/// when their type row is deleted.
		/// </summary>
		private static readonly string SQL_CREATE_ENTRIES_BSPT_GRP = "CREATE TABLE bspt_grp (_id INTEGER UNIQUE PRIMARY KEY,name TEXT,info TEXT,type INTEGER,sts INTEGER,sort INTEGER,stmp INTEGER,CONSTRAINT fk_bspt_grptype FOREIGN KEY (type ) REFERENCES bspt_grp_type (_id ) ON DELETE CASCADE ON UPDATE NO ACTION  )";

		/// <summary>
		/// bspt has three parents: wst through wst_id, bspt_grp_type through grp_t and bspt_grp
		/// through grp, each declared ON DELETE CASCADE; onCreate creates all three before this
		/// table.
		/// </summary>
		private static readonly string SQL_CREATE_ENTRIES_BSPT = "CREATE TABLE bspt ("
			+ "_id INTEGER UNIQUE PRIMARY KEY,"
			+ "search TEXT,"
			+ "wst_id INTEGER,"
			+ "bsp_me INTEGER,"
			+ "lif_id INTEGER,"
			+ "lfk_nr TEXT,"
			+ "grp INTEGER,"
			+ "grp_t INTEGER,"
			+ "grp_sort INTEGER,"
			+ "grp_name TEXT,"
			+ "stmp INTEGER"
			+ ",CONSTRAINT fk_bsptwst FOREIGN KEY (wst_id ) REFERENCES wst (_id ) ON DELETE CASCADE ON UPDATE NO ACTION "
			+ ",CONSTRAINT fk_bsptgrp_t FOREIGN KEY (grp_t ) REFERENCES bspt_grp_type (_id ) ON DELETE CASCADE ON UPDATE NO ACTION "
			+ ",CONSTRAINT fk_bsptgrp FOREIGN KEY (grp ) REFERENCES bspt_grp (_id ) ON DELETE CASCADE ON UPDATE NO ACTION "
			+ " )";

		/// <summary>
		/// One index per lookup or foreign key column of bspt; each name must match its DROP INDEX
		/// statement below, because onUpgrade removes indexes by name.
		/// </summary>
		private static readonly string SQL_CREATE_INDEX_BSPT_S = "CREATE INDEX bspt_search_idx on bspt(search ASC)";
		private static readonly string SQL_CREATE_INDEX_BSPT_G = "CREATE INDEX bspt_grp_idx on bspt(grp ASC)";
		private static readonly string SQL_CREATE_INDEX_BSPT_T = "CREATE INDEX bspt_grpt_idx on bspt(grp_t ASC)";
		private static readonly string SQL_CREATE_INDEX_BSPT_W = "CREATE INDEX bspt_wst_idx on bspt(wst_id ASC)";
		private static readonly string SQL_CREATE_INDEX_BSPT_L = "CREATE INDEX bspt_lif_idx on bspt(lif_id ASC)";
		private static readonly string SQL_CREATE_INDEX_BSPT_K = "CREATE INDEX bspt_lfk_idx on bspt(lfk_nr ASC)";

		/// <summary>
		/// These have no IF EXISTS, so a missing index raises an error; executeSaveSQL catches it
		/// and the remaining drops still run.
		/// </summary>
		private static readonly string SQL_DROP_INDEX_BSPT_S = "DROP INDEX bspt_search_idx";
		private static readonly string SQL_DROP_INDEX_BSPT_G = "DROP INDEX bspt_grp_idx";
		private static readonly string SQL_DROP_INDEX_BSPT_T = "DROP INDEX bspt_grpt_idx";
		private static readonly string SQL_DROP_INDEX_BSPT_W = "DROP INDEX bspt_wst_idx";
		private static readonly string SQL_DROP_INDEX_BSPT_L = "DROP INDEX bspt_lif_idx";
		private static readonly string SQL_DROP_INDEX_BSPT_K = "DROP INDEX bspt_lfk_idx";

		private static readonly string SQL_DELETE_ENTRIES_BSPT = "DROP TABLE IF EXISTS bspt";
		private static readonly string SQL_DELETE_ENTRIES_BSPT_GRP = "DROP TABLE IF EXISTS bspt_grp";
		private static readonly string SQL_DELETE_ENTRIES_BSPT_GRP_TYPE = "DROP TABLE IF EXISTS bspt_grp_type";


		//**********************************
		//WSTHeadline
		//**********************************
		// WST Row index with primaryKey _id field
		private static readonly string SQL_CREATE_INDEX_WSTROW2 = "CREATE INDEX wstrow_u_idx on wstrow(_id ASC)";

		// WST Row index with value in search field
		private static readonly string SQL_CREATE_INDEX_WSTROW1 = "CREATE INDEX wstrow_search_idx on wstrow(search ASC)";

		// WST Row index with foreignKey WST _id field
		private static readonly string SQL_CREATE_INDEX_WSTROW3 = "CREATE INDEX wstrow_wst_idx on wstrow(wst_id ASC)";


		private static readonly string SQL_DROP_INDEX_WSTROW2 = "DROP INDEX wstrow_u_idx";
		private static readonly string SQL_DROP_INDEX_WSTROW1 = "DROP INDEX wstrow_search_idx";
		private static readonly string SQL_DROP_INDEX_WSTROW3 = "DROP INDEX wstrow_wst_idx";

		/// <summary>
		/// Each wstrow row links to a wst row through wst_id, declared to cascade on delete; its
		/// column names match WSTRowContract.WSTRowEntry.
		/// </summary>
		private static readonly string SQL_CREATE_ENTRIES_WSTROW = "CREATE TABLE wstrow (_id INTEGER UNIQUE PRIMARY KEY,wst_id INTEGER,search TEXT,stmp INTEGER,CONSTRAINT fk_wstrowwst FOREIGN KEY (wst_id ) REFERENCES wst (_id ) ON DELETE CASCADE ON UPDATE NO ACTION  )";

		private static readonly string SQL_DELETE_ENTRIES_WSTROW = "DROP TABLE IF EXISTS wstrow";


		//**********************************
		//SQLITE MANAGEMENT FOR LF and LKF usage
		//**********************************
		//LIF create table LinkableFactory
		private static readonly string SQL_CREATE_ENTRIES_LIF = "CREATE TABLE lif (_id INTEGER UNIQUE PRIMARY KEY,lif_name TEXT,lif_name2 TEXT,pic_id TEXT,wrg_code TEXT,sort INTEGER,stmp INTEGER )";
		//LIF unique index
		private static readonly string SQL_CREATE_INDEX_LIF = "CREATE INDEX lif_u_idx on lif(_id ASC)";

		private static readonly string SQL_DELETE_ENTRIES_LIF = "DROP TABLE IF EXISTS lif";
		private static readonly string SQL_DROP_INDEX_LIF =  "DROP INDEX lif_u_idx";

		//LKF create table LinkableFactoryKriterium
		private static readonly string SQL_CREATE_ENTRIES_LKD = "CREATE TABLE lkd (_id INTEGER UNIQUE PRIMARY KEY,lif_id INTEGER,lfk_nr TEXT,info TEXT,_0lck INTEGER,sort INTEGER,stmp INTEGER,CONSTRAINT fk_lkdlif FOREIGN KEY (lif_id ) REFERENCES lif (_id ) ON DELETE CASCADE ON UPDATE NO ACTION  )";
		//LKD unique index
		private static readonly string SQL_CREATE_INDEX_LKD = "CREATE INDEX lkd_u_idx on lkd(_id ASC)";

		private static readonly string SQL_DELETE_ENTRIES_LKD = "DROP TABLE IF EXISTS lkd";
		private static readonly string SQL_DROP_INDEX_LKD =  "DROP INDEX lkd_u_idx";


		//**********************************
		//SQLITE MANAGEMENT
		//**********************************
		public const int DATABASE_VERSION = 17;
		public const string DATABASE_NAME = "wst.db";




		/// <summary>
		/// The version passed here is the one the existing comment in onUpgrade refers to: raising
		/// DATABASE_VERSION is what routes an existing file through the drop-and-rebuild path.
		/// </summary>
		public WSTDBHelper(Context context) : base(context, DATABASE_NAME, null, DATABASE_VERSION)
		{
		}


		/// <summary>
		/// Parent tables are created before the tables whose foreign keys refer to them:
		/// bspt_grp_type, bspt_grp and wst before bspt and wstrow, and lif before lkd. Indexes
		/// follow their tables.
		/// </summary>
		public override void onCreate(SQLiteDatabase db)
		{
			db.execSQL(SQL_CREATE_ENTRIES_BSPT_GRP_TYPE);
			db.execSQL(SQL_CREATE_ENTRIES_BSPT_GRP);

			db.execSQL(SQL_CREATE_ENTRIES_WST);
			db.execSQL(SQL_CREATE_ENTRIES_BSPT);
			db.execSQL(SQL_CREATE_ENTRIES_WSTROW);


			db.execSQL(SQL_CREATE_INDEX_WST_W);
			db.execSQL(SQL_CREATE_INDEX_WST_L);
			db.execSQL(SQL_CREATE_INDEX_BSPT_S);
			db.execSQL(SQL_CREATE_INDEX_BSPT_G);
			db.execSQL(SQL_CREATE_INDEX_BSPT_T);
			db.execSQL(SQL_CREATE_INDEX_BSPT_W);
			db.execSQL(SQL_CREATE_INDEX_BSPT_L);
			db.execSQL(SQL_CREATE_INDEX_BSPT_K);
			db.execSQL(SQL_CREATE_INDEX_WSTROW2);
			db.execSQL(SQL_CREATE_INDEX_WSTROW1);
			db.execSQL(SQL_CREATE_INDEX_WSTROW3);

			db.execSQL(SQL_CREATE_ENTRIES_LIF);
			db.execSQL(SQL_CREATE_INDEX_LIF);
			db.execSQL(SQL_CREATE_ENTRIES_LKD);
			db.execSQL(SQL_CREATE_INDEX_LKD);

			// Seeds wst row 0, the empty search entry; because onUpgrade ends in onCreate, this
			// row is recreated after every version change.
			db.execSQL(SQL_INSERTDEFAULT_WST_ENTRIES_1);

			//Bei Installation generierte Zeilen - BSP_GRP_TYP mit 1
			{
				// The type record is built first because the group below copies record._id (1)
				// into gr.type.
				BSPTContract.bspt_grp_type record = new BSPTContract.bspt_grp_type();
				{
					record._id = 1;
					record.name = "coldstore";
					record.info = "coldstore to basket type";
					record.stmp = DateTimeHelperClass.CurrentUnixTimeMillis();
				}

				// Group 0 has an empty name, sts and sort of -1, and type 1 from the record above.
				BSPTContract.bspt_grp gr = new BSPTContract.bspt_grp();
				{
					gr._id = 0;
					gr.name = "";
					gr.info = "base coldstore group";
					gr.type = record._id;
					gr.stmp = DateTimeHelperClass.CurrentUnixTimeMillis();
					gr.sts = -1;
					gr.sort = -1;
				}


				// The type row is inserted before the group row that references it.
				db.Insert(record);
				db.Insert(gr);
			}
		}


		/// <summary>
		/// Indexes are dropped first, then tables, with referencing tables before their parents:
		/// lkd before lif, wstrow and bspt before wst, and bspt_grp before bspt_grp_type. The
		/// schema is then rebuilt through onCreate. oldVersion and newVersion are never consulted,
		/// so every version change ends in the same fresh schema and seed rows.
		/// </summary>
		public override void onUpgrade(SQLiteDatabase db, int oldVersion, int newVersion)
		{
			// If you change the database schema, you must increment the database version.
			// This database is only a cache for online data, so its upgrade policy is
			// to simply to discard the data and start over

			executeSaveSQL(db, SQL_DROP_INDEX_LKD);
			executeSaveSQL(db, SQL_DROP_INDEX_LIF);

			executeSaveSQL(db, SQL_DROP_INDEX_WSTROW2);
			executeSaveSQL(db, SQL_DROP_INDEX_WSTROW1);
			executeSaveSQL(db, SQL_DROP_INDEX_WSTROW3);

			executeSaveSQL(db, SQL_DROP_INDEX_BSPT_K);
			executeSaveSQL(db, SQL_DROP_INDEX_BSPT_L);
			executeSaveSQL(db, SQL_DROP_INDEX_BSPT_W);
			executeSaveSQL(db, SQL_DROP_INDEX_BSPT_T);
			executeSaveSQL(db, SQL_DROP_INDEX_BSPT_G);
			executeSaveSQL(db, SQL_DROP_INDEX_BSPT_S);

			executeSaveSQL(db, SQL_DROP_INDEX_WST_W);
			executeSaveSQL(db, SQL_DROP_INDEX_WST_L);


			executeSaveSQL(db, SQL_DELETE_ENTRIES_LKD);
			executeSaveSQL(db, SQL_DELETE_ENTRIES_LIF);

			executeSaveSQL(db, SQL_DELETE_ENTRIES_WSTROW);

			executeSaveSQL(db, SQL_DELETE_ENTRIES_BSPT);
			executeSaveSQL(db, SQL_DELETE_ENTRIES_WST);

			executeSaveSQL(db, SQL_DELETE_ENTRIES_BSPT_GRP);
			executeSaveSQL(db, SQL_DELETE_ENTRIES_BSPT_GRP_TYPE);

			onCreate(db);
		}

		/// <summary>
		/// Runs one statement and hands any exception to the app's handleException instead of
		/// propagating it. One failing drop, such as a missing index, therefore does not stop the
		/// other statements in onUpgrade.
		/// </summary>
		private void executeSaveSQL(SQLiteDatabase db, string stmt)
		{
			try
			{
				db.execSQL(stmt);
			}
			catch (Exception e)
			{
				((FoodApp)ctx).handleException(e);
			}
		}

		/// <summary>
		/// Reuses the drop-and-rebuild path, so opening a file written with a higher version also
		/// wipes and recreates it.
		/// </summary>
		public override void onDowngrade(SQLiteDatabase db, int oldVersion, int newVersion)
		{
			onUpgrade(db, oldVersion, newVersion);
		}



		/// <summary>
		/// Reports the wstrow table from WSTRowContract, not wst, although the file holds the other
		/// tables as well.
		/// </summary>
		public override string getTableName()
		{
			return WSTRowContract.WSTRowEntry.TABLE_NAME;
		}

		/// <summary>
		/// Same number as the schema version, so it changes whenever DATABASE_VERSION changes.
		/// </summary>
		public override long getTableVersion()
		{
			return DATABASE_VERSION;
		}
	}

}
