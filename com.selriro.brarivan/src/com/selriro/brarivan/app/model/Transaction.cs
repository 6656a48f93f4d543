using com.selriro.brarivan.app.model;
using com.selriro.brarivan.cloud.transactions;

namespace com.selriro.brarivan.app.model
{
    using System;

    using Type = System.Type;

    public interface Transaction
    {
        string Title { get; }
        TransactionType4FoodApp Type { get; }
        Type Caller { get; }
        Boolean Commited { get; }

        long Id { get;set; }

        /**
         * Call this method to conclude a transaction.
         */
        void commit();

        /**
         * Call this method to cancel a transaction.
         */
        void rollback();
    }
}
