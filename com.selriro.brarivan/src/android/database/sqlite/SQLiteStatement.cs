/*
 * Wraps a SQLite.Net command; simpleQueryForLong runs it and returns its scalar result as a long,
 * while close does nothing.
 */
namespace android.database.sqlite
{
	public class SQLiteStatement
	{
		private SQLite.Net.SQLiteCommand cmd;

		public SQLiteStatement(SQLite.Net.SQLiteCommand cmd)
		{
			this.cmd = cmd;
		}

		public long simpleQueryForLong()
		{
			return cmd.ExecuteScalar<long>();
		}

		public void close()
		{
		}
	}
}
