using System;

using com.selriro.brarivan.j2pcl.math;

using weldedex.brarivan.toolkit;
using weldedex.brarivan.transfer;

using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.model;

namespace com.selriro.brarivan.cloud.consumer
{
	/// <summary>
	/// Hands a food-inspection protocol (subject and XML body) to the server, which files it as a message and
	/// answers its id; the callback gets that id, or null if none came back.
	/// </summary>
	public class BSP4MNCProtocolConsumer : DataConsumer
	{
		public interface Callback
		{
			void onBSP4MNCProtocolConsumerCompleted(BigDecimal asmmid);
		}

		private readonly FoodApp brarivanApp;
		private readonly Callback callback;
		private readonly string subject;
		private readonly string protocol;

		public BSP4MNCProtocolConsumer(FoodApp brarivanApp, Callback callback, string subject, string protocol)
			: this(brarivanApp, callback, subject, protocol, "WSTXX_BSP4MNC_PROTOCOL_INS")
		{
		}

		/// <summary>Another XML message filed the same way, under its own attribute.</summary>
		protected BSP4MNCProtocolConsumer(FoodApp brarivanApp, Callback callback, string subject, string protocol, string attribute)
		{
			this.brarivanApp = brarivanApp;
			this.callback = callback;
			this.subject = subject;
			this.protocol = protocol;

			fieldDefaultResponseProperties = new Property[] {
				new Property("_WSTXX", TypeHelper.TYPEOF_S, attribute)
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
					callback.onBSP4MNCProtocolConsumerCompleted(smmid);
				}
			}
		}
	}
}
