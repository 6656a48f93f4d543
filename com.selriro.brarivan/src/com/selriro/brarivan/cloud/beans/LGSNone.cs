namespace com.selriro.brarivan.cloud.beans
{
	using BigDecimal = com.selriro.brarivan.j2pcl.math.BigDecimal;

	/// <summary>
	/// The picker entry for no shelf; equal only to itself (another type than LGS).
	/// </summary>
	public class LGSNone : LGS
	{
		public LGSNone(string label) : base(BigDecimal.ZERO, label, null, null)
		{
		}
	}
}
