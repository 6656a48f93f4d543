/*
 * Warning-level transaction status, with an optional callback, that counts as aged once 10000 ms
 * have passed since it was created.
 */
using com.selriro.brarivan.cloud.model;
using System;

namespace com.selriro.brarivan.cloud.beans
{

	public class TransactionWarnMessage : TransactionStatus
	{
	  public TransactionWarnMessage(string msg, Func<ITransactionStatus, bool> callback = null) : base(msg, callback, TransactionStatusType.WARN)
	  {
	  }

	  public override bool Aged
	  {
		  get
		  {
			return DateTimeHelperClass.CurrentUnixTimeMillis() - stmp >= 10000L;
		  }
	  }
	}
}
