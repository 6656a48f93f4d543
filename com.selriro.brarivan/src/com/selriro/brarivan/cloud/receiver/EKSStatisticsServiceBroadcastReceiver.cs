/*
 * Applies an EKS statistics result broadcast to the presentation model and notifies an observer.
 * onReceive runs onReceive0, which first publishes any report footnote and then reports errors. On
 * success with a non-empty result, onReceive0 queues a runnable via invokeLater that stores the
 * first element as the model's EKSStatistics; otherwise onReceive queues a plain notification.
 * Every notification goes through onNotifyEKSStatisticsChanged, which first calls
 * isRefreshEKSStatisticsRequired and then informs the explicit callback or, failing that, the
 * current activity if it observes EKS statistics.
 */
using System;
using android.content;

namespace com.selriro.brarivan.cloud.receiver
{

	using BrarivanActivity = com.selriro.brarivan.app.common.BrarivanActivity;
	using EKSStatistics = com.selriro.brarivan.cloud.beans.EKSStatistics;
	using FoodApp = com.selriro.brarivan.cloud.app.FoodApp;
	using RunnableIf = com.selriro.brarivan.j2pcl.lang.Runnable;
	using Parcelable = android.os.Parcelable;

	/// <summary>
	/// Inform the activities when the statistics are refreshed
	/// </summary>
	public class EKSStatisticsServiceBroadcastReceiver : BroadcastReceiver
	{

		private readonly FoodApp brarivanApp;
		private readonly EKSStatisticsObserver callback;
		/// <summary>
		/// Passed, together with the current statistics, to isRefreshEKSStatisticsRequired on each
		/// notification.
		/// </summary>
		private readonly bool updateRefreshRequired;

		public EKSStatisticsServiceBroadcastReceiver(FoodApp brarivanApp, EKSStatisticsObserver callback, bool updateRefreshRequired)
		{
			this.brarivanApp = brarivanApp;
			this.callback = callback;
			this.updateRefreshRequired = updateRefreshRequired;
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

		private void onNotifyEKSStatisticsChanged()
		{
			// Called on every notification, whether the broadcast succeeded or not.
			brarivanApp.PresentationModel.isRefreshEKSStatisticsRequired(updateRefreshRequired, brarivanApp.PresentationModel.EKSStatistics);
			// An explicit callback takes precedence; the current activity is only asked when none
			// was given.
			if (callback != null)
			{
				callback.onNotifyEKSStatisticsChanged();
				return;
			}
			BrarivanActivity activity = brarivanApp.CurrentActivity;
			if (activity != null && activity is EKSStatisticsObserver)
			{
				((EKSStatisticsObserver) activity).onNotifyEKSStatisticsChanged();
				return;
			}
		}

		public virtual bool onReceive0(Context context, Intent intent)
		{
			string infoMessage = intent.getStringExtra("report.service.result.info");
			// A missing flag defaults to true, so an intent without it is treated as an error.
			bool isError = intent.getBooleanExtra("report.service.result.iserror", true);
			Parcelable[] eksstatisticsAsBytes = intent.getParcelableArrayExtra("report.service.result");
			Exception exceptionOccured = intent.getSerializableExtra("report.service.result.exception");
			string footnote = intent.getStringExtra("report.service.result.footnote");
			// The footnote is applied before the error check, so it is shown even for a failed
			// result.
			if (footnote != null)
			{
				brarivanApp.PresentationModel.ReportCopyRight = footnote;
				brarivanApp.showReportCopyright();
			}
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
			if (isError)
			{
				return false;
			}
			if (eksstatisticsAsBytes == null || eksstatisticsAsBytes.Length == 0)
			{
				return false;
			}
			brarivanApp.invokeLater(new RunnableAnonymousInnerClassHelper2(this, eksstatisticsAsBytes));
			return true;
		}

		private class RunnableAnonymousInnerClassHelper : RunnableIf
		{
			private readonly EKSStatisticsServiceBroadcastReceiver outerInstance;

			public RunnableAnonymousInnerClassHelper(EKSStatisticsServiceBroadcastReceiver outerInstance)
			{
				this.outerInstance = outerInstance;
			}

			public virtual void run()
			{
				outerInstance.onNotifyEKSStatisticsChanged();
			}
		}

		private class RunnableAnonymousInnerClassHelper2 : RunnableIf
		{
			private readonly EKSStatisticsServiceBroadcastReceiver outerInstance;

			private Parcelable[] eksstatistics;

			public RunnableAnonymousInnerClassHelper2(EKSStatisticsServiceBroadcastReceiver outerInstance, Parcelable[] eksstatistics)
			{
				this.outerInstance = outerInstance;
				this.eksstatistics = eksstatistics;
			}

			public virtual void run()
			{
				try
				{
					// A null first element leaves the previous statistics in the model; the
					// finally block still notifies.
					if (eksstatistics[0] != null)
					{
						outerInstance.brarivanApp.PresentationModel.EKSStatistics = (EKSStatistics) eksstatistics[0];
					}
				}
				catch (Exception e)
				{
					outerInstance.brarivanApp.handleException(e);
				}
				finally
				{
					outerInstance.onNotifyEKSStatisticsChanged();
				}
			}
		}

	}

}
