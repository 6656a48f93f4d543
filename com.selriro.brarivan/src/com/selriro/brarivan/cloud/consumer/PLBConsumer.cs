/*
 * Requests a pair of integers for each station id and wraps each valid pair in a PLB. The
 * constructor creates one request slot per id, and getResponseProperties fills each slot's value
 * with its id. executeResponse reads the matching response slot by the same index. The callback
 * receives the new PLBs together with the cached array supplied at construction.
 */
using System;
using System.Linq;

using com.selriro.brarivan.j2pcl.math;
using com.selriro.brarivan.j2pcl.util;

using weldedex.brarivan.toolkit;
using weldedex.brarivan.transfer;

using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.model;

namespace com.selriro.brarivan.cloud.consumer 
{
 	public class PLBConsumer : DataConsumer 
 	{
		public interface Callback 
		{
			void onConsumerExecuted(PLB[] plbs, PLB[] cachedplbs);
		}

		private readonly string[] wstids;
		private readonly PLB[] cachedplbs;
		private readonly FoodApp brarivanApp;
		private readonly Callback callback;

		public PLBConsumer(FoodApp brarivanApp, string[] wstids, PLB[] cachedplbs, Callback callback)
		{
			this.brarivanApp = brarivanApp;
			this.wstids = wstids;
			this.cachedplbs = cachedplbs;
			this.callback = callback;

			// Every slot uses the same key, so the only link between slot i and its station is the
			// shared index into wstids.
			this.fieldDefaultResponseProperties = new Property[wstids.Length];
			for (int i = 0; i < wstids.Length; i++)
			{
				this.fieldDefaultResponseProperties[i] = new Property(
									"_WSTXX", 
									TypeHelper.TYPEOF_I_A, 
									"WSTXX_PLB_GET_REQC");
			}
			this.fieldResponseProperties = new Property[fieldDefaultResponseProperties.Length];
		}
		
		
		public override Property[] getResponseProperties(bool datarequestahead)
		{
		    
		    if (this.fieldDefaultResponseProperties != null) 
		    {
				for (int i = 0; i < wstids.Length; i++)
				{
					// Each request value is the station id followed by a null second element.
					this.fieldDefaultResponseProperties[i].Value = new string[]{ wstids[i], null };
				}
		    }
			return base.getResponseProperties(datarequestahead);
		}


		public override void executeResponse()
		{
			J2CVector<PLB> tmpplbs = new J2CVector<PLB>();
			try
			{
				for (int i = 0; i < wstids.Length; i++) 
				{
					int[] responseBarcodes = (int[])fieldResponseProperties[i].Value;
					
					// Only a response of exactly two ints yields a PLB: {3, 7} gives a PLB with
					// the converted id, 3 and 7. A null response or one of another length is
					// skipped.
					if (responseBarcodes != null && responseBarcodes.Length == 2) 
					{
						tmpplbs.Add(new PLB(FoodAppUtils.makeId(wstids[i]), responseBarcodes[0], responseBarcodes[1]));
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
					// PLBs collected before an exception are still delivered, and cachedplbs is
					// passed through untouched.
					callback.onConsumerExecuted(tmpplbs.ToArray(), cachedplbs);
				}
			}
		}
	}
}
