namespace com.selriro.brarivan.cloud.beans
{
	/// <summary>
	/// The picker entry for all storage places; equal only to itself (another type than LGO).
	/// </summary>
	public class LGOAll : LGO
	{
		public LGOAll(string label) : base(null, label, null, null)
		{
		}
	}
}
