/*
 * Loads the supplier list and the current customer table from a server response into the supplier
 * model. The model is cleared first, and one supplier object is created for each row whose branch
 * id is empty or zero. Only the preferred supplier gets its customer table parsed. Each supplier's
 * preferred customer number is restored from a stored application preference keyed by the supplier
 * id. The finished list is added together with a preferred supplier, and listeners are notified on
 * every path.
 */
using System;
using com.selriro.brarivan.j2pcl.math;
using com.selriro.brarivan.j2pcl.util;
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.lists;
using com.selriro.brarivan.cloud.model;
using weldedex.brarivan.toolkit;
using weldedex.brarivan.transfer;

namespace com.selriro.brarivan.cloud.consumer
{
	public class ELLConsumer : DataConsumer
	{
		private readonly FoodApp sellyapplet;
		
		public ELLConsumer(FoodApp app)
		{
			sellyapplet = app;
			// executeResponse reads these slots by index. The _ALL arrays give one entry per
			// supplier row, and the three TYPEOF_S entries give the preferred supplier id, the
			// preferred branch id and one currency code.
			this.fieldDefaultResponseProperties = new Property[] {
				new Property("SUPPLIER", TypeHelper.TYPEOF_S_A, "LIF_ID_ALL"),new Property("SUPPLIER", TypeHelper.TYPEOF_S_A, "ZLF_ID_ALL"),new Property("SUPPLIER", TypeHelper.TYPEOF_S_A, "LIF_NAME_ALL"),new Property("SUPPLIER", TypeHelper.TYPEOF_S_A, "LIF_NAME2_ALL"),new Property("SUPPLIER", TypeHelper.TYPEOF_S_A, "LIF_PICID_ALL"),new Property("CUSTOMER_SELLYORDER", TypeHelper.TYPEOF_S_A, "CUSTNR_LIST"),new Property("CUSTOMER_SELLYORDER", TypeHelper.TYPEOF_S_A, "CUSTNR_INFO"),new Property("CUSTOMER_SELLYORDER", TypeHelper.TYPEOF_S_A, "LKD_ID"),new Property("CUSTOMER_SELLYORDER", TypeHelper.TYPEOF_S_A, "CUSTNR_PIN"),new Property("CUSTOMER_SELLYORDER", TypeHelper.TYPEOF_S_A, "LFK_ID_ALL"),new Property("SUPPLIER", TypeHelper.TYPEOF_S, "LIF_ID_ALL"),new Property("SUPPLIER", TypeHelper.TYPEOF_S, "ZLF_ID_ALL"),new Property("ORDER", TypeHelper.TYPEOF_S, "CURRENCY_CODE")
			};
            fieldResponseProperties = new Property[fieldDefaultResponseProperties.Length];
		}
		
		public override void executeResponse()
		{
			// Fetched before the try so the finally block can always notify it.
			ELLSearchModel searchModel = sellyapplet.PresentationModel.ELLSearchModel;
			try
			{
				BigDecimal[] arraylifids = FoodAppUtils.getBigDecimalArray(this.fieldResponseProperties[0].Value);
				BigDecimal[] arraybranchids = FoodAppUtils.getBigDecimalArray(this.fieldResponseProperties[1].Value);
				string[] arrayvisualname = (string[])this.fieldResponseProperties[2].Value;
				string[] arrayvisualname2 = (string[])this.fieldResponseProperties[3].Value;
				BigDecimal[] arraypictogramfileids = FoodAppUtils.getBigDecimalArray(this.fieldResponseProperties[4].Value);
				string[] arraylkdids = (string[])this.fieldResponseProperties[5].Value;
				string[] arraylkd = (string[])this.fieldResponseProperties[6].Value;
				BigDecimal[] arraylkdpin = FoodAppUtils.getBigDecimalArray(this.fieldResponseProperties[7].Value);
				string[] arraylfkids = (string[])this.fieldResponseProperties[8].Value;
				BigDecimal[] arraypreferredlifs = FoodAppUtils.getBigDecimalArray(this.fieldResponseProperties[9].Value);
				BigDecimal preferredlif = FoodAppUtils.getBigDecimal(this.fieldResponseProperties[10].Value);
				BigDecimal preferredlkd = FoodAppUtils.getBigDecimal(this.fieldResponseProperties[11].Value);
				string currencycode = (string)this.fieldResponseProperties[12].Value;
				
				// Runs before the empty check, so an empty response leaves the supplier model
				// empty.
				searchModel.clear((LIF)null);
				if (arraylifids == null || arraylifids.Length == 0)
					return;
				
				// The loop below covers every index of the id array, so the branch, name and
				// picture arrays must be at least as long.
				J2CVector<LIF> lifList = new J2CVector<LIF>();
				for (int i = 0; i < arraylifids.Length; ++i)
				{
					// Rows with a nonzero branch id are skipped, so only main supplier entries
					// enter the list.
					if (arraybranchids[i] == null || BigDecimal.ZERO.Equals(arraybranchids[i]))
					{
						LIF newlif = new LIF(arraylifids[i],
						                      arraybranchids[i],
						                      arrayvisualname[i],
						                      arrayvisualname2[i],
						                      arraypictogramfileids[i],
						                      currencycode);
						lifList.Add(newlif);
						// Only the preferred supplier receives the customer tables here. The null
						// final argument supplies no preferred customer id.
						if (newlif.id.Equals(preferredlif))
                            LIF.readLKDTable4LIF(newlif, arraylkdids, arraylkd, arraylkdpin, arraylfkids, arraypreferredlifs, null); 
						// The key ends in the id's plain decimal text, so supplier 42 reads the
						// preference "i.lkd.4.lif.preselected.42".
						string prefname = "i.lkd.4.lif.preselected." + newlif.id.toPlainString();
						string prefNrValue = sellyapplet.getPreference(prefname);
						newlif.PreferredLFKNr = prefNrValue;
                    }
                }
                // Resolves the preferred supplier from the single id and branch values against the
                // model's list. The result is passed as both of addAll's supplier arguments.
                LIF preferredLif = LIF.instance(preferredlif, preferredlkd, sellyapplet.PresentationModel.ELLSearchModel.List);
				searchModel.addAll(lifList, preferredLif, preferredLif);
			}
			catch (System.Exception e)
			{
                // Any failure leaves the model cleared, and the finally block still notifies
                // listeners.
                this.sellyapplet.handleException(e);
            }
            finally
            {
				searchModel.notifyDataHasChanged();
			}
		}
	}
}
