namespace com.selriro.brarivan.cloud.beans
{
	using BigDecimal = com.selriro.brarivan.j2pcl.math.BigDecimal;

	/// <summary>
	/// The picker entry for no storage bin; equal only to itself (another type than LGB).
	/// </summary>
	public class LGBNone : LGB
	{
		public LGBNone(string label) : base(BigDecimal.ZERO, label, null, null, null)
		{
		}
	}
}
