using System;

using com.selriro.brarivan.j2pcl.math;

using weldedex.brarivan.toolkit;
using weldedex.brarivan.transfer;

using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.model;

namespace com.selriro.brarivan.cloud.consumer
{
	/// <summary>
	/// Hands a complaint about a product (subject and XML body) to the server, which files it as a message and
	/// answers its id; the callback gets that id, or null if none came back.
	/// </summary>
	public class PRDXComplainConsumer : DataConsumer
	{
		public interface Callback
		{
			void onPRDXComplainConsumerCompleted(BigDecimal asmmid);
		}

		private readonly FoodApp brarivanApp;
		private readonly Callback callback;
		private readonly string subject;
		private readonly string protocol;

		public PRDXComplainConsumer(FoodApp brarivanApp, Callback callback, string subject, string protocol)
		{
			this.brarivanApp = brarivanApp;
			this.callback = callback;
			this.subject = subject;
			this.protocol = protocol;

			fieldDefaultResponseProperties = new Property[] {
				new Property("_WSTXX", TypeHelper.TYPEOF_S, "WSTXX_PRDX_COMPLAIN_INS")
			};
			fieldResponseProperties = new Property[fieldDefaultResponseProperties.Length];
		}

		public override Property[] getResponseProperties(bool datarequestahead)
		{
			fieldDefaultResponseProperties[0].Value = new string[] { subject, protocol };
			return base.getResponseProperties(datarequestahead);
		}

		public override void executeResponse()
		{
			BigDecimal smmid = null;
			try
			{
				smmid = FoodAppUtils.getBigDecimal(fieldResponseProperties[0].Value);
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
			finally
			{
				if (callback != null)
				{
					callback.onPRDXComplainConsumerCompleted(smmid);
				}
			}
		}
	}
}
