/*
 * Applies the LKD selection reported by the server and hands it to a subclass hook.
 * executeResponse finds the supplier in the ELL search model list by its two ids. It then marks
 * the matching LKD as that supplier's current selection and calls onLKDSelectedOnServer with it.
 */
using System;
using System.Collections.Generic;

using com.selriro.brarivan.j2pcl.math;

using weldedex.brarivan.toolkit;
using weldedex.brarivan.transfer;

using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.model;

namespace com.selriro.brarivan.cloud.consumer 
{
	public abstract class LKDSelectConsumer : DataConsumer 
	{
		private readonly FoodApp brarivanApp;
		
		protected internal abstract void onLKDSelectedOnServer(LKD alkd);

		public LKDSelectConsumer(FoodApp brarivanApp)
		{
			this.brarivanApp = brarivanApp;
			
			fieldDefaultResponseProperties = new Property[] {
				new Property("CUSTOMER_SELLYORDER", TypeHelper.TYPEOF_S, "LKD_ID"), 
				new Property("SUPPLIER", TypeHelper.TYPEOF_S, "LIF_ID_ALL"), 
				new Property("SUPPLIER", TypeHelper.TYPEOF_S, "ZLF_ID_ALL")
			};
			fieldResponseProperties = new Property[fieldDefaultResponseProperties.Length];
			
		}

		public override void executeResponse()
		{
			try
			{
				BigDecimal selectedLKDId = FoodAppUtils.getBigDecimal(fieldResponseProperties[0].Value);
				BigDecimal LIF_ID = FoodAppUtils.getBigDecimal(fieldResponseProperties[1].Value);
				BigDecimal ZLF_ID = FoodAppUtils.getBigDecimal(fieldResponseProperties[2].Value);
				
				LIF alif = LIF.instance(LIF_ID, ZLF_ID, brarivanApp.PresentationModel.ELLSearchModel.List);
				// A probe that carries only the selected id and is matched with LKD.Equals. If
				// nothing matches, the supplier's previous CurrentlySelectedLKD is left in place
				// and passed on.
				LKD dummylkd = new LKD(selectedLKDId, null, null, null, null, null);
				if (alif != null && alif.LKDs != null) 
				{
					foreach (LKD lkd in alif.LKDs) 
					{
						if (lkd.Equals(dummylkd))
						{
							alif.CurrentlySelectedLKD = lkd;
							break;
						}
					}
				}
				
				onLKDSelectedOnServer(alif != null ? alif.CurrentlySelectedLKD : null);
			}
			catch (Exception e)
			{
				// There is no finally block, so after an exception the hook is not called.
				brarivanApp.handleException(e);
			}
		}
	}
}
