/*
 * Lets callers read query results, already loaded as a list of contracts, through the cursor API.
 * The position starts at -1, so moveToFirst or moveToNext must come before any getter. Each getter
 * turns the column index into its column name and asks the current row's contract for that name's
 * value. close swaps in an empty list and resets the position, so later reads throw instead of
 * returning old rows.
 */
using System;
using System.Collections.Generic;
using com.selriro.brarivan.cloud.db;

namespace android.database.sqlite
{
	/*
	 A cursor over the rows a query returned, each row read into its contract T;
	 the columns are named by the query's projection ("expr as name" names the column "name").
	 */
	public class SQLiteCursor<T> : Cursor where T : DataContract
	{
		private readonly string[] columnNames;
		private List<T> rows;
		private int position = -1;

		public SQLiteCursor(string[] projection, List<T> rows)
		{
			columnNames = new string[projection.Length];
			for (int i = 0; i < projection.Length; i++)
			{
				string column = projection[i].Trim();
				// Example: "count(*) as total" gives "total". The match ignores case, takes the
				// last " as " and needs a space on both sides, so "x_as_y" stays whole.
				int asIndex = column.LastIndexOf(" as ", StringComparison.OrdinalIgnoreCase);
				columnNames[i] = (asIndex >= 0) ? column.Substring(asIndex + 4).Trim() : column;
			}
			this.rows = rows;
		}

		public virtual int Count
		{
			get { return rows.Count; }
		}

		public virtual void moveToFirst()
		{
			// Sets 0 even when there are no rows; a getter then throws from the list indexer.
			position = 0;
		}

		public virtual bool moveToNext()
		{
			// The position never passes Count. Example with two rows: starting from -1, the calls
			// give 0 true, 1 true, 2 false, and further calls stay at 2 and return false.
			if (position < rows.Count)
			{
				position++;
			}
			return position < rows.Count;
		}

		public virtual int getColumnIndex(string columnName)
		{
			for (int i = 0; i < columnNames.Length; i++)
			{
				// Matching is case-insensitive and the first match wins. An unknown name gives -1,
				// which getLong and getString reject with IndexOutOfRangeException.
				if (columnNames[i].Equals(columnName, StringComparison.OrdinalIgnoreCase))
				{
					return i;
				}
			}
			return -1;
		}

		public virtual long getLong(int columnIndex)
		{
			return rows[position].getLong(columnNames[columnIndex]);
		}

		public virtual string getString(int columnIndex)
		{
			return rows[position].getString(columnNames[columnIndex]);
		}

		public virtual void close()
		{
			rows = new List<T>();
			position = -1;
		}
	}
}
