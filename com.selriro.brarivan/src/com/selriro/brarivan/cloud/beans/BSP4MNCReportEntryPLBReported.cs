/*
 * A report entry that keeps a BSP4MNC bean together with a message text and reports the
 * PLB_REPORTED entry type.
 */
namespace com.selriro.brarivan.cloud.beans
{
	public class BSP4MNCReportEntryPLBReported : BSP4MNCReportEntry
	{

		private readonly string _msg;

		public BSP4MNCReportEntryPLBReported(BSP4MNC abean, string msg) : base(abean)
		{
			this._msg = msg;
		}

		public override string Message
		{
			get
			{
				return _msg;
			}
		}

		public override BSP4MNCReportEntryType EntryType
		{
			get
			{
				return BSP4MNCReportEntryType.PLB_REPORTED;
			}
		}

	}


}
