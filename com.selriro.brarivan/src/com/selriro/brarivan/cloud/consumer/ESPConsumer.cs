/*
 * Builds an array of ESP records from a report response made of parallel arrays and passes it to a
 * callback. The constructor fixes the order of fourteen response slots, and executeResponse reads
 * them back by that position, creating one ESP for each entry of the slot-7 id array. The
 * pre-execution callback can stop the parsing, but the post-execution callback runs from the
 * finally block on every path. When parsing stops early or fails, it receives an empty array.
 */
using System;
using System.Linq;

using com.selriro.brarivan.j2pcl.math;

using weldedex.brarivan.toolkit;
using weldedex.brarivan.transfer;

using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.model;

namespace com.selriro.brarivan.cloud.consumer 
{
	public class ESPConsumer : DataConsumer 
	{

		public interface Callback
		{
			bool onConsumerPreExecution();
			void onConsumerPostExecution(ESP[] aesps);
		}

		private readonly FoodApp brarivanApp;
		private readonly Callback callback;

		public ESPConsumer(FoodApp brarivanApp, Callback callback)
		{
			this.brarivanApp = brarivanApp;
			this.callback = callback;
			
			// Order matters: executeResponse reads slots 2 through 13 by index, so inserting or
			// moving an entry shifts every value it picks up. It does not read slots 0 and 1.
			fieldDefaultResponseProperties = new Property[] {
				new Property("EKS_SELLYREPORT", TypeHelper.TYPEOF_S, "EKS_INJECT_PARAMS"), 
				new Property("EKS_SELLYREPORT", TypeHelper.TYPEOF_S, "EKSREP_INJECT_PARAMS"), 
				new Property("EKS_SELLYREPORT", TypeHelper.TYPEOF_S_A, "EKS_ID"), 
				new Property("EKS_SELLYREPORT", TypeHelper.TYPEOF_S_A, "EKS_LFK_NR"), 
				new Property("EKS_SELLYREPORT", TypeHelper.TYPEOF_S_A, "EKSREP_WST_ID"), 
				new Property("EKS_SELLYREPORT", TypeHelper.TYPEOF_S_A, "EKSREP_WST_BSTNR"), 
				new Property("EKS_SELLYREPORT", TypeHelper.TYPEOF_S_A, "EKSREP_PRSE_SOLL"), 
				new Property("EKS_SELLYREPORT", TypeHelper.TYPEOF_S_A, "EKSREP_ESP_ID"), 
				new Property("EKS_SELLYREPORT", TypeHelper.TYPEOF_S_A, "EKSREP_ESA_0AC"), 
				new Property("EKS_SELLYREPORT", TypeHelper.TYPEOF_S, "ESA_MIN_PRZ4MOBILE"), 
				new Property("EKS_SELLYREPORT", TypeHelper.TYPEOF_S, "ESA_MAX_PRZ4MOBILE"), 
				new Property("EKS_SELLYREPORT", TypeHelper.TYPEOF_S, "ESA_ESP_ID"), 
				new Property("EKS_SELLYREPORT", TypeHelper.TYPEOF_S_A, "EKSREP_VLS_ID"), 
				new Property("EKS_SELLYREPORT", TypeHelper.TYPEOF_S_A, "EKSREP_PRSE_IST") 
			};
			fieldResponseProperties = new Property[fieldDefaultResponseProperties.Length];
			
		}

		public override void executeResponse()
		{
			// Starts empty so the finally block has an array to pass when an early return,
			// including a declined pre-execution, or an exception ends processing.
			ESP[] aesps = new ESP[0];
			try
			{
				if (callback != null && 
					!callback.onConsumerPreExecution())
				{
					return;
				}
				
				BigDecimal[] EKSREP_WST_IDs = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[2].Value);
				string[] EKSREP_WST_BSTNRs = (string[]) fieldResponseProperties[3].Value;
				BigDecimal[] EKSREP_LFK_NrIDs = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[4].Value);
				string[] EKSREP_LFK_NRs = (string[]) fieldResponseProperties[5].Value;
				BigDecimal[] EKSREP_PRSE_SOLLs = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[6].Value);
				BigDecimal[] EKSREP_ESPIDs = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[7].Value);
				BigDecimal[] EKSREP_ESA_0ACs = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[8].Value);
				BigDecimal ESA_MIN_PRZ4MOBILE = FoodAppUtils.getBigDecimal(fieldResponseProperties[9].Value);
				BigDecimal ESA_MAX_PRZ4MOBILE = FoodAppUtils.getBigDecimal(fieldResponseProperties[10].Value);
				BigDecimal ESA_ESP_ID = FoodAppUtils.getBigDecimal(fieldResponseProperties[11].Value);
				BigDecimal[] EKSREP_VLS_IDs = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[12].Value);
				BigDecimal[] EKSREP_PRSE_ISTs = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[13].Value);
				
				if (EKSREP_ESPIDs == null ||
					EKSREP_ESPIDs.Length == 0)
				{
					return;
				}
				// The single entry at index 0 of each of these two arrays goes into every built
				// ESP, so exactly one of each is required.
				if (EKSREP_WST_BSTNRs == null || 
						EKSREP_WST_BSTNRs.Length != 1 )
				{
					return;
				}
				if (EKSREP_WST_IDs == null || 
						EKSREP_WST_IDs.Length != 1 )
				{
					return;
				}

				
				// Every other array is indexed by i up to the id count. A null or shorter array
				// throws, the catch below handles it, and the callback gets the empty array.
				ESP[] lesps = new ESP[EKSREP_ESPIDs.Length];
				for (int i = 0; i < EKSREP_ESPIDs.Length; i++) {
					lesps[i] = new ESP(
						EKSREP_ESPIDs[i], 
						EKSREP_PRSE_SOLLs[i], 
						EKSREP_WST_BSTNRs[0], 
						EKSREP_LFK_NRs[i], 
						EKSREP_LFK_NrIDs[i], 
						EKSREP_ESA_0ACs[i], 
						EKSREP_WST_IDs[0], 
						EKSREP_VLS_IDs[i],
						EKSREP_PRSE_ISTs[i]
							);
					
					// Both bounds are scaled to zero decimals, and a null counts as 0; the larger
					// one wins, so min 5 and max 12 gives 12. Only the ESP whose id equals the
					// slot-11 id receives it, and only when it is nonzero.
					double minMax = (ESA_MIN_PRZ4MOBILE != null ? ESA_MIN_PRZ4MOBILE.setScale(0, 0).doubleValue() : 0);
					double maxMax = (ESA_MAX_PRZ4MOBILE != null ? ESA_MAX_PRZ4MOBILE.setScale(0, 0).doubleValue() : 0);
					double ESAPrz = Math.Max(minMax, maxMax);
					if (ESAPrz != 0 && lesps[i].id.Equals(ESA_ESP_ID)) {
						lesps[i].ESAPrz = ESAPrz;
					}
				}
				// Assigned only after the loop finishes, so a failure partway never hands out a
				// partly filled array.
				aesps = lesps;
			}
			catch(Exception e)
			{
				brarivanApp.handleException(e);
			}
			finally
			{
				
				if (callback != null)
				{
					callback.onConsumerPostExecution(aesps);
				}
			}
		}
	}
}
