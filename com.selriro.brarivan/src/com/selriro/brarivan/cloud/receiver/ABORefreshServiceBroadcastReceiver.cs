/*
 * Turns an ABO refresh result broadcast into a rebuilt ABO search model and a change notification.
 * onReceive reads the result through onReceive0, which reports any error. On success it queues a
 * runnable through invokeLater that refills PresentationModel.ABOSearchModel and records the
 * smallest ABO age. When onReceive0 returns false or throws, onReceive queues a plain notification
 * instead, so the observer hears back on failure too. Notification goes to the constructor
 * callback when one was given, otherwise to the current activity if it implements
 * ABORefreshObserver.
 */
using System;

using android.content;
using android.os;

using com.selriro.brarivan.app.common;
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.lists;
using com.selriro.brarivan.j2pcl.lang;

namespace com.selriro.brarivan.cloud.receiver
{


	public class ABORefreshServiceBroadcastReceiver:BroadcastReceiver
	{
		private readonly FoodApp brarivanApp;
		private readonly ABORefreshObserver callback;

		public ABORefreshServiceBroadcastReceiver(FoodApp brarivanApp, ABORefreshObserver callback)
		{
			this.brarivanApp = brarivanApp;
			this.callback = callback;
		}

		/// <summary>
		/// isnotified is true only when onReceive0 handed the result to the refill runnable, whose
		/// finally block notifies; every other outcome, including an exception, falls back to the
		/// runnable queued here.
		/// </summary>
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
			private readonly ABORefreshServiceBroadcastReceiver outerInstance;

			public RunnableAnonymousInnerClassHelper(ABORefreshServiceBroadcastReceiver outerInstance)
			{
				this.outerInstance = outerInstance;
			}

			public virtual void run()
			{
				outerInstance.onNotifyABOChanged();
			}
		}

		/// <summary>
		/// The explicit callback wins; if it is null and the current activity is not an
		/// ABORefreshObserver, nobody is notified.
		/// </summary>
		private void onNotifyABOChanged()
		{
			if (callback != null)
			{
				callback.onNotifyABOChanged();
				return;
			}
			BrarivanActivity currentActivity = brarivanApp.CurrentActivity;
			if (currentActivity != null && currentActivity is ABORefreshObserver)
			{
				((ABORefreshObserver)currentActivity).onNotifyABOChanged();
				return;
			}
		}

		public virtual bool onReceive0(Context context, Intent intent)
		{
			string info = intent.getStringExtra("order.query.result.info");
			// A missing iserror extra defaults to true, so a broadcast without it is treated as a
			// failure. An error with neither info nor exception is not reported, only answered
			// with the fallback notification.
			bool iserror = intent.getBooleanExtra("order.query.result.iserror", true);
			Parcelable[] aboresult = intent.getParcelableArrayExtra("order.query.result");
			Exception except = (Exception) intent.getSerializableExtra("order.service.result.exception");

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
			brarivanApp.invokeLater(new RunnableAnonymousInnerClassHelper2(this, aboresult));
			return true;
		}

		private class RunnableAnonymousInnerClassHelper2:Runnable
		{
			private readonly ABORefreshServiceBroadcastReceiver outerInstance;

			private Parcelable[] aboresult;

			public RunnableAnonymousInnerClassHelper2(ABORefreshServiceBroadcastReceiver outerInstance, Parcelable[] aboresult)
			{
				this.outerInstance = outerInstance;
				this.aboresult = aboresult;
			}

			public virtual void run()
			{
				try
				{
					ABOSearchModel searchModel = outerInstance.brarivanApp.PresentationModel.ABOSearchModel;
					searchModel.clear();

					// Starting from the current time means an empty or null result stores now;
					// with ABO ages 5000 and 2000 the stored value is 2000.
					long minABOAge = DateTimeHelperClass.CurrentUnixTimeMillis();
					if (aboresult != null)
					{
						foreach (Parcelable item in aboresult)
						{
							searchModel.add((ABO) item, false);

							minABOAge = System.Math.Min(((ABO) item).ageInMillis, minABOAge);
						}
					}
					searchModel.notifyDataHasChanged();
					outerInstance.brarivanApp.PresentationModel.MinIngredientsUpdatedAge = minABOAge;
				}
				catch (Exception exc)
				{
					outerInstance.brarivanApp.handleException(exc);
				}
				finally
				{
					outerInstance.onNotifyABOChanged();
				}
			}
		}
	}
}
