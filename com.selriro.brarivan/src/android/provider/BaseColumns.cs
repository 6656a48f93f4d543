using ContentValues = android.content.ContentValues;
using ArrayList = System.Collections.ArrayList;
using Color = android.graphics.Color;
using Log = android.util.Log;


namespace android.provider
{
	/**
	 * Common base for the corresponding contracts.
	 */
	public abstract class BaseColumns
	{
		/**
		 * Unique ID number for this row. Type: INTEGER
		 */
		public const string _ID = "_id";
		/**
		 * Number of records for a query. This is used to return count on
		 * queries.
		 * Type: INTEGER
		 */
		public const string _COUNT = "_count";

		protected BaseColumns()
		{
		}
	}

}
