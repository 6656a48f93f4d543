/*
 * Attaches LIF data from an LKD result broadcast to the articles of a search model and to the LIFs
 * of the presentation model's ELL search model, then notifies an observer. onReceive runs
 * onReceive0, which publishes any report footnote and reports errors. For a successful, non-empty
 * result, onReceive0 queues a runnable through invokeLater that does the attaching; on any other
 * outcome onReceive queues a notification with success false. Each notification first records the
 * outcome and the syncLocalDBModel flag in the presentation model. It then informs the explicit
 * callback or, failing that, the current activity if it observes LKD results.
 */
using System;
using android.content;

namespace com.selriro.brarivan.cloud.receiver
{

	using BrarivanActivity = com.selriro.brarivan.app.common.BrarivanActivity;
	using LIF = com.selriro.brarivan.cloud.beans.LIF;
	using BrarivanArticle = com.selriro.brarivan.cloud.beans.BrarivanArticle;
	using BrarivanDataBeanIf = com.selriro.brarivan.cloud.beans.BrarivanDataBeanIf;
	using WST = com.selriro.brarivan.cloud.beans.WST;
	using FoodApp = com.selriro.brarivan.cloud.app.FoodApp;
	using RunnableIf = com.selriro.brarivan.j2pcl.lang.Runnable;
	using Parcelable = android.os.Parcelable;

	/// <summary>
	/// Inform the activities when the brarivan has got (changed=>fired) the BroadcastIntent of INTENT_RESPONSE_ACTION_LKD (financial)
	/// </summary>
	public class LKDServiceBroadcastReceiver<E,F> : BroadcastReceiver where E : com.selriro.brarivan.cloud.beans.BrarivanDataBeanIf where F : com.selriro.brarivan.cloud.beans.BrarivanDataBeanIf
	{

		private readonly FoodApp brarivanApp;
		private readonly LKDObserver callback;
		private readonly com.selriro.brarivan.cloud.lists.SearchModelIf<E, F> articleList;
		/// <summary>
		/// Forwarded with the outcome to setLKDServiceBroadcastReceived on every notification.
		/// </summary>
		private readonly bool syncLocalDBModel;
		private readonly string LOGTAG = "LKDServiceBroadcastReceiver";

		public LKDServiceBroadcastReceiver(FoodApp brarivanApp, LKDObserver callback, com.selriro.brarivan.cloud.lists.SearchModelIf<E, F> articleList, bool syncLocalDBModel)
		{
			this.brarivanApp = brarivanApp;
			this.callback = callback;
			this.articleList = articleList;
			this.syncLocalDBModel = syncLocalDBModel;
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
					// letNotifyOccure is always false inside this branch, so the queued
					// notification reports failure.
					brarivanApp.invokeLater(new RunnableAnonymousInnerClassHelper(this, letNotifyOccure));
				}
			}
		}

		private void onNotifyLKDChanged(bool success)
		{
			brarivanApp.PresentationModel.setLKDServiceBroadcastReceived(success, syncLocalDBModel);
			if (callback != null)
			{
				callback.onNotifyLKDChanged();
				return;
			}
			BrarivanActivity activity = brarivanApp.CurrentActivity;
			if (activity != null && activity is LKDObserver)
			{
				((LKDObserver) activity).onNotifyLKDChanged();
				return;
			}
		}

		public virtual bool onReceive0(Context context, Intent intent)
		{
			string infoMessage = intent.getStringExtra("report.service.result.info");
			// A missing flag defaults to true, so an intent without it is treated as an error.
			bool isError = intent.getBooleanExtra("report.service.result.iserror", true);
			Parcelable[] lifs = intent.getParcelableArrayExtra("report.service.result");
			Exception exceptionOccured = intent.getSerializableExtra("report.service.result.exception");
			string footnote = intent.getStringExtra("report.service.result.footnote");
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
			if (lifs == null || lifs.Length == 0)
			{
				return false;
			}
			brarivanApp.invokeLater(new RunnableAnonymousInnerClassHelper2(this, lifs));
			return true;
		}

		private class RunnableAnonymousInnerClassHelper : RunnableIf
		{
			private readonly LKDServiceBroadcastReceiver<E, F> outerInstance;

			private readonly bool success;

			public RunnableAnonymousInnerClassHelper(LKDServiceBroadcastReceiver<E, F> outerInstance, bool success)
			{
				this.outerInstance = outerInstance;
				this.success = success;
			}

			public virtual void run()
			{
				outerInstance.onNotifyLKDChanged(success);
			}
		}

		private class RunnableAnonymousInnerClassHelper2 : RunnableIf
		{
			private readonly LKDServiceBroadcastReceiver<E, F> outerInstance;

			private Parcelable[] lifs;

			public RunnableAnonymousInnerClassHelper2(LKDServiceBroadcastReceiver<E, F> outerInstance, Parcelable[] lifs)
			{
				this.outerInstance = outerInstance;
				this.lifs = lifs;
			}

			public virtual void run()
			{
				// Stays false unless both loops finish. An exception, such as from an article that
				// is not a BrarivanArticle or an element that is not a LIF, leaves it false.
				bool success = false;
				try
				{
					foreach (E article in outerInstance.articleList.List)
					{
						WST wstInArticle = ((BrarivanArticle)(object) article).WST0;
						// Articles whose WST already has a LIF are skipped, so this pass never
						// replaces an existing LIF.
						if (wstInArticle != null && wstInArticle.LIF == null)
						{
							for (int i = 0; i < lifs.Length; i++)
							{
								LIF lifInResult = (LIF) lifs[i];
								if (lifInResult != null && wstInArticle.lifId.Equals(lifInResult.id))
								{
									// Example: take a result LIF with id 7 and LKDs [a, b], and a
									// WST with lifId 7. The WST gets the LIF.instance for id 7
									// over the ELL list, now carrying [a, b]. The break keeps only
									// the first match.
									LIF lifInLif = LIF.instance(lifInResult.id, outerInstance.brarivanApp.PresentationModel.ELLSearchModel.List);
									lifInLif.LKDs = lifInResult.LKDs;
									wstInArticle.LIF = lifInLif;
									break;
								}
							}
						}
					}
					// Separately from the articles, every LIF in the ELL model with a matching id
					// takes the LKDs of the first matching result entry.
					foreach (LIF lifInModel in outerInstance.brarivanApp.PresentationModel.ELLSearchModel.List)
					{
						for (int i = 0; i < lifs.Length; i++)
						{
							LIF lifInResult = (LIF) lifs[i];
							if (lifInResult != null && lifInModel.id.Equals(lifInResult.id))
							{
								lifInModel.LKDs = lifInResult.LKDs;
								break;
							}
						}
					}
					success = true;
				}
				catch (Exception e)
				{
					outerInstance.brarivanApp.handleException(e);
				}
				finally
				{
					outerInstance.onNotifyLKDChanged(success);
				}
			}
		}
	}

}
