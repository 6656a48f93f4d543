using System;

using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.model;

using weldedex.brarivan.toolkit;
using weldedex.brarivan.transfer;

namespace com.selriro.brarivan.cloud.consumer
{
	public class ABOStatisticsConsumer : DataConsumer
	{
		private readonly FoodApp brarivanApp;
		private readonly Callback callback;

		public ABOStatisticsConsumer(FoodApp brarivanApp, Callback callback)
		{
			this.brarivanApp = brarivanApp;
			this.callback = callback;

			fieldDefaultResponseProperties = new Property[]
			{
				new Property("EKS_SELLYREPORT", TypeHelper.TYPEOF_O_A, "EKSREP_PRDABO_GATHER_ALL4MOBILE4")
			};

			fieldResponseProperties = new Property[fieldDefaultResponseProperties.Length];
		}

		public override void executeResponse()
		{
			ABOStatistics abostats = null;
			try
			{
				//return if callback refuses to accept data for consumption 
				//	use this as an obstacle for a following network request
				if (callback != null && !callback.onConsumerPreExecution())
				{
					return;
				}

				object[] data = (object[])fieldResponseProperties[0].Value;

				if (data == null || data.Length != 4)
				{
					return;
				}


				int hhPQueueSize = FoodAppUtils.makeInteger((string)data[0],0);
				int shSQueueSize = FoodAppUtils.makeInteger((string)data[1],0);
				int qsizeFronthook = FoodAppUtils.makeInteger((string)data[2],0);
				string[][] htingrs = (string[][])data[3];

				INGREDIENTUpdated[] htingredients = new INGREDIENTUpdated[htingrs.Length];
				long t4 = DateTimeHelperClass.CurrentUnixTimeMillis();
				for ( int i=0; i<htingredients.Length; i++)
				{
					htingredients[i] = INGREDIENTUpdated.fromSerializedString(htingrs[i],t4);
				}


				abostats = new ABOStatistics(hhPQueueSize,shSQueueSize,qsizeFronthook,htingredients);
			}
			catch (Exception ex)
			{
				brarivanApp.handleException(ex);
			}
			finally
			{
				// the callback should typically finish/reset the wait cursor
				if (callback != null)
				{
					callback.onConsumerPostExecution(abostats);
				}
			}
		}

		public interface Callback
		{
			//return false to cancel execution
			bool onConsumerPreExecution();

			//will be called always, stats may be null when an exception occurred
			void onConsumerPostExecution(ABOStatistics aabostats);
		}
	}
}
