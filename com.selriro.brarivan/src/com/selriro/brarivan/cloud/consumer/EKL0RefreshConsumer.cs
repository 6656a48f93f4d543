/*
 * Requests the ID list for the EKL mode and reports back through the optional Callback once the
 * response has been handled. Before each request, slot 0 gets the same fixed mode value as the
 * EKL0 search.
 */
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.model;
using com.selriro.brarivan.j2pcl.math;
using weldedex.brarivan.toolkit;
using weldedex.brarivan.transfer;
namespace com.selriro.brarivan.cloud.consumer
{



	public sealed class EKL0RefreshConsumer : DataConsumer
	{

		public interface Callback
		{
			void onConsumerExecuted();
		}
		private readonly FoodApp sellyapplet;

		private readonly Callback callback;

		public EKL0RefreshConsumer (FoodApp app, Callback callback)
		{
			this.sellyapplet = app;
			this.callback = callback;

			base.fieldDefaultResponseProperties = new Property[] { new Property("ENVIRONMENT", TypeHelper.TYPEOF_S, "TOGGLE_EKLMODE_MOBILE"), new Property("EKL", TypeHelper.TYPEOF_S_A, "EKL_ID") };
			base.fieldResponseProperties = new Property[base.fieldDefaultResponseProperties.Length];
		}

		public override void executeResponse ()
		{
			try {
				// The array is converted but not stored; a conversion failure goes to
				// handleException.
				BigDecimal[] eklIdDyn4s = FoodAppUtils.getBigDecimalArray (base.fieldResponseProperties [1].Value);
				return;
			} catch (System.Exception e) {
				sellyapplet.handleException (e);
			} finally {
				// The callback fires from finally, so it runs after the normal return and after a
				// handled exception alike; a null callback is allowed.
				if (callback != null) {
					callback.onConsumerExecuted ();
				}
			}
		}

		public override Property[] getResponseProperties (bool datarequestahead)
		{
			base.fieldDefaultResponseProperties[0].Value = "MODE_EKL_SELLYPING20";
			return base.getResponseProperties (datarequestahead);
		}
	}








}
