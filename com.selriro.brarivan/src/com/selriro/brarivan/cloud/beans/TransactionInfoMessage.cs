/*
 * Info-level transaction status without a callback that counts as aged once 5000 ms have passed
 * since it was created.
 */
using com.selriro.brarivan.cloud.model;

namespace com.selriro.brarivan.cloud.beans
{

	public class TransactionInfoMessage : TransactionStatus
	{
	  public TransactionInfoMessage(string msg) : base(msg, null, TransactionStatusType.INFO)
	  {
	  }

	  public override bool Aged
	  {
		  get
		  {
			return DateTimeHelperClass.CurrentUnixTimeMillis() - stmp >= 5000L;
		  }
	  }
	}
}
