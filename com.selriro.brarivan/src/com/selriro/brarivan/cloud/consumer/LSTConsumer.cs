/*
 * Fills the presentation model's LST search model from a response listing ids and names, plus the
 * selected id and the current supplier's ids. Requests are sent only while LST refresh is enabled.
 * When a request is skipped, the class records that a refresh is owed and exposes this through
 * RefreshRequired. Each executed response clears that flag again.
 */
using System;
using System.Collections.Generic;

using com.selriro.brarivan.j2pcl.math;

using weldedex.brarivan.toolkit;
using weldedex.brarivan.transfer;

using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.lists;
using com.selriro.brarivan.cloud.model;

namespace com.selriro.brarivan.cloud.consumer
{
	public class LSTConsumer : DataConsumer 
	{
		private readonly FoodApp sellyapplet;
		
		/// <summary>
		/// Set when getResponseProperties skips a request, and cleared in executeResponse's finally
		/// block.
		/// </summary>
		private bool requiresRefresh;
		
		public LSTConsumer(FoodApp app)
		{
			sellyapplet = app;
			requiresRefresh = false;

			fieldDefaultResponseProperties = new Property[]{
			    new Property("SORTIMENT", TypeHelper.TYPEOF_S_A, "LST_ID"), 		//LST_ID
			    new Property("SORTIMENT", TypeHelper.TYPEOF_S_A, "SRTM_NAME"), 	//SRTM_NAME
			    new Property("SORTIMENT", TypeHelper.TYPEOF_S, "LST_ID"), 		//selected LST_ID
			    new Property("SUPPLIER", TypeHelper.TYPEOF_S, "LIF_ID_ALL"), 		//input-LIF_ID
			    new Property("SUPPLIER", TypeHelper.TYPEOF_S, "ZLF_ID_ALL"), 		//input-ZLF_ID
			};
			fieldResponseProperties = new Property[fieldDefaultResponseProperties.Length];
		}		
		
		public override void executeResponse()
		{
		    LSTSearchModel slsm = sellyapplet.PresentationModel.LSTSearchModel;
		    try
			{
				BigDecimal[] LST_IDs = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[0].Value);
				string[] SRTM_NAMEs = (string[]) fieldResponseProperties[1].Value;

				BigDecimal selectedLST_ID = FoodAppUtils.getBigDecimal(fieldResponseProperties[2].Value);
				BigDecimal LIF_ID = FoodAppUtils.getBigDecimal(fieldResponseProperties[3].Value);
				BigDecimal ZLF_ID = FoodAppUtils.getBigDecimal(fieldResponseProperties[4].Value);
				
				LIF currentsupplier = LIF.instance(LIF_ID, ZLF_ID, sellyapplet.PresentationModel.ELLSearchModel.List);
				// Cleared before the empty check, so a response without ids leaves the model empty
				// for the new supplier.
				slsm.clear(currentsupplier);
				
				if (LST_IDs == null || LST_IDs.Length == 0) 
				{
					return;
				}
				
				LST[] alsts = new LST[LST_IDs.Length];
				// Carries only the selected id, with a null name, and addAll receives it alongside
				// the list built below.
				LST selectedlst = new LST(selectedLST_ID, null);
				
				for (int i = 0; i < LST_IDs.Length; i++) {
					alsts[i] = new LST(LST_IDs[i], SRTM_NAMEs[i]);
				}
				
				slsm.addAll(alsts, selectedlst, currentsupplier);
			}
			catch (Exception e)
			{
				sellyapplet.handleException(e);
			}
			finally
			{
				// Listeners are notified on every path, including an empty response and a failure.
				slsm.notifyDataHasChanged();
				
				requiresRefresh = false;
			}
		}
		
		public override Property[] getResponseProperties(bool datarequestahead)
		{
			// With refresh disabled, the method returns null instead of request properties and
			// sets the flag so a caller can see through RefreshRequired that a request is still
			// due.
			if (sellyapplet.PresentationModel.LSTRefreshEnabled)
			{
				return base.getResponseProperties(datarequestahead);
			}
			else
			{
				requiresRefresh = true;
				return null;
			}
		}

		public virtual bool RefreshRequired 
		{
			get 
			{
				return requiresRefresh;
			}
			set 
			{
				this.requiresRefresh = value;
			}
		}
		
	}
}
