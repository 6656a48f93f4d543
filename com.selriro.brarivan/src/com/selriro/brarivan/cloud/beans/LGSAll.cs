namespace com.selriro.brarivan.cloud.beans
{
	/// <summary>
	/// The picker entry for all shelves; equal only to itself (another type than LGS).
	/// </summary>
	public class LGSAll : LGS
	{
		public LGSAll(string label) : base(null, label, null, null)
		{
		}
	}
}
