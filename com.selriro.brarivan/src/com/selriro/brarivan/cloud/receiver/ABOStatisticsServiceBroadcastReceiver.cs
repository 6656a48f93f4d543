using System;

using android.content;
using android.os;

using com.selriro.brarivan.app.common;
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.j2pcl.lang;

namespace com.selriro.brarivan.cloud.receiver
{


	public class ABOStatisticsServiceBroadcastReceiver:BroadcastReceiver
	{
		private readonly FoodApp brarivanApp;
		private readonly ABOStatisticsObserver callback;
		/// <summary>
		/// Passed unchanged to isRefreshABOStatisticsRequired on every notification.
		/// </summary>
		private readonly bool updateRefreshRequired;

		public ABOStatisticsServiceBroadcastReceiver(FoodApp brarivanApp, ABOStatisticsObserver callback, bool updateRefreshRequired)
		{
			this.brarivanApp = brarivanApp;
			this.callback = callback;
			this.updateRefreshRequired = updateRefreshRequired;
		}

		public override void onReceive(Context context, Intent intent)
		{
			bool isnotified = false;
			try
			{
				isnotified = onReceive0(context, intent);
			}
			catch (Exception exc)
			{
				brarivanApp.handleException(exc);
			}
			finally
			{
				if (!isnotified)
				{
					brarivanApp.invokeLater(new RunnableAnonymousInnerClassHelper(this));
				}
			}
		}

		private class RunnableAnonymousInnerClassHelper:Runnable
		{
			private readonly ABOStatisticsServiceBroadcastReceiver outerInstance;

			public RunnableAnonymousInnerClassHelper(ABOStatisticsServiceBroadcastReceiver outerInstance)
			{
				this.outerInstance = outerInstance;
			}

			public virtual void run()
			{
				outerInstance.onNotifyABOStatisticsChanged();
			}
		}

		/// <summary>
		/// Before any observer runs, isRefreshABOStatisticsRequired is given the constructor's
		/// updateRefreshRequired flag and the statistics currently held, on the failure path as
		/// well as after an update. The callback wins over the current activity; without either,
		/// only that call happens.
		/// </summary>
		private void onNotifyABOStatisticsChanged()
		{
			brarivanApp.PresentationModel.isRefreshABOStatisticsRequired(updateRefreshRequired, brarivanApp.PresentationModel.ABOStatistics);

			if (callback != null)
			{
				callback.onNotifyABOStatisticsChanged();
				return;
			}
			BrarivanActivity currentActivity = brarivanApp.CurrentActivity;
			if (currentActivity != null && currentActivity is ABOStatisticsObserver)
			{
				((ABOStatisticsObserver)currentActivity).onNotifyABOStatisticsChanged();
				return;
			}
		}

		public virtual bool onReceive0(Context context, Intent intent)
		{
			string info = intent.getStringExtra("report.service.result.info");
			// A missing iserror extra defaults to true. These keys use the report prefix, unlike
			// the order prefix read by the ABO receivers.
			bool iserror = intent.getBooleanExtra("report.service.result.iserror", true);
			Parcelable[] abostatistics = intent.getParcelableArrayExtra("report.service.result");
			Exception except = (Exception) intent.getSerializableExtra("report.service.result.exception");
			string footnote = intent.getStringExtra("report.service.result.footnote");

			if (footnote != null)
			{
				brarivanApp.PresentationModel.ReportCopyRight = footnote;
				brarivanApp.showReportCopyright();
			}

			// unconditional statistics for exceptions
			if (iserror)
			{
				if (info != null || except != null)
				{
					if (except != null)
					{
						brarivanApp.handleException(except);
					}
					else
					{
						brarivanApp.handleException(new Exception(info));
					}
				}
			}
			if (iserror)
			{
				return false;
			}
			if (abostatistics == null || abostatistics.Length == 0)
			{
				return false;
			}

			brarivanApp.invokeLater(new RunnableAnonymousInnerClassHelper2(this, abostatistics));
			return true;
		}

		private class RunnableAnonymousInnerClassHelper2:Runnable
		{
			private readonly ABOStatisticsServiceBroadcastReceiver outerInstance;

			private Parcelable[] abostatistics;

			public RunnableAnonymousInnerClassHelper2(ABOStatisticsServiceBroadcastReceiver outerInstance, Parcelable[] abostatistics)
			{
				this.outerInstance = outerInstance;
				this.abostatistics = abostatistics;
			}

			public virtual void run()
			{
				try
				{
					// Only the first element is used; further elements are ignored, and a null
					// first element leaves the previously stored statistics in place while still
					// notifying.
					if (abostatistics[0] != null)
					{
						outerInstance.brarivanApp.PresentationModel.ABOStatistics = (ABOStatistics) abostatistics[0];
					}
				}
				catch (Exception exc)
				{
					outerInstance.brarivanApp.handleException(exc);
				}
				finally
				{
					outerInstance.onNotifyABOStatisticsChanged();
				}
			}
		}
	}
}
