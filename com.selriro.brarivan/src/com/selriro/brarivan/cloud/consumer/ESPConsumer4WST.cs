/*
 * Turns one station's report into ESP records and appends them to a list owned by the caller.
 * getResponseProperties puts the station id into the single request slot before the base class
 * builds the request. executeResponse expects a six-element result and uses only its fifth
 * element, which holds one serialized row per record. The post-execution callback runs from the
 * finally block, even when the pre-execution callback declines.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using com.selriro.brarivan.j2pcl.math;
using com.selriro.brarivan.j2pcl.util;

using weldedex.brarivan.toolkit;
using weldedex.brarivan.transfer;

using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.model;

namespace com.selriro.brarivan.cloud.consumer 
{
	public class ESPConsumer4WST : DataConsumer 
	{

		public interface Callback
		{
			bool onConsumerPreExecution();
			void onConsumerPostExecution();
		}

		private readonly FoodApp brarivanApp;
		private readonly string wstId;
		private readonly J2CList<ESP> resultlist;
		private readonly Callback callback;

		public ESPConsumer4WST(FoodApp brarivanApp, string wstId, J2CList<ESP> resultlist, Callback callback)
		{
			this.brarivanApp = brarivanApp;
			this.wstId = wstId;
			this.resultlist = resultlist;
			this.callback = callback;
			
			fieldDefaultResponseProperties = new Property[] {
				new Property("EKS_SELLYREPORT", TypeHelper.TYPEOF_S, "EKSREP_4_WSTID") 
			};
			fieldResponseProperties = new Property[fieldDefaultResponseProperties.Length];
			
		}

		public override void executeResponse()
		{
			try
			{
				if (callback != null && 
					!callback.onConsumerPreExecution())
				{
					return;
				}
				
				object[] result = (object[]) fieldResponseProperties[0].Value;
				// A result of any other shape is ignored, and resultlist stays as it was.
				if (result == null || result.Length != 6) 
				{
					return;
				}
				
				string[][] lsesps = (string[][])result[4];
				WSTPRSEUpdated[] wukes = new WSTPRSEUpdated[lsesps.Length];
				for (int i = 0; i < wukes.Length; i++) 
				{
					// Each row is parsed and then mapped field by field into an ESP. PrseSoll and
					// PrseIst become null BigDecimals when absent, and the alarm code is converted
					// with BigDecimal.valueOf.
					wukes[i] = WSTPRSEUpdated.fromSerializedString(lsesps[i]);
					
					
					ESP esp = new ESP(
							wukes[i].espId, 
							(wukes[i].PrseSoll != null ? new BigDecimal(wukes[i].PrseSoll.Value) : null), 
							wukes[i].lfkNr, 
							
							wukes[i].bstNr, 
							wukes[i].wstId, 
							BigDecimal.valueOf(wukes[i].alarmCode), 
							wukes[i].eksId, 
							wukes[i].vlsId,
							(wukes[i].PrseIst != null ? new BigDecimal(wukes[i].PrseIst.Value) : null)
						);
					
					// The larger percentage is stored only when nonzero: 0 and 8 gives 8, while 0
					// and 0 leaves ESAPrz unset. Records are appended, never replaced, so rows
					// added before an exception remain in resultlist.
					double ESAPrz = Math.Max(wukes[i].esaMinPrz, wukes[i].esaMaxPrz);
					if (ESAPrz != 0) 
					{
						esp.ESAPrz = ESAPrz;
					}
					
					
					((ICollection<ESP>)resultlist).Add(esp);
				}
			}
			catch(Exception e)
			{
				brarivanApp.handleException(e);
			}
			finally
			{
				if (callback != null)
				{
					callback.onConsumerPostExecution();
				}
			}
		}

		public override Property[] getResponseProperties(bool datarequestahead)
		{
			// Written into the default slot on every request, so the request always carries this
			// consumer's station id.
			fieldDefaultResponseProperties[/*EKSREP_4_WSTID*/0].Value = wstId;
			return base.getResponseProperties(datarequestahead);
		}
	}
}
