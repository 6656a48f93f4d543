namespace com.selriro.brarivan.cloud.beans
{
	/// <summary>
	/// The picker entry for all storage bins; equal only to itself (another type than LGB).
	/// </summary>
	public class LGBAll : LGB
	{
		public LGBAll(string label) : base(null, label, null, null, null)
		{
		}
	}
}
