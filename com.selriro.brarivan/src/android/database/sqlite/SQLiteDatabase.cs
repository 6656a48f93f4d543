/*
 * Mirrors the Android database calls on one SQLite.Net connection. The lower-case methods build
 * SQL text from table, column and clause strings and bind the argument arrays to its ?
 * placeholders. The capitalised methods hand objects straight to the connection's own mapping.
 * Transactions nest by a counter, so only the outermost begin and end reach the connection, and a
 * single level ended without a mark rolls back the whole. The connection is closed through close.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using android.content;
using com.selriro.brarivan.cloud.db;

namespace android.database.sqlite
{
	/*
	 This is a wrapper for android.database.sqlite.SQLiteDatabase over a SQLite.Net connection.
	 */
	public class SQLiteDatabase
	{
		/// <summary>
		/// Has no members; it is only accepted as a constructor parameter and carries nothing.
		/// </summary>
		public interface CursorFactory
		{
		}

		private readonly SQLite.Net.SQLiteConnection connection;
		private readonly bool writable;
		/// <summary>
		/// Number of beginTransaction calls not yet matched by endTransaction; the connection's
		/// transaction is open exactly while this is above zero.
		/// </summary>
		private int transactionDepth = 0;
		/// <summary>
		/// Set by setTransactionSuccessful and cleared on every begin and end, so it only marks the
		/// innermost level currently open.
		/// </summary>
		private bool transactionSuccessful = false;
		/// <summary>
		/// Sticky for the whole outer transaction: once any level ends unmarked, the final end
		/// rolls back even if the outer levels were marked.
		/// </summary>
		private bool transactionFailed = false;

		public SQLiteDatabase(SQLite.Net.SQLiteConnection connection, bool writable)
		{
			this.connection = connection;
			this.writable = writable;
		}

		public virtual void execSQL(string sql)
		{
			connection.Execute(sql);
		}

		public virtual void beginTransaction()
		{
			if (transactionDepth == 0)
			{
				// Only the outermost begin opens a real transaction, and the failure flag is reset
				// here so an earlier rolled-back transaction does not carry into this one.
				connection.BeginTransaction();
				transactionFailed = false;
			}
			transactionDepth++;
			transactionSuccessful = false;
		}

		public virtual void setTransactionSuccessful()
		{
			transactionSuccessful = true;
		}

		public virtual void endTransaction()
		{
			if (transactionDepth == 0)
			{
				throw new InvalidOperationException("no transaction pending");
			}
			// Example: begin, begin, end without a mark, setTransactionSuccessful, end. The inner
			// end sets transactionFailed, so the outer end rolls back despite its own mark.
			if (!transactionSuccessful)
			{
				transactionFailed = true;
			}
			transactionSuccessful = false;
			transactionDepth--;
			// Only the end that brings the depth back to zero commits or rolls back on the
			// connection.
			if (transactionDepth == 0)
			{
				if (transactionFailed)
				{
					connection.Rollback();
				}
				else
				{
					connection.Commit();
				}
			}
		}

		public virtual void close()
		{
			connection.Close();
		}

		public virtual Cursor query<T>(string table, string[] columns, string selection, string[] selectionArgs) where T : DataContract, new()
		{
			return query<T>(table, columns, selection, selectionArgs, null, null, null);
		}

		public virtual Cursor query<T>(string table, string[] columns, string selection, string[] selectionArgs, string groupBy, string having, string orderBy) where T : DataContract, new()
		{
			// Parts are joined verbatim and empty clauses are left out. For example, columns
			// {"name as tablename"}, table sqlite_master and selection "type=? AND name=?" give
			// SELECT name as tablename FROM sqlite_master WHERE type=? AND name=?, and the ? marks
			// are bound from selectionArgs in order.
			string sql = "SELECT " + string.Join(", ", columns) + " FROM " + table
				+ (string.IsNullOrEmpty(selection) ? "" : " WHERE " + selection)
				+ (string.IsNullOrEmpty(groupBy) ? "" : " GROUP BY " + groupBy)
				+ (string.IsNullOrEmpty(having) ? "" : " HAVING " + having)
				+ (string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY " + orderBy);
			// Rows are mapped to T by the connection, and the column names are handed to the
			// cursor along with them.
			return new SQLiteCursor<T>(columns, connection.Query<T>(sql, selectionArgs));
		}

		public virtual T rawQuery<T>(string sql, string[] selectionArgs)
		{
			// Despite its name, it yields only the first column of the first row, converted to T.
			return connection.ExecuteScalar<T>(sql, selectionArgs);
		}

		public virtual long insert(string table, string nullColumnHack, ContentValues values)
		{
			// The key order is taken once, so the column list and the value list line up position
			// by position.
			string[] keys = values.Keys.ToArray();
			try
			{
				connection.Execute("INSERT INTO " + table + "(" + string.Join(",", keys) + ") VALUES (" + string.Join(",", keys.Select(k => "?")) + ")",
					keys.Select(k => values.Value(k)).ToArray());
				// The new row id is read with a second statement on the same connection; an
				// exception from either statement is logged and reported as -1 instead of thrown.
				return connection.ExecuteScalar<long>("SELECT last_insert_rowid()");
			}
			catch (Exception e)
			{
				android.util.Log.e("SQLiteDatabase", "Error inserting into " + table, e);
				return -1L;
			}
		}

		public virtual int update(string table, ContentValues values, string whereClause, string[] whereArgs)
		{
			string[] keys = values.Keys.ToArray();
			// SET values are bound first and whereArgs after them, matching the order of the ?
			// marks in the text; a null whereArgs adds none.
			return connection.Execute("UPDATE " + table + " SET " + string.Join(",", keys.Select(k => k + "=?"))
				+ (string.IsNullOrEmpty(whereClause) ? "" : " WHERE " + whereClause),
				keys.Select(k => values.Value(k)).Concat(whereArgs ?? new string[0]).ToArray());
		}

		public virtual int delete(string table, string whereClause, string[] whereArgs)
		{
			// Without a whereClause the statement covers every row of the table.
			return connection.Execute("DELETE FROM " + table + (string.IsNullOrEmpty(whereClause) ? "" : " WHERE " + whereClause), whereArgs);
		}

		/// <summary>
		/// These capitalised members pass objects to the connection's own mapping and bypass the
		/// SQL building above.
		/// </summary>
		public virtual List<T> Query<T>(string query, params object[] args) where T : new()
		{
			return connection.Query<T>(query, args);
		}

		public virtual int Insert(object obj)
		{
			return connection.Insert(obj);
		}

		public virtual int Update(object obj)
		{
			return connection.Update(obj);
		}

		public virtual int Delete(object obj)
		{
			return connection.Delete(obj);
		}
	}
}
