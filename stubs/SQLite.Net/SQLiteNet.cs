// Stand-in for the SQLite.Net library (SQLite.Net-PCL), which no registry serves here.
// Only the members that com.selriro.brarivan calls; the work is handed on to sqlite-net-pcl (namespace SQLite).
// Insert/Update/Delete of an object read this library's own [PrimaryKey]/[AutoIncrement]
// (sqlite-net matches only its own attribute types), so they build their SQL here, with parameters.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace SQLite.Net.Interop
{
	public interface ISQLitePlatform { }

	[Flags]
	public enum SQLiteOpenFlags
	{
		ReadOnly = 1, ReadWrite = 2, Create = 4
	}
}

namespace SQLite.Net.Platform.Generic
{
	// the platform the host hands in (getSQLiteIPlatform): native SQLite as sqlite-net-pcl loads it
	public class SQLitePlatformGeneric : SQLite.Net.Interop.ISQLitePlatform { }
}

namespace SQLite.Net.Attributes
{
	[AttributeUsage(AttributeTargets.Property)]
	public class PrimaryKeyAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.Property)]
	public class AutoIncrementAttribute : Attribute { }
}

namespace SQLite.Net
{
	using SQLite.Net.Attributes;
	using SQLite.Net.Interop;

	public class SQLiteConnection : IDisposable
	{
		private readonly global::SQLite.SQLiteConnection conn;

		/// <summary>
		/// The platform argument is ignored in this stub; the path is opened through sqlite-net-pcl
		/// instead of SQLite.Net's platform interop.
		/// </summary>
		public SQLiteConnection(ISQLitePlatform sqlitePlatform, string databasePath, SQLiteOpenFlags openFlags)
		{
			conn = new global::SQLite.SQLiteConnection(databasePath, (global::SQLite.SQLiteOpenFlags)openFlags);
		}

		public SQLiteCommand CreateCommand(string cmdText, params object[] ps)
		{
			return new SQLiteCommand(conn.CreateCommand(cmdText, ps ?? new object[0]));
		}

		public int Execute(string query, params object[] args)
		{
			return conn.Execute(query, args ?? new object[0]);
		}

		public T ExecuteScalar<T>(string query, params object[] args)
		{
			return conn.ExecuteScalar<T>(query, args ?? new object[0]);
		}

		public List<T> Query<T>(string query, params object[] args) where T : new()
		{
			return conn.Query<T>(query, args ?? new object[0]);
		}

		/// <summary>
		/// A null obj throws here, unlike SQLite.Net, which returns 0. The table name is taken from
		/// the type name only, with no [Table] attribute read.
		/// </summary>
		public int Insert(object obj)
		{
			PropertyInfo[] cols = columns(obj.GetType());
			PropertyInfo autoinc = cols.FirstOrDefault(p => p.IsDefined(typeof(PrimaryKeyAttribute)) && p.IsDefined(typeof(AutoIncrementAttribute)));
			PropertyInfo[] inscols = cols.Where(p => p != autoinc).ToArray();
			string sql = "INSERT INTO \"" + obj.GetType().Name + "\"(" + string.Join(",", inscols.Select(p => "\"" + p.Name + "\""))
				+ ") VALUES (" + string.Join(",", inscols.Select(p => "?")) + ")";
			int count = conn.Execute(sql, inscols.Select(p => p.GetValue(obj)).ToArray());
			if (autoinc != null && count > 0)
			{
				autoinc.SetValue(obj, Convert.ChangeType(conn.ExecuteScalar<long>("SELECT last_insert_rowid()"), autoinc.PropertyType));
			}
			return count;
		}

		public int Update(object obj)
		{
			PropertyInfo[] cols = columns(obj.GetType());
			PropertyInfo pk = primaryKey(obj.GetType(), cols);
			PropertyInfo[] setcols = cols.Where(p => p != pk).ToArray();
			string sql = "UPDATE \"" + obj.GetType().Name + "\" SET " + string.Join(",", setcols.Select(p => "\"" + p.Name + "\"=?"))
				+ " WHERE \"" + pk.Name + "\"=?";
			return conn.Execute(sql, setcols.Select(p => p.GetValue(obj)).Concat(new[] { pk.GetValue(obj) }).ToArray());
		}

		public int Delete(object obj)
		{
			PropertyInfo pk = primaryKey(obj.GetType(), columns(obj.GetType()));
			return conn.Execute("DELETE FROM \"" + obj.GetType().Name + "\" WHERE \"" + pk.Name + "\"=?", pk.GetValue(obj));
		}

		public void BeginTransaction()
		{
			conn.BeginTransaction();
		}

		public void Commit()
		{
			conn.Commit();
		}

		public void Rollback()
		{
			conn.Rollback();
		}

		public void Close()
		{
			conn.Close();
		}

		public void Dispose()
		{
			conn.Dispose();
		}

		// the mapped columns: public instance properties that can be read and written
		private static PropertyInfo[] columns(Type t)
		{
			// Every public read-write instance property is a column in this stub, unlike
			// SQLite.Net, which skips [Ignore] properties and honours [Column] names.
			return t.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.CanWrite).ToArray();
		}

		private static PropertyInfo primaryKey(Type t, PropertyInfo[] cols)
		{
			PropertyInfo pk = cols.FirstOrDefault(p => p.IsDefined(typeof(PrimaryKeyAttribute)));
			if (pk == null)
			{
				throw new NotSupportedException("Cannot update or delete " + t.Name + ": it has no PK");
			}
			return pk;
		}
	}

	public class SQLiteCommand
	{
		private readonly global::SQLite.SQLiteCommand cmd;

		internal SQLiteCommand(global::SQLite.SQLiteCommand cmd)
		{
			this.cmd = cmd;
		}

		public T ExecuteScalar<T>()
		{
			return cmd.ExecuteScalar<T>();
		}
	}
}
