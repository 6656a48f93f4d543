/*
 * Loads the LKD list of one supplier (LIF) from a report response and stores it on that supplier
 * object. getResponseProperties sends a result-mode flag array and the supplier id.
 * executeResponse turns the returned parallel arrays into LKD records tagged with the same
 * supplier id. The callback fires from the finally block whether or not parsing succeeded.
 */
using System;

using com.selriro.brarivan.j2pcl.math;

using weldedex.brarivan.toolkit;
using weldedex.brarivan.transfer;

using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.model;

namespace com.selriro.brarivan.cloud.consumer 
{
	public class LKDConsumer : DataConsumer 
	{

		public interface Callback
		{
			void onConsumerExecuted();
		}

		private readonly LIF lif;
		private readonly FoodApp brarivanApp;
		private readonly Callback callback;

		public LKDConsumer(FoodApp brarivanApp, LIF alif, Callback callback)
		{
			this.brarivanApp = brarivanApp;
			this.lif = alif;
			this.callback = callback;
			
			fieldDefaultResponseProperties = new Property[] {
				new Property("EKS_SELLYREPORT", TypeHelper.TYPEOF_S, "EKS_LKD_SET_RESULT_MODE"), 
				new Property("EKS_SELLYREPORT", TypeHelper.TYPEOF_S, "EKS_LKD_SET_LIF_ID"), 
				new Property("EKS_SELLYREPORT", TypeHelper.TYPEOF_S_A, "EKS_LKD_ID_LIST"), 
				new Property("EKS_SELLYREPORT", TypeHelper.TYPEOF_S_A, "EKS_LKD_LFK_NR_LIST"), 
				new Property("EKS_SELLYREPORT", TypeHelper.TYPEOF_S_A, "EKS_LKD_LFK_ID"), 
				new Property("EKS_SELLYREPORT", TypeHelper.TYPEOF_S_A, "EKS_LKD_INFO"),
				new Property("EKS_SELLYREPORT", TypeHelper.TYPEOF_S_A, "EKS_LKD_LFK_PIN")
			};
			fieldResponseProperties = new Property[fieldDefaultResponseProperties.Length];
		}
		
		public override void executeResponse()
		{
			try
			{
				// Reset first, so a null or empty id list, or any failure below, leaves the
				// supplier with an empty LKD array rather than the previous one.
				lif.LKDs = new LKD[0];
				
				BigDecimal[] EKS_LKD_ID_LIST = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[2].Value);
				string[] EKS_LKD_LFK_NR_LIST = (string[]) fieldResponseProperties[3].Value;
				BigDecimal[] EKS_LKD_LFK_ID = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[4].Value);
				string[] EKS_LKD_INFO = (string[]) fieldResponseProperties[5].Value;
				string[] EKS_LKD_LFK_PINs = (string[]) fieldResponseProperties[6].Value;
				
				if (EKS_LKD_ID_LIST == null || EKS_LKD_ID_LIST.Length == 0) 
				{
					return;
				}
				
				// The id list sets the count, and the number, id, info and pin arrays are indexed
				// by the same i. A shorter or null array throws and leaves the empty array from
				// the reset.
				LKD[] alkds = new LKD[EKS_LKD_ID_LIST.Length];
				for (int i = 0; i < EKS_LKD_ID_LIST.Length; i ++) 
				{
					alkds[i] = new LKD(
							EKS_LKD_ID_LIST[i], 
							EKS_LKD_LFK_NR_LIST[i], 
							EKS_LKD_LFK_ID[i], 
							EKS_LKD_INFO[i], 
							EKS_LKD_LFK_PINs[i], 
							lif.id
								);
				}
				
				// The supplier's list is replaced only once every record is built.
				lif.LKDs = alkds;
				
			}
			catch(Exception e)
			{
				brarivanApp.handleException(e);
			}
			finally
			{
				if (callback != null)
				{
					callback.onConsumerExecuted();
				}
			}
		}

		public override Property[] getResponseProperties(bool datarequestahead)
		{
			// Each request sends a two-element bool array, both false, in slot 0 and the supplier
			// id in slot 1.
			fieldDefaultResponseProperties[/*EKS_LKD_SET_RESULT_MODE*/0].Value = new bool[2];
			fieldDefaultResponseProperties[/*EKS_LKD_SET_LIF_ID*/1].Value = lif.id;
			
			return base.getResponseProperties(datarequestahead);
		}
	}
}
