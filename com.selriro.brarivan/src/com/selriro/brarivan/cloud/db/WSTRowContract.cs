/*
 * Name constants for the wstrow table that WSTDBHelper creates.
 */
using android.provider;

namespace com.selriro.brarivan.cloud.db
{
	public sealed class WSTRowContract
	{
	    public WSTRowContract()
	    {
	    }

		public abstract class WSTRowEntry : BaseColumns
		{
			//WST headline
			public const string TABLE_NAME = "wstrow";

			//searchTerm++suchname++ean++artnr
			public const string COLUMN_NAME_SEARCH = "search";
			/// <summary>
			/// The foreign key to wst._id, declared with cascade on delete.
			/// </summary>
			public const string COLUMN_NAME_WST_ID = "wst_id";

			public const string COLUMN_NAME_STMP = "stmp";
		}
	}
}
