/*
 * The request carries a fixed mode value. The answer's EKL id is looked up in the app's EKL search
 * model and selected there only when it is found and differs from the current selection.
 */
using System;

using com.selriro.brarivan.j2pcl.math;

using weldedex.brarivan.toolkit;
using weldedex.brarivan.transfer;

using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.lists;
using com.selriro.brarivan.cloud.model;

namespace com.selriro.brarivan.cloud.consumer
{
	/// <summary>
	/// Reads the list (EKL) currently selected on the server and selects it in the EKL search model, if the model
	/// holds it.
	/// </summary>
	public class EKLSelectConsumer : DataConsumer
	{
		private readonly FoodApp sellyapplet;

		public EKLSelectConsumer(FoodApp app)
		{
			this.sellyapplet = app;

			fieldDefaultResponseProperties = new Property[] {
				new Property("ENVIRONMENT", TypeHelper.TYPEOF_S, "TOGGLE_EKLMODE_MOBILE"),
				new Property("EKL", TypeHelper.TYPEOF_S, "EKL_ID")
			};
			fieldResponseProperties = new Property[fieldDefaultResponseProperties.Length];
		}

		public override Property[] getResponseProperties(bool datarequestahead)
		{
			// Set on each request, before the base class collects the properties.
			fieldDefaultResponseProperties[0].Value = "MODE_EKL_SELLYPING20";
			return base.getResponseProperties(datarequestahead);
		}

		public override void executeResponse()
		{
			try
			{
				BigDecimal selectedEKLId = FoodAppUtils.getBigDecimal(fieldResponseProperties[1].Value);
				// A missing or zero id means no list is selected on the server; the model's
				// selection is left as it is.
				if (selectedEKLId == null || BigDecimal.ZERO.Equals(selectedEKLId))
				{
					return;
				}
				EKLSearchModel model = sellyapplet.PresentationModel.EKLSearchModel;
				// The probe carries only the id; getItem's result, not the probe, becomes the
				// selection.
				EKL selected = model.getItem(new EKL(selectedEKLId, null, null, null, null, null, null, null, 0, null, null, null));
				// Skipping an unchanged selection avoids a needless change notification.
				if (selected != null && !selected.Equals(model.Selected))
				{
					model.Selected = selected;
					model.notifyDataHasChanged();
				}
			}
			catch (Exception e)
			{
				sellyapplet.handleException(e);
			}
		}
	}
}
