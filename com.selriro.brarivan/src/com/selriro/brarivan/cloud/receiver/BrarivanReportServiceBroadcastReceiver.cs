/*
 * Turns a report-service result broadcast into an observer notification carrying a ReportQUERY.
 * onReceive delegates to onReceive0, which reports any error carried by the intent. For a
 * successful, non-empty result, onReceive0 queues a runnable through invokeLater that hands the
 * first result element to the observer. When onReceive0 returns false or throws, onReceive queues
 * a different runnable that notifies with a null query, so a failed or empty broadcast still
 * reaches the observer.
 */
using System;
using android.content;

namespace com.selriro.brarivan.cloud.receiver
{

	using ReportQUERY = com.selriro.brarivan.cloud.beans.ReportQUERY;
	using FoodApp = com.selriro.brarivan.cloud.app.FoodApp;
	using RunnableIf = com.selriro.brarivan.j2pcl.lang.Runnable;
	using Parcelable = android.os.Parcelable;

	/// <summary>
	/// Inform the activities when the statistics are refreshed
	/// </summary>
	public class BrarivanReportServiceBroadcastReceiver : BroadcastReceiver
	{

		private readonly FoodApp brarivanApp;
		/// <summary>
		/// May be null; notifications are then dropped.
		/// </summary>
		private readonly BrarivanReportObserver callback;

		public BrarivanReportServiceBroadcastReceiver(FoodApp brarivanApp, BrarivanReportObserver callback)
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
				// False here covers three cases: the error flag, an empty result and an exception
				// from onReceive0. In each of them the observer gets a null query.
				if (!letNotifyOccure)
				{
					brarivanApp.invokeLater(new RunnableAnonymousInnerClassHelper(this));
				}
			}
		}

		private void onNotifyReportPeriodEntitiesChanged(ReportQUERY aquery)
		{
			if (callback != null)
			{
				callback.onNotifyReportPeriodEntitiesChanged(aquery);
				return;
			}
		}

		/// <summary>
		/// Returns true only when it has queued the result runnable itself; false tells onReceive
		/// to queue the null notification.
		/// </summary>
		public virtual bool onReceive0(Context context, Intent intent)
		{
			string infoMessage = intent.getStringExtra("report.service.result.info");
			// A missing flag defaults to true, so an intent without it counts as an error.
			bool isError = intent.getBooleanExtra("report.service.result.iserror", true);
			Parcelable[] _result = intent.getParcelableArrayExtra("report.service.result");
			Exception exceptionOccured = intent.getSerializableExtra("report.service.result.exception");
			if (isError)
			{
				// An error that carries neither a message nor an exception is not reported, but it
				// still returns false below.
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
			if (isError)
			{
				return false;
			}
			if (_result == null || _result.Length == 0)
			{
				return false;
			}
			brarivanApp.invokeLater(new RunnableAnonymousInnerClassHelper2(this, _result));
			return true;
		}

		private class RunnableAnonymousInnerClassHelper : RunnableIf
		{
			private readonly BrarivanReportServiceBroadcastReceiver outerInstance;

			public RunnableAnonymousInnerClassHelper(BrarivanReportServiceBroadcastReceiver outerInstance)
			{
				this.outerInstance = outerInstance;
			}

			public virtual void run()
			{
				outerInstance.onNotifyReportPeriodEntitiesChanged(null);
			}
		}

		private class RunnableAnonymousInnerClassHelper2 : RunnableIf
		{
			private readonly BrarivanReportServiceBroadcastReceiver outerInstance;

			private Parcelable[] _result;

			public RunnableAnonymousInnerClassHelper2(BrarivanReportServiceBroadcastReceiver outerInstance, Parcelable[] aresult)
			{
				this.outerInstance = outerInstance;
				this._result = aresult;
			}

			public virtual void run()
			{
				try
				{
					return;
				}
				catch (Exception e)
				{
					outerInstance.brarivanApp.handleException(e);
				}
				finally
				{
					// Runs after the return in the try block, so the first result element, cast to
					// ReportQUERY, is what reaches the observer.
					outerInstance.onNotifyReportPeriodEntitiesChanged((ReportQUERY) _result[0]);
				}
			}
		}

	}

}
