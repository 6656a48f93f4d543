/*
 * Base Android activity that binds to an application object of type E and passes Transaction
 * objects from one screen to the next. createTransaction registers a transaction with the
 * presentation model and puts its id in the launch intent. The target activity's onCreate looks
 * that id up as its currentTransaction, and startActivity forwards the id further down the chain.
 * createTransactionResult commits the transaction and builds a CLEAR_TOP intent back to the
 * transaction's Caller. onResume delivers committed results and leftover started transactions
 * through onTransactionResult and removes them from the model. Transaction ids and the custom
 * title survive recreation through the saved-instance Bundle.
 */
using System;

namespace com.selriro.brarivan.app.common
{

	using Activity = android.app.Activity;
	using Intent = android.content.Intent;
	using Bundle = android.os.Bundle;
	using Button = android.widget.Button;
	using ViewSwitcher = android.widget.ViewSwitcher;
	using FragmentActivity = android.support.v4.app.FragmentActivity;
	using Transaction = com.selriro.brarivan.app.model.Transaction;

	/// <summary>
	/// This is a common base class for activities handling {@code BrarivanPresentationModel}s and
	/// {@code Transaction}s.<br/>
	/// 
	/// To be used for the Brarivan Fragment activities ... <br/>
	/// </summary>
	public abstract class DefaultBrarivanFragmentActivity<F, E> : FragmentActivity, BrarivanActivity where F : com.selriro.brarivan.app.model.BrarivanPresentationInterface where E : BrarivanApp<F>
	{
		private const string LOGTAG = "DefaultBrarivanFragmentActivity";

		protected internal E brarivanApp;

		public const string INSTANCE_STATE_CURRENT_TRANSACTION = "activity.instance.state.transaction.current";
		public const string INSTANCE_STATE_STARTED_TRANSACTION = "activity.instance.state.transaction.started";
		public const string INSTANCE_STATE_CUSTOM_TITLE = "activity.instance.state.custom.title";

		private Transaction currentTransaction = null;
		private Transaction startedTransaction = null;

		private string customTitle = null;

		private bool resumeRefresh = false;

		/// <summary>
		/// A special request code you can use as argument in method
		/// <ul>
		/// <li>{@link #startActivityForResult(Intent, int)}</li>
		/// </ul>
		/// or to setup a {@code PendingIntent} for this activity.<br/>
		/// 
		/// </summary>
		protected internal const int REQUEST_CODE_FINISH = 43520; 

		/// <summary>
		/// Unregisters this activity as the app's current activity only if it is still the
		/// registered one, so a newer activity that registered itself in its own onResume is not
		/// cleared.
		/// </summary>
		private void clearReferences()
		{
			Activity currActivity = (Activity) brarivanApp.CurrentActivity;
			if (currActivity != null && currActivity.Equals(this))
			{
				brarivanApp.CurrentActivity = null;
			}
		}

		protected internal override void onCreate(Bundle savedInstanceState)
		{
			// The application object must be of type E, otherwise this cast throws before anything
			// else runs.
			brarivanApp = (E) ApplicationContext;
			// A theme id of 0 means no theme is configured; any other theme is applied before
			// base.onCreate runs.
			if (brarivanApp.ThemeResId != 0)
			{
				Theme = brarivanApp.ThemeResId;
			}
			// The presentation model restores its own state first, so the transaction ids read
			// from the Bundle below can be looked up in it.
			brarivanApp.PresentationModel.onRestoreInstanceState(savedInstanceState);
			Transaction curr = null;
			Transaction started = null;
			string custom = null;

			if (savedInstanceState != null)
			{
				// Any lookup failure is passed to handleException, and the values not yet read
				// stay null.
				try
				{
					curr = brarivanApp.PresentationModel.getTransaction(savedInstanceState.getLong(INSTANCE_STATE_CURRENT_TRANSACTION));
					started = brarivanApp.PresentationModel.getTransaction(savedInstanceState.getLong(INSTANCE_STATE_STARTED_TRANSACTION));
					custom = savedInstanceState.getString(INSTANCE_STATE_CUSTOM_TITLE);
				}
				catch (Exception oex)
				{
					brarivanApp.handleException(oex);
				}
				// The started transaction is restored only when there is saved state; a fresh
				// start leaves it null.
				startedTransaction = started;
			}

			try
			{
				base.onCreate(savedInstanceState);
			}
			catch (Exception oex)
			{
				brarivanApp.handleException(oex);
            }

			try
			{
				Intent intent = Intent;
				string ct = intent.getStringExtra("activity.custom.title");
				// A title passed in the intent wins over one restored from saved state.
				customTitle = (ct != null) ? ct : custom;

				// A missing extra reads as 0; an id from the intent is preferred over the one
				// saved in the Bundle.
				Transaction res = brarivanApp.PresentationModel.getTransaction(intent.getLongExtra("activity.transaction.id", 0));
				Transaction t = (res != null) ? res : curr;
				// A transaction that is already committed is dropped, so only an open transaction
				// becomes current.
				currentTransaction = (t != null && !t.Commited) ? t : null;

				// The transaction's title takes precedence over the custom title.
				if (currentTransaction != null)
				{
					Title = currentTransaction.Title;
				}
				else if (customTitle != null)
				{
					Title = customTitle;
				}

			}
			catch (Exception oex)
			{
				brarivanApp.handleException(oex);
			}
		}

		protected internal override void onResume()
		{
			base.onResume();
			brarivanApp.CurrentActivity = this;

			Intent intent = Intent;

			// Defaults to true; intents built by createTransaction set this extra to false.
			resumeRefresh = intent.getBooleanExtra("activity.resume.refresh", true);
			// Counts resumes and stores the count back in the intent, so the first resume yields 1
			// and each later resume a higher number.
			int resumeCounter = intent.getIntExtra("activity.resume.counter", 0) + 1;
			intent.putExtra("activity.resume.counter", resumeCounter);

			Transaction commTrans = brarivanApp.PresentationModel.getTransaction(intent.getLongExtra("activity.transaction.result.id", 0));
			// A result id in the intent is delivered only if that transaction is committed, then
			// removed from the model.
			if (commTrans != null && commTrans.Commited)
			{
				onTransactionResult(commTrans);
				brarivanApp.PresentationModel.removeTransaction(commTrans);
			}

			// On the first resume the activity has not yet launched anything. From the second
			// resume on, for example after returning from a child with counter 2, the started
			// transaction is reported unless it was just delivered above, and then dropped.
			if (resumeCounter > 1)
			{
				if (startedTransaction != null && commTrans != startedTransaction)
				{
					onTransactionResult(startedTransaction);
				}
				brarivanApp.PresentationModel.removeTransaction(startedTransaction);
				startedTransaction = null;
			}

			// Re-syncs the progress pane with the app-wide progress state each time the activity
			// comes back.
			onProgressPaneToggle(brarivanApp.ProgressState);

		}

		protected internal override void onPause()
		{
			clearReferences();
			base.onPause();
		}

		protected internal override void onDestroy()
		{

			// The started transaction is removed from the model here without a rollback, unlike in
			// clearTransactions.
			brarivanApp.PresentationModel.removeTransaction(startedTransaction);
			startedTransaction = null;

			dismissProgressPane();

			customTitle = null;
			currentTransaction = null;
			clearReferences();

			base.onDestroy();
		}

		private void dismissProgressPane()
		{
			try
			{
				onProgressPaneToggle(false);
			}
			catch (Exception oex)
			{
				brarivanApp.handleException(oex);
			}

		}

		public override void startActivity(Intent intent)
		{
			// Forwards the current open transaction id to the next activity unless the intent
			// already carries one, so a chain of screens shares one transaction.
			if (intent.getLongExtra("activity.transaction.id", 0) == 0 && currentTransaction != null && !currentTransaction.Commited)
			{
				intent.putExtra("activity.transaction.id", currentTransaction.Id);
			}

			// Animation is suppressed both by the intent flag and by overridePendingTransition(0,
			// 0) after the start.
			intent.addFlags(Intent.FLAG_ACTIVITY_NO_ANIMATION);
			base.startActivity(intent);
			overridePendingTransition(0, 0);
		}

		public override void onActivityResult(int requestCode, int resultCode, Intent intent)
		{
			base.onActivityResult(requestCode, resultCode, intent);
		}

		public override void finish()
		{
			Intent result = new Intent();
			// Every finish reports RESULT_OK with an empty result intent.
			setResult(Activity.RESULT_OK, result);

			base.finish();
			overridePendingTransition(0, 0);
		}

		/// <summary>
		/// Hides the progress pane, then shows the warning box with a generic message. Tapping the
		/// box hides it, and a long press replaces the text with msg. Returns false if the layout
		/// has no warning box or an exception occurs, true once the box is shown.
		/// </summary>
		public virtual bool handleError(string msg)
		{
			dismissProgressPane();

			try
			{
				Button tv = (Button) findViewById(com.selriro.brarivan.toolkit.R.id.activity_warning_msg_box);
				if (tv == null)
				{
					return false;
				}

				tv.TextRes = com.selriro.brarivan.toolkit.R.@string.warning_info_msg;
				tv.Visibility = android.view.View.VISIBLE;
				tv.OnClickListener = new OnClickListenerIfAnonymousInnerClassHelper(this, tv);

				tv.OnLongClickListener = new OnLongClickListenerIfAnonymousInnerClassHelper(this, msg, tv);

				return true;
			}
			catch (Exception ex)
			{
			}
			return false;
		}

		/// <summary>
		/// Tap handler for the warning box: hides the button.
		/// </summary>
		private class OnClickListenerIfAnonymousInnerClassHelper : android.view.View.OnClickListenerIf
		{
			private readonly DefaultBrarivanFragmentActivity<F, E> outerInstance;

			private Button tv;

			public OnClickListenerIfAnonymousInnerClassHelper(DefaultBrarivanFragmentActivity<F, E> outerInstance, Button tv)
			{
				this.outerInstance = outerInstance;
				this.tv = tv;
			}

			public virtual void onClick(android.view.View arg0)
			{
				tv.Visibility = android.view.View.GONE;
			}
		}

		/// <summary>
		/// Long-press handler for the warning box: shows the detailed message and consumes the
		/// event by returning true.
		/// </summary>
		private class OnLongClickListenerIfAnonymousInnerClassHelper : android.view.View.OnLongClickListenerIf
		{
			private readonly DefaultBrarivanFragmentActivity<F, E> outerInstance;

			private string msg;
			private Button tv;

			public OnLongClickListenerIfAnonymousInnerClassHelper(DefaultBrarivanFragmentActivity<F, E> outerInstance, string msg, Button tv)
			{
				this.outerInstance = outerInstance;
			   this.msg = msg;
				this.tv = tv;
			}

			public virtual bool onLongClick(android.view.View v)
			{
				tv.Text = msg;
				return true;
			}
		}

		public virtual Transaction CurrentTransaction
		{
			get
			{
				return currentTransaction;
			}
		}

		public virtual bool ResumeRefresh
		{
			get
			{
				return resumeRefresh;
			}
		}

		/// <summary>
		/// This callback method will be performed when a transaction has finished in the context of this activity.<br/>
		/// This method will be invoked by the {@link #onResume()}-callback.<br/>
		/// </summary>
		protected internal virtual void onTransactionResult(Transaction atrans)
		{
		}

		/// <summary>
		/// This method creates a new {@code Intent}, marking the commitment of the
		/// given {@code Transaction}.
		/// </summary>
		protected internal virtual Intent createTransactionResult(Transaction atrans)
		{
			// The result intent targets the transaction's caller; CLEAR_TOP brings that caller
			// back rather than stacking a new copy on top.
			Intent result = new Intent(this, atrans.Caller);
			result.putExtra("activity.transaction.result.id", atrans.Id);
			result.addFlags(Intent.FLAG_ACTIVITY_CLEAR_TOP);

			// Committed before returning, so the caller's onResume sees Commited as true and
			// passes it to onTransactionResult.
			atrans.commit();
			return result;
		}

		/// <summary>
		/// This method clears all running transactions in context of this activity.<br/>
		/// </summary>
		protected internal virtual void clearTransactions()
		{
			// Both transactions are rolled back as well as removed from the model, and the fields
			// are reset to null.
			if (currentTransaction != null)
			{
				currentTransaction.rollback();
				brarivanApp.PresentationModel.removeTransaction(currentTransaction);
				currentTransaction = null;
			}
			if (startedTransaction != null)
			{
				startedTransaction.rollback();
				brarivanApp.PresentationModel.removeTransaction(startedTransaction);
				startedTransaction = null;
			}
		}

		public virtual void startTransaction(Transaction atrans, Type clazz)
		{
			startActivity(createTransaction(atrans, clazz));
		}

		public virtual Intent createTransaction(Transaction atrans, Type clazz)
		{
			// Only one started transaction is kept; any earlier one is rolled back and discarded
			// before the new one is registered.
			if (startedTransaction != null)
			{
				startedTransaction.rollback();
				brarivanApp.PresentationModel.removeTransaction(startedTransaction);
				startedTransaction = null;
			}
			// The value returned by the model is used as the id extra that the target activity's
			// onCreate looks up with getTransaction.
			long startTime = brarivanApp.PresentationModel.startTransaction(atrans);
			startedTransaction = atrans;

			Intent result = new Intent(this, clazz);
			// Marks the target activity so its ResumeRefresh reports false.
			result.putExtra("activity.resume.refresh", false);
			result.putExtra("activity.transaction.id", startTime);
			return result;
		}

		public override void onSaveInstanceState(Bundle savedInstanceState)
		{
			brarivanApp.PresentationModel.onSaveInstanceState(savedInstanceState);
			// Only non-null values are written; missing keys are read back with the Bundle
			// defaults in onCreate.
			if (savedInstanceState != null)
			{
				if (currentTransaction != null)
				{
					savedInstanceState.putLong(INSTANCE_STATE_CURRENT_TRANSACTION, currentTransaction.Id);
				}
				if (startedTransaction != null)
				{
					savedInstanceState.putLong(INSTANCE_STATE_STARTED_TRANSACTION, startedTransaction.Id);
				}
				if (customTitle != null)
				{
					savedInstanceState.putString(INSTANCE_STATE_CUSTOM_TITLE, customTitle);
				}
			}
			base.onSaveInstanceState(savedInstanceState);
		}

		public virtual void onProgressPaneClicked(android.view.View v)
		{
		}

		/// <summary>
		/// The pane is active when visible is true or a subclass overrides ProgressActivity to
		/// return true. The switcher is flipped only when its current view disagrees: for example,
		/// with visible false and the progress container showing, showNext is called. Layouts
		/// without the switcher are left unchanged.
		/// </summary>
		public virtual void onProgressPaneToggle(bool visible)
		{
			ViewSwitcher switcher = (ViewSwitcher) findViewById(com.selriro.brarivan.toolkit.R.id.activity_progress_pane_switcher);
			android.view.View progress = findViewById(com.selriro.brarivan.toolkit.R.id.activity_progress_pane_container);

			if (switcher == null)
			{
				return;
			}
			android.view.View domain = switcher.CurrentView;

			Boolean active = visible || ProgressActivity;
			if (active)
			{
				if (domain != progress)
				{
					switcher.showPrevious();
				}
			} else
			{
				if (domain == progress)
				{
					switcher.showNext();
				}
			}
		}

		/// <summary>
		/// Subclasses return true to keep the progress pane shown regardless of the requested
		/// state.
		/// </summary>
		public virtual bool ProgressActivity
		{
			get
			{
				return false;
			}
		}

		public virtual long getProgressOffDelay()
		{
			return 0;
		}

	}


}
