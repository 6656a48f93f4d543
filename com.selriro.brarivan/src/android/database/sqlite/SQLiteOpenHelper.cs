using android.annotation;
using android.content;
using android.database;
using System;
using System.IO;

#if !NET3_5

#endif
using com.selriro.brarivan.cloud.db;

namespace android.database.sqlite
{
	public abstract class SQLiteOpenHelper
	{
		protected readonly android.content.Context ctx;
		private readonly string dbname;
		private readonly int version;
		private SQLiteDatabase connection = null;

		public SQLiteOpenHelper(android.content.Context context, string name, android.database.sqlite.SQLiteDatabase.CursorFactory factory, int version)
		{
			ctx = context;
			dbname = name;
			this.version = version;
		}

		public abstract void onCreate(android.database.sqlite.SQLiteDatabase db);

		public SQLiteDatabase WritableDatabase
		{
			get
			{
				if (connection != null)
					return connection;

				this.checkTableStats(true);
				SQLite.Net.SQLiteConnection sqlitec = new SQLite.Net.SQLiteConnection(
										(SQLite.Net.Interop.ISQLitePlatform)this.ctx.getSystemService(Context.SQLITE_PLATFORM_SERVICE),
										this.getDBSorageFilePath(),
										SQLite.Net.Interop.SQLiteOpenFlags.ReadWrite | SQLite.Net.Interop.SQLiteOpenFlags.Create);
				connection = new SQLiteDatabase(sqlitec, true);
				connection.execSQL("PRAGMA foreign_keys=\"1\";");
				connection.execSQL("PRAGMA auto_vacuum=\"1\";");
				return connection;
			}
		}

		public SQLiteDatabase ReadableDatabase
		{
			get
			{
				if (connection != null)
					return connection;

				this.checkTableStats(true);
				SQLite.Net.SQLiteConnection sqlitec = new SQLite.Net.SQLiteConnection(
										(SQLite.Net.Interop.ISQLitePlatform)this.ctx.getSystemService(Context.SQLITE_PLATFORM_SERVICE),
										this.getDBSorageFilePath(),
										SQLite.Net.Interop.SQLiteOpenFlags.ReadWrite | SQLite.Net.Interop.SQLiteOpenFlags.Create);
				connection = new SQLiteDatabase(sqlitec, true);
				connection.execSQL("PRAGMA foreign_keys=\"1\";");
				connection.execSQL("PRAGMA auto_vacuum=\"1\";");
				return connection;
			}
		}

		private void checkTableStats(bool checkBrarivanDBContractToo)
		{
			SQLiteDatabase adb = null;
			try
			{
				if (checkBrarivanDBContractToo)
				{
					//check connector class
					com.selriro.brarivan.cloud.db.BrarivanDBTableHelper ssmdbh = new com.selriro.brarivan.cloud.db.BrarivanDBTableHelper(this.ctx, dbname);
					ssmdbh.checkTableStats(false);
				}

				SQLite.Net.SQLiteConnection sqlitec = new SQLite.Net.SQLiteConnection(
										(SQLite.Net.Interop.ISQLitePlatform)this.ctx.getSystemService(Context.SQLITE_PLATFORM_SERVICE),
										this.getDBSorageFilePath(),
										SQLite.Net.Interop.SQLiteOpenFlags.ReadWrite | SQLite.Net.Interop.SQLiteOpenFlags.Create);
				adb = new SQLiteDatabase(sqlitec, true);
				checkTableStats(adb, getTableName(), getTableVersion());
			}
			finally
			{
				try
				{
					if (adb != null)
						adb.endTransaction();
				}
				catch (Exception)
				{
				}
				try
				{
					if (adb != null)
						adb.close();
				}
				catch (Exception)
				{
				}
			}
		}

		private void checkTableStats(SQLiteDatabase adb, string atable, long aversion)
		{
			try
			{
				adb.beginTransaction();
				if (!SQLiteOpenHelper.checkIfTableExists(adb, atable))
				{
					onCreate(adb);
					SQLiteOpenHelper.insertTableVersion(adb, atable, aversion);
					adb.setTransactionSuccessful();
					return;
				}
				long tableVersion = SQLiteOpenHelper.checkTableVersion(adb, atable);
				if (tableVersion < aversion)
				{
					onUpgrade(adb, (int)tableVersion, (int)aversion);
					SQLiteOpenHelper.updateOrInsertTableVersion(adb, atable, aversion);
					adb.setTransactionSuccessful();
					return;
				}
				if (tableVersion > aversion)
				{
					this.onDowngrade(adb, (int)tableVersion, (int)aversion);
					SQLiteOpenHelper.updateOrInsertTableVersion(adb, atable, aversion);
					adb.setTransactionSuccessful();
				}
			}
			finally
			{
			}
		}
		private static bool checkIfTableExists(SQLiteDatabase adb, string atable)
		{
			Cursor cursor = adb.query<BrarivanDBContract>("sqlite_master", new string[] { "name as tablename" }, "type=? AND name=?", new string[] { "table", atable });
			try
			{
				if (cursor.Count > 0)
				{
					cursor.moveToFirst();
					do
					{
						string tableName = cursor.getString(cursor.getColumnIndex("tablename"));
						if (atable.Equals(tableName, StringComparison.CurrentCultureIgnoreCase))
							return true;
					} while (cursor.moveToNext());
				}
				return false;
			}
			finally
			{
				cursor.close();
			}
		}
		private static void insertTableVersion(SQLiteDatabase adb, string atable, long aversion)
		{
			ContentValues values = new ContentValues();
			values.put("tablename", atable);
			values.put("version", aversion);
			values.put("stmp", DateTimeHelperClass.CurrentUnixTimeMillis());
			adb.insert("sellytables", null, values);
		}
		private static void updateOrInsertTableVersion(SQLiteDatabase adb, string atable, long aversion)
		{
			ContentValues values = new ContentValues();
			values.put("tablename", atable);
			values.put("version", aversion);
			values.put("stmp", DateTimeHelperClass.CurrentUnixTimeMillis());
			if (adb.update("sellytables", values, "tablename=?", new string[] { atable }) <= 0)
			{
				SQLiteOpenHelper.insertTableVersion(adb, atable, aversion);
			}
		}
		private static long checkTableVersion(SQLiteDatabase adb, string atable)
		{
			Cursor cursor = adb.query<BrarivanDBContract>("sellytables", new string[] { "tablename", "version" }, "tablename=?", new string[] { atable });
			try
			{
				if (cursor.Count > 0)
				{
					cursor.moveToFirst();
					return cursor.getLong(cursor.getColumnIndex("version"));
				}
				return -1L;
			}
			finally
			{
				cursor.close();
			}
		}

		public void close()
		{
			if (this.connection == null)
				return;
			connection.close();
			connection = null;
		}

		public abstract string getTableName();

		public abstract long getTableVersion();

		public abstract void onUpgrade(android.database.sqlite.SQLiteDatabase db, int oldVersion, int newVersion);

		public abstract void onDowngrade(android.database.sqlite.SQLiteDatabase db, int oldVersion, int newVersion);

		private string getDBSorageFilePath()
		{
			return ctx.DeferredPlatformHandler.getDBFile(dbname);
		}
	}

}
