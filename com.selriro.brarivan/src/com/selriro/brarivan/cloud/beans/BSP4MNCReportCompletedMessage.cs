/*
 * A report entry with only a message text and no bean, always reporting the COMPLETED entry type.
 */
namespace com.selriro.brarivan.cloud.beans
{
	public class BSP4MNCReportCompletedMessage : BSP4MNCReportEntry
	{

		private readonly string _msg;

		public BSP4MNCReportCompletedMessage(string msg) : base(null)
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
				return BSP4MNCReportEntryType.COMPLETED;
			}
		}

	}


}
