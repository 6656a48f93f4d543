using System;
using System.Collections.Generic;
using android.content;
using com.selriro.brarivan.j2pcl.util;

namespace com.selriro.brarivan.cloud.receiver
{

	using EKS = com.selriro.brarivan.cloud.beans.EKS;
	using ESP = com.selriro.brarivan.cloud.beans.ESP;
	using LIF = com.selriro.brarivan.cloud.beans.LIF;
	using LKD = com.selriro.brarivan.cloud.beans.LKD;
	using BrarivanArticle = com.selriro.brarivan.cloud.beans.BrarivanArticle;
	using BrarivanDataBeanIf = com.selriro.brarivan.cloud.beans.BrarivanDataBeanIf;
	using WST = com.selriro.brarivan.cloud.beans.WST;
	using FoodApp = com.selriro.brarivan.cloud.app.FoodApp;
	using RunnableIf = com.selriro.brarivan.j2pcl.lang.Runnable;
	using BigDecimal = com.selriro.brarivan.j2pcl.math.BigDecimal;
	using Parcelable = android.os.Parcelable;

	/// <summary>
	/// Inform the activities when the brarivan has got (changed=>fired) an INTENT_RESPONSE_ACTION_ESP (query) broadcast
	/// </summary>
	public class ESPServiceBroadcastReceiver<E,F> : BroadcastReceiver where E : com.selriro.brarivan.cloud.beans.BrarivanDataBeanIf where F : com.selriro.brarivan.cloud.beans.BrarivanDataBeanIf
	{

		private readonly FoodApp brarivanApp;
		private readonly ESPObserver callback;
		private readonly com.selriro.brarivan.cloud.lists.SearchModelIf<E, F> articleList;

		public ESPServiceBroadcastReceiver(FoodApp brarivanApp, ESPObserver callback, com.selriro.brarivan.cloud.lists.SearchModelIf<E, F> articleList)
		{
			this.brarivanApp = brarivanApp;
			this.callback = callback;
			this.articleList = articleList;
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

		private void onNotifyESPChanged()
		{
			if (callback != null)
			{
				callback.onNotifyESPChanged();
			}
		}

		public virtual bool onReceive0(Context context, Intent intent)
		{
			string infoMessage = intent.getStringExtra("report.service.result.info");
			bool isError = intent.getBooleanExtra("report.service.result.iserror", true);
			Parcelable[] espsAsBytes = intent.getParcelableArrayExtra("report.service.result");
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
			if (espsAsBytes == null || espsAsBytes.Length == 0)
			{
				return false;
			}
			brarivanApp.invokeLater(new RunnableAnonymousInnerClassHelper2(this, espsAsBytes));
			return true;
		}

		private class RunnableAnonymousInnerClassHelper : RunnableIf
		{
			private readonly ESPServiceBroadcastReceiver<E, F> outerInstance;

			public RunnableAnonymousInnerClassHelper(ESPServiceBroadcastReceiver<E, F> outerInstance)
			{
				this.outerInstance = outerInstance;
			}

			public virtual void run()
			{
				outerInstance.onNotifyESPChanged();
			}
		}

		private class RunnableAnonymousInnerClassHelper2 : RunnableIf
		{
			private readonly ESPServiceBroadcastReceiver<E, F> outerInstance;

			private Parcelable[] esps;

			public RunnableAnonymousInnerClassHelper2(ESPServiceBroadcastReceiver<E, F> outerInstance, Parcelable[] esps)
			{
				this.outerInstance = outerInstance;
				this.esps = esps;
			}

			public virtual void run()
			{
				try
				{
					//the WST do not know their EKS, but may have an ESP or are simple Headers
					//Build each EKS instance with the one EKS (DirectedGraph, means single LKD list of nrs) the WST ELL has gevien
					//create a holder for build EKS.
					//In order to allow many the same HeadWSTs appear in different sections. Each same footnotes are not fetched again. they are copied based on footnote comparision
					IDictionary<BigDecimal, J2CVector<EKS>> eksByWstId = new Dictionary<BigDecimal, J2CVector<EKS>>();
					//if an an article has no ESP|EKSLists|isRemarkOrHeader and it has such a btr.WST in this result, assign these values to this article
					foreach (E article in outerInstance.articleList.List)
					{
						WST wstInArticle = ((BrarivanArticle)(object) article).WST0;
						if (wstInArticle != null && wstInArticle.ESP == null && wstInArticle.EKSList == null && !wstInArticle.RemarkOrHeader)
						{
							if (eksByWstId.ContainsKey(wstInArticle.id))
							{ //check if there is already as multiple footnote or myself in the result
								wstInArticle.EKSList = eksByWstId[wstInArticle.id];
							}
							else
							{ // 1st time here
								J2CVector<EKS> eks = null; //build all the EKSs for several lkdnr
								LIF lifInArticle = wstInArticle.LIF;
								LKD[] lkds = lifInArticle != null ? lifInArticle.LKDs : new LKD[0];
								for (int i = 0; i < esps.Length; i++)
								{
									ESP esp = (ESP) esps[i];
									if (esp != null && wstInArticle.id.Equals(esp.wstId))
									{ //every esp in the list is matched to query_result2article
										for (int j = 0; j < lkds.Length; j++)
										{
											if (lkds[j] != null && lkds[j].nr != null && lkds[j].nr.Equals(esp.lfkNr))
											{
												EKS newEKS = new EKS(wstInArticle, lkds[j]);
												newEKS.ESP = esp;
												if (eks == null)
												{
													eks = new J2CVector<EKS>();
												}
												eks.add(newEKS);
											}
										}
										esps[i] = null; //reset result to not recheck it
									}
								}
								if (eks != null && eks.Count > 0)
								{
									wstInArticle.EKSList = eks;
									eksByWstId[wstInArticle.id] = eks; //remember this Head Article
									wstInArticle.ESP = eks[0].ESP;
								}
							}
						}
					}
				}
				catch (Exception e)
				{
					outerInstance.brarivanApp.handleException(e);
				}
				finally
				{
					outerInstance.onNotifyESPChanged();
				}
			}
		}
	}

}
