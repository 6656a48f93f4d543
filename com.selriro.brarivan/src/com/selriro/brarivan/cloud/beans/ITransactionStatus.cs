/*
 * Transaction status: a message, a severity type, an aged flag, and a callback that takes the
 * status and returns a bool.
 */
namespace com.selriro.brarivan.cloud.beans
{
    using System;

    using Func = System.Func<ITransactionStatus, bool>;

    public interface ITransactionStatus
    {
        String Message { get; }

        TransactionStatusType StatusType { get; }

        Boolean Aged { get; }

        Func Callback { get; }
    }
}
