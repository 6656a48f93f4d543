/*
 * Fetches one XML document for each product id in the current language and returns those long
 * enough to count as content. The constructor creates one request slot per id, and
 * getResponseProperties fills each slot with the id and the ISO language code. executeResponse
 * keeps the ids and documents that pass the length check, in matching order. The callback receives
 * them along with the cached products supplied at construction.
 */
using System;
using System.Linq;

using com.selriro.brarivan.j2pcl.util;

using weldedex.brarivan.toolkit;
using weldedex.brarivan.transfer;

using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.model;

namespace com.selriro.brarivan.cloud.consumer 
{
	public class PRDXConsumer : DataConsumer 
	{
		public interface Callback
		{
			void onConsumerExecuted(string[] prdids, string[] prdx, PRD[] cachedprds);
		}

		private readonly string[] prdids;
		private readonly PRD[] cachedprds;
		private readonly FoodApp brarivanApp;
		private readonly Callback callback;

		public PRDXConsumer(FoodApp brarivanApp, string[] prdids, PRD[] cachedprds, Callback callback)
		{
			this.brarivanApp = brarivanApp;
			this.prdids = prdids;
			this.cachedprds = cachedprds;
			this.callback = callback;

			// All slots use the same key, so slot i is tied to prdids[i] only by index, here and
			// in executeResponse.
			this.fieldDefaultResponseProperties = new Property[prdids.Length];
			for (int i = 0; i < prdids.Length; i++)
			{
				this.fieldDefaultResponseProperties[i] = new Property(
									"_WSTXX", 
									TypeHelper.TYPEOF_S, 
									"WSTX4AS_C_PDX_XML111");
			}
			this.fieldResponseProperties = new Property[fieldDefaultResponseProperties.Length];
		}

		
		
		public override Property[] getResponseProperties(bool datarequestahead)
		{
		    
		    if (this.fieldDefaultResponseProperties != null) 
		    {
				for (int i = 0; i < prdids.Length; i++)
				{
					// The language is looked up again on every request rather than fixed at
					// construction.
					this.fieldDefaultResponseProperties[i].Value = new string[]{ prdids[i], FoodAppUtils.getCurrentISOLanguage(brarivanApp) };
				}
		    }

			return base.getResponseProperties(datarequestahead);
		}


		public override void executeResponse()
		{
			J2CVector<string> pdxprdids = new J2CVector<string>();
			J2CVector<string> prdxresult = new J2CVector<string>();
			try
			{
				for (int i = 0; i < prdids.Length; i++) 
				{
					string responsexml = (string)fieldResponseProperties[i].Value;
					
					// Shorter or null responses are dropped, and both vectors grow together so
					// index j in each refers to the same product. If only the second of ids {a, b,
					// c} passes, the callback gets {b} and b's XML.
					if (responsexml != null && responsexml.Length >= FoodAppConstant.PRDX_XML_MINLENGTH) 
					{
						pdxprdids.Add(prdids[i]);
						prdxresult.Add(responsexml);
					}
				}
				
				
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
			finally
			{
				if (callback != null)
				{
					// Entries gathered before an exception are still delivered, and cachedprds
					// passes through unchanged.
					callback.onConsumerExecuted(pdxprdids.ToArray(), prdxresult.ToArray(), cachedprds);
				}
			}
		}
	}
}
