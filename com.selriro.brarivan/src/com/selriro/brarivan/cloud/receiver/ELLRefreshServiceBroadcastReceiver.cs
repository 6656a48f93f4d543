/*
 * Fills the presentation model's ELL search model from an ELL refresh result broadcast and
 * notifies an observer. onReceive runs onReceive0, which reads the order query extras and reports
 * errors. Unless the error flag is set, onReceive0 queues a runnable through invokeLater that
 * loads the returned LIF elements into the model; on error or exception onReceive queues a plain
 * notification instead. Notification goes to the explicit callback or, when there is none, to the
 * current activity if it observes ELL refreshes.
 */
using System;
using android.content;

namespace com.selriro.brarivan.cloud.receiver
{

	using BrarivanActivity = com.selriro.brarivan.app.common.BrarivanActivity;
	using LIF = com.selriro.brarivan.cloud.beans.LIF;
	using FoodApp = com.selriro.brarivan.cloud.app.FoodApp;
	using ELLSearchModel = com.selriro.brarivan.cloud.lists.ELLSearchModel;
	using RunnableIf = com.selriro.brarivan.j2pcl.lang.Runnable;
	using Parcelable = android.os.Parcelable;

	/// <summary>
	/// Inform the activities when the brarivan has got (changed=>fired) an INTENT_RESPONSE_ACTION_ELL_REFRESH (refresh) broadcast
	/// 
	/// Receives the response for <tt>ELLRefreshRequest</tt>
	/// </summary>
	public class ELLRefreshServiceBroadcastReceiver : BroadcastReceiver
	{

		private readonly FoodApp brarivanApp;
		private readonly ELLRefreshObserver callback;

		public ELLRefreshServiceBroadcastReceiver(FoodApp brarivanApp, ELLRefreshObserver callback)
		{
			this.brarivanApp = brarivanApp;
			this.callback = callback;
		}

		public override void onReceive(Context context, Intent intent)
		{
			bool letNotifyOccure = false;
			try
			{
				letNotifyOccure = onReceive0(context, intent);
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
			finally
			{
				if (!letNotifyOccure)
				{
					brarivanApp.invokeLater(new RunnableAnonymousInnerClassHelper(this));
				}
			}
		}

		private void onNotifyELLChanged()
		{
			if (callback != null)
			{
				callback.onNotifyELLChanged();
				return;
			}
			BrarivanActivity activity = brarivanApp.CurrentActivity;
			if (activity != null && activity is ELLRefreshObserver)
			{
				((ELLRefreshObserver) activity).onNotifyELLChanged();
				return;
			}
		}

		public virtual bool onReceive0(Context context, Intent intent)
		{
			string infoMessage = intent.getStringExtra("order.query.result.info");
			bool isError = intent.getBooleanExtra("order.query.result.iserror", true);
			Parcelable[] ellresult = intent.getParcelableArrayExtra("order.query.result");
			// The exception is read under the order service key, unlike the other extras, which
			// use order query keys.
			Exception exceptionOccured = intent.getSerializableExtra("order.service.result.exception");
			if (isError)
			{
				if (infoMessage != null || exceptionOccured != null)
				{
					if (exceptionOccured != null)
					{
						brarivanApp.handleException(exceptionOccured);
					}
					else
					{
						brarivanApp.handleException(new Exception(infoMessage));
					}
				}
			}
			// A null or empty result is not rejected here; the runnable copes with a null array.
			if (isError)
			{
				return false;
			}
			brarivanApp.invokeLater(new RunnableAnonymousInnerClassHelper2(this, ellresult));
			return true;
		}

		private class RunnableAnonymousInnerClassHelper : RunnableIf
		{
			private readonly ELLRefreshServiceBroadcastReceiver outerInstance;

			public RunnableAnonymousInnerClassHelper(ELLRefreshServiceBroadcastReceiver outerInstance)
			{
				this.outerInstance = outerInstance;
			}

			public virtual void run()
			{
				outerInstance.onNotifyELLChanged();
			}
		}

		private class RunnableAnonymousInnerClassHelper2 : RunnableIf
		{
			private readonly ELLRefreshServiceBroadcastReceiver outerInstance;

			private Parcelable[] ellresult;

			public RunnableAnonymousInnerClassHelper2(ELLRefreshServiceBroadcastReceiver outerInstance, Parcelable[] ellresult)
			{
				this.outerInstance = outerInstance;
				this.ellresult = ellresult;
			}

			public virtual void run()
			{
				try
				{
					ELLSearchModel ellModel = outerInstance.brarivanApp.PresentationModel.ELLSearchModel;
					// A model that already holds entries is kept as it is and the result is
					// dropped; the finally block still notifies.
					if (ellModel.size() > 0)
					{
						return;
					}
					ellModel.clear();
					if (ellresult != null)
					{
						// Each element is cast to LIF. A non-LIF element ends the loop with the
						// model partly filled, and its exception goes to handleException.
						foreach (Parcelable lifInResult in ellresult)
						{
							ellModel.add((LIF) lifInResult, false);
						}
					}
					// Also reached when the result is null, in which case the model is left empty.
					ellModel.notifyDataHasChanged();
				}
				catch (Exception e)
				{
					outerInstance.brarivanApp.handleException(e);
				}
				finally
				{
					outerInstance.onNotifyELLChanged();
				}
			}
		}

	}

}
