/*
 * Fills the BST search model from an order query result broadcast and notifies an observer.
 * onReceive0 reports errors and, on success, queues a runnable through invokeLater; on failure or
 * exception onReceive queues a bare notification instead. The runnable loads the result only while
 * the model is empty, so an already filled model is kept, and its finally block notifies either
 * way. Notification prefers the constructor callback and falls back to the current activity when
 * it implements BSTRefreshObserver.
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


	public class BSTRefreshServiceBroadcastReceiver:BroadcastReceiver
	{
		private readonly FoodApp brarivanApp;
		private readonly BSTRefreshObserver callback;

		public BSTRefreshServiceBroadcastReceiver(FoodApp brarivanApp, BSTRefreshObserver callback)
		{
			this.brarivanApp = brarivanApp;
			this.callback = callback;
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
			private readonly BSTRefreshServiceBroadcastReceiver outerInstance;

			public RunnableAnonymousInnerClassHelper(BSTRefreshServiceBroadcastReceiver outerInstance)
			{
				this.outerInstance = outerInstance;
			}

			public virtual void run()
			{
				outerInstance.onNotifyBSTChanged();
			}
		}

		private void onNotifyBSTChanged()
		{
			if (callback != null)
			{
				callback.onNotifyBSTChanged();
				return;
			}
			BrarivanActivity currentActivity = brarivanApp.CurrentActivity;
			if (currentActivity != null && currentActivity is BSTRefreshObserver)
			{
				((BSTRefreshObserver)currentActivity).onNotifyBSTChanged();
				return;
			}
		}

		public virtual bool onReceive0(Context context, Intent intent)
		{
			string info = intent.getStringExtra("order.query.result.info");
			// A missing iserror extra defaults to true; a null result array still counts as
			// success here and reaches the runnable.
			bool iserror = intent.getBooleanExtra("order.query.result.iserror", true);
			Parcelable[] bstresult = intent.getParcelableArrayExtra("order.query.result");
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
			brarivanApp.invokeLater(new RunnableAnonymousInnerClassHelper2(this, bstresult));
			return true;
		}

		private class RunnableAnonymousInnerClassHelper2:Runnable
		{
			private readonly BSTRefreshServiceBroadcastReceiver outerInstance;

			private Parcelable[] bstresult;

			public RunnableAnonymousInnerClassHelper2(BSTRefreshServiceBroadcastReceiver outerInstance, Parcelable[] bstresult)
			{
				this.outerInstance = outerInstance;
				this.bstresult = bstresult;
			}

			public virtual void run()
			{
				try
				{
					BSTSearchModel searchModel = outerInstance.brarivanApp.PresentationModel.BSTSearchModel;
					if (searchModel.size() > 0)
					{
						// Returning inside try still runs the finally block, so observers are
						// notified even though nothing was loaded.
						return;
					}
					searchModel.clear();
					if (bstresult != null)
					{
						foreach (Parcelable item in bstresult)
						{
							// Each item is cast to BST; a non-BST item throws, leaving the items
							// added so far without notifyDataHasChanged, and the exception goes to
							// handleException.
							searchModel.add((BST) item, false);
						}
					}
					// Raised once after the whole batch, including when a null result left the
					// model empty.
					searchModel.notifyDataHasChanged();
				}
				catch (Exception exc)
				{
					outerInstance.brarivanApp.handleException(exc);
				}
				finally
				{
					outerInstance.onNotifyBSTChanged();
				}
			}
		}
	}
}
