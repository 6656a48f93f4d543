/*
 * Merges ABO results from a broadcast into the articles of a given search model and into the app's
 * ABO search model, then notifies the constructor callback. onReceive0 reports errors and hands a
 * non-empty result to a runnable queued through invokeLater. An error, a null or empty array, or
 * an exception makes onReceive queue a bare notification instead. The runnable updates articles
 * whose ABO is missing or not yet checked and adds every ABO the ABO search model does not yet
 * hold. It notifies in its finally block even if the merge fails midway, and there is no fallback
 * to the current activity.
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


	public class ABOServiceBroadcastReceiver<E, F>:BroadcastReceiver where E:com.selriro.brarivan.cloud.beans.BrarivanDataBeanIf where F:com.selriro.brarivan.cloud.beans.BrarivanDataBeanIf
	{
		private readonly FoodApp brarivanApp;
		private readonly ABOObserver callback;
		private readonly SearchModelIf<E, F> articleList;

		public ABOServiceBroadcastReceiver(FoodApp brarivanApp, ABOObserver callback, SearchModelIf<E, F> articleList)
		{
			this.brarivanApp = brarivanApp;
			this.callback = callback;
			this.articleList = articleList;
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
			private readonly ABOServiceBroadcastReceiver<E, F> outerInstance;

			public RunnableAnonymousInnerClassHelper(ABOServiceBroadcastReceiver<E, F> outerInstance)
			{
				this.outerInstance = outerInstance;
			}

			public virtual void run()
			{
				outerInstance.onNotifyABOChanged();
			}
		}

		private void onNotifyABOChanged()
		{
			if (callback != null)
			{
				callback.onNotifyABOChanged();
				return;
			}
		}

		public virtual bool onReceive0(Context context, Intent intent)
		{
			string info = intent.getStringExtra("order.query.result.info");
			bool iserror = intent.getBooleanExtra("order.query.result.iserror", true);
			Parcelable[] abos = intent.getParcelableArrayExtra("order.query.result");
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
			// An empty result counts as not notified, so the articles and search models stay
			// untouched and only the fallback notification runs.
			if (abos == null || abos.Length == 0)
			{
				return false;
			}
			brarivanApp.invokeLater(new RunnableAnonymousInnerClassHelper2(this, abos));
			return true;
		}

		private class RunnableAnonymousInnerClassHelper2:Runnable
		{
			private readonly ABOServiceBroadcastReceiver<E, F> outerInstance;

			private Parcelable[] abos;

			public RunnableAnonymousInnerClassHelper2(ABOServiceBroadcastReceiver<E, F> outerInstance, Parcelable[] abos)
			{
				this.outerInstance = outerInstance;
				this.abos = abos;
			}

			public virtual void run()
			{
				try
				{
					foreach (E item in outerInstance.articleList.List)
					{
						// Every list item is cast to BrarivanArticle; an item of another type
						// throws, ends the merge and is reported, leaving earlier articles already
						// updated.
						BrarivanArticle article = (BrarivanArticle) item;
						if (article != null)
						{
							if (article.ABO0 == null || article.ABO0.NotYetChecked)
							{
								for (int i = 0; i < abos.Length; i++)
								{
									ABO abo = (ABO) abos[i];
									// Matching compares the ABO id's plain string with the
									// article's product id string, e.g. an id rendering as "1001"
									// matches PrdIdStr "1001"; the break keeps only the first
									// matching ABO per article.
									if (abo != null && abo.id.toPlainString().Equals(article.PrdIdStr))
									{
										if (article.ABO0 != null && article.ABO0.NotYetChecked)
										{
											// modify article.ABO inplace to keep ssa position
											article.ABO0.NotYetChecked = false;
											article.ABO0.State = abo.State;
										}
										else
										{
											article.ABO0 = abo;
										}
										break;
									}
								}
							}
						}
					}

					// add if there are still remaining abos after articleList iteration 
					for (int i = 0; i < abos.Length; i++)
					{
						ABO abo = (ABO) abos[i];
						// Membership is decided by getItem returning null, so an ABO already in
						// the ABO search model is skipped and one matched to an article above is
						// still added if the model lacks it.
						if (abo != null && outerInstance.brarivanApp.PresentationModel.ABOSearchModel.getItem(abo) == null)
						{
							outerInstance.brarivanApp.PresentationModel.ABOSearchModel.add(abo, false);
						}
					}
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
