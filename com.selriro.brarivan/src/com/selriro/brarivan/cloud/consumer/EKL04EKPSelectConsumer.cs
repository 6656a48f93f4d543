/*
 * Checks whether the EKL id in the response equals the EKL held in the presentation model. It
 * reports the result, together with the comparison EKL, through the callback.
 */
namespace com.selriro.brarivan.cloud.consumer
{
	using System;
	using com.selriro.brarivan.cloud.app;
	using com.selriro.brarivan.cloud.beans;
	using com.selriro.brarivan.cloud.model;
	using BigDecimal = com.selriro.brarivan.j2pcl.math.BigDecimal;
	using Property = weldedex.brarivan.transfer.Property;
	using DataConsumer = weldedex.brarivan.toolkit.DataConsumer;

	public sealed class EKL04EKPSelectConsumer : DataConsumer
	{
		public interface Callback
		{
			void onConsumerExecuted(bool success, EKL compareEKL0);
		}

		private readonly FoodApp sellyapplet;
		private readonly Callback callback;

		public EKL04EKPSelectConsumer(FoodApp app, Callback callback)
		{
			this.sellyapplet = app;
			this.callback = callback;

			fieldDefaultResponseProperties = new Property[] {new Property("ENVIRONMENT", TypeHelper.TYPEOF_S, "TOGGLE_EKLMODE_MOBILE"), new Property("EKL", TypeHelper.TYPEOF_S, "EKL_ID")};
			fieldResponseProperties = new Property[fieldDefaultResponseProperties.Length];
		}

		public override void executeResponse()
		{
			bool success = false;
			EKL compareEKL0 = null;
			try
			{
				// Only the id is set, so the check below depends on Equals between the model's EKL
				// and this id-only instance.
				compareEKL0 = new EKL(FoodAppUtils.getBigDecimal(fieldResponseProperties[1].Value), null, null, null, null, null, null, null, 0, null, null, null);
				if(sellyapplet.PresentationModel.EKL04EKP0SearchModel == null)
				{
					return;
				}

				if(!sellyapplet.PresentationModel.EKL04EKP0SearchModel.Equals(compareEKL0))
				{
					return;
				}
				// Reached only on a match; every other path reports false. compareEKL0 is passed
				// as null only if building it threw.
				success = true;
			}
			catch(Exception ex)
			{
				sellyapplet.handleException(ex);
			}
			finally
			{
				if (callback != null)
				{
					callback.onConsumerExecuted(success, compareEKL0);
				}
			}
		}

		public override Property[] getResponseProperties(bool datarequestahead)
		{
			// Sets slot 0's value to a fixed mode string on every call, before the base class
			// builds the response properties.
			fieldDefaultResponseProperties[0].Value = "MODE_EKL_SELLYPING20";
			return base.getResponseProperties(datarequestahead);
		}
	}
}
