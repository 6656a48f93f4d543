/*
 * Base for transaction status messages: stores the message, its status type, an optional callback
 * and the creation time in Unix milliseconds. Subclasses decide when a status is aged by comparing
 * the current time with stmp. Equals treats two statuses as equal when concrete type, status type
 * and message match; timestamp and callback are ignored.
 */
using System;
using com.selriro.brarivan.cloud.model;

namespace com.selriro.brarivan.cloud.beans
{
	public abstract class TransactionStatus : ITransactionStatus
	{
		private readonly string @string;
		private readonly TransactionStatusType status;
		protected long stmp;

		protected TransactionStatus(string msg, Func<ITransactionStatus, bool> callback, TransactionStatusType atype)
		{
			@string = msg;
			status = atype;
			stmp = DateTimeHelperClass.CurrentUnixTimeMillis();
			Callback = callback;
		}

		public string Message
		{
			get
			{
				return @string;
			}
		}

		public TransactionStatusType StatusType
		{
			get
			{
				return status;
			}
		}

		public abstract bool Aged {get;}

		public Func<ITransactionStatus, bool> Callback {get;private set;}

		public override bool Equals(object obj)
		{
			if (this == obj)
			{
				return true;
			}
			if (obj == null)
			{
				return false;
			}
			if (GetType() != obj.GetType())
			{
				return false;
			}
			TransactionStatus other = (TransactionStatus) obj;
			if (status != other.status)
			{
				return false;
			}
			if (@string == null)
			{
				if (other.@string != null)
				{
					return false;
				}
			}
			else if (!@string.Equals(other.@string))
			{
				return false;
			}
			return true;
		}
	}
}
