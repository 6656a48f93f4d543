/*
 * Activity contract for screens that run transactions and show a progress pane.
 * BrarivanActivity_Fields holds the string keys used with activity state.
 */
namespace com.selriro.brarivan.app.common
{
    using System;
    using Type = System.Type;
    using android.content;
    using android.view;

    using com.selriro.brarivan.app.model;

    public interface BrarivanActivity
    {
        Boolean handleError(String msg);
        Transaction CurrentTransaction { get;}
        
        void startTransaction(Transaction atrans, Type clazz);
        /// <summary>
        /// Unlike startTransaction, this returns an Intent, which the caller can adjust before
        /// using it.
        /// </summary>
        Intent createTransaction(Transaction atrans, Type clazz);

        void onProgressPaneClicked(View v);
        void onProgressPaneToggle(bool visible);

        bool ProgressActivity { get; }

        long getProgressOffDelay();
    }

    /// <summary>
    /// Each key is a distinct dotted string, so entries stored under different keys cannot
    /// overwrite one another.
    /// </summary>
    public static class BrarivanActivity_Fields
    {
        public const string ACTIVITY_RESUME_REFRESH = "activity.resume.refresh";
        public const string ACTIVITY_RESUME_COUNTER = "activity.resume.counter";
        public const string ACTIVITY_CUSTOM_TITLE = "activity.custom.title";
        public const string ACTIVITY_TRANSACTION_ID = "activity.transaction.id";

        /// <summary>
        /// Differs from ACTIVITY_TRANSACTION_ID only by the .result segment, which keeps the two
        /// ids apart.
        /// </summary>
        public const string ACTIVITY_TRANSACTIONRESULT_ID = "activity.transaction.result.id";
    }
}
