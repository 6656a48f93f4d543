/*
 * Builds the BST list for a supplier search from a response of parallel arrays. executeResponse
 * resolves the searched supplier from two single ids and clears the BST model for it. It keeps
 * only rows whose supplier and LKD both resolve against the ELL model list. It then hands the kept
 * rows and a looked-up BST to addAll, and the model is notified on every exit.
 */
namespace com.selriro.brarivan.cloud.consumer
{
	using System;
	using com.selriro.brarivan.cloud.app;
	using com.selriro.brarivan.cloud.beans;
	using com.selriro.brarivan.cloud.lists;
	using com.selriro.brarivan.cloud.model;
	using com.selriro.brarivan.j2pcl.math;
	using com.selriro.brarivan.j2pcl.util;
	using android.text;

	using FoodApp = com.selriro.brarivan.cloud.app.FoodApp;
	using BST = com.selriro.brarivan.cloud.beans.BST;
	using LKD = com.selriro.brarivan.cloud.beans.LKD;
	using BSTSearchModel = com.selriro.brarivan.cloud.lists.BSTSearchModel;
	using ELLSearchModel = com.selriro.brarivan.cloud.lists.ELLSearchModel;
	using Property = weldedex.brarivan.transfer.Property;
	using DataConsumer = weldedex.brarivan.toolkit.DataConsumer;

	public class BSTConsumer : DataConsumer
	{
		private readonly FoodApp sellyapplet;

		public BSTConsumer(FoodApp app)
		{
			this.sellyapplet = app;

			// Slots 8 and 9 are single values and all others are arrays, with only the first
			// element of slot 0 read. executeResponse reads by these positions, so the order
			// matters.
			fieldDefaultResponseProperties = new Property[] {new Property("_WSTXX", TypeHelper.TYPEOF_S_A, "WSTXROW_E_BSK_TV_PING"), new Property("E_BSK_TV", TypeHelper.TYPEOF_S_A, "BSKTV_ID"), new Property("E_BSK_TV", TypeHelper.TYPEOF_S_A, "BSKTV_LIF_ID"), new Property("E_BSK_TV", TypeHelper.TYPEOF_S_A, "BSKTV_LIF_NAME"), new Property("E_BSK_TV", TypeHelper.TYPEOF_S_A, "BSKTV_LFK_NR"), new Property("E_BSK_TV", TypeHelper.TYPEOF_S_A, "BSKTV_BDAT"), new Property("E_BSK_TV", TypeHelper.TYPEOF_S_A, "BSKTV_WERT"), new Property("E_BSK_TV", TypeHelper.TYPEOF_S_A, "BSKTV_WRG_ID"), new Property("SUPPLIER", TypeHelper.TYPEOF_S, "LIF_ID_ALL"), new Property("SUPPLIER", TypeHelper.TYPEOF_S, "ZLF_ID_ALL"), new Property("E_BSK_TV", TypeHelper.TYPEOF_S_A, "BSKTV_INFO")};
			fieldResponseProperties = new Property[fieldDefaultResponseProperties.Length];
		}

		public override void executeResponse()
		{
			BSTSearchModel newBstmodel = sellyapplet.PresentationModel.BSTSearchModel;
			ELLSearchModel ellmodel = sellyapplet.PresentationModel.ELLSearchModel;
			try
			{
				string[] ids = (string[])fieldResponseProperties[0].Value;
				BigDecimal[] idarray = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[1].Value);
				BigDecimal[] lkfids = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[2].Value);
				string[] namevec = (string[])fieldResponseProperties[3].Value;
				string[] nrVector = (string[])fieldResponseProperties[4].Value;
				string[] dateVector = (string[])fieldResponseProperties[5].Value;
				string[] value = (string[])fieldResponseProperties[6].Value;
				BigDecimal[] wrgarray = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[7].Value);
				BigDecimal lifsid = FoodAppUtils.getBigDecimal(fieldResponseProperties[8].Value);
				BigDecimal zlif_id_all = FoodAppUtils.getBigDecimal(fieldResponseProperties[9].Value);
				string[] infos = (string[])fieldResponseProperties[10].Value;

				// The first element of slot 0 becomes the id of a BST to look up. A null or empty
				// array gives null.
				BigDecimal executedLISId = ids != null && ids.Length > 0 ? FoodAppUtils.makeId(ids[0]) : null;

				LIF lif4searchparams = com.selriro.brarivan.cloud.beans.LIF.instance(lifsid, zlif_id_all, ellmodel.List);

				// Cleared before the empty check, so a response with no rows leaves the model
				// empty for this supplier.
				newBstmodel.clear(lif4searchparams);
				if(idarray == null || idarray.Length == 0)
				{
					return;
				}

				J2CVector<BST> ll = new J2CVector<BST>();
				// Looked up in the model's list as it stands after clear, then passed to addAll
				// along with the kept rows.
				BST checkbst = com.selriro.brarivan.cloud.beans.BST.instance(executedLISId, newBstmodel.List);
				for (int i = 0; i < idarray.Length; ++i)
				{
					// A null lkfids array drops every row, and a row whose supplier id is ZERO is
					// dropped.
					if(lkfids != null && !BigDecimal.ZERO.Equals(lkfids[i]))
					{
						BST newbst = new BST(idarray[i], lkfids[i], namevec[i], nrVector[i], dateVector[i], value[i], wrgarray[i], infos[i]);
						LIF lif4bst = newbst.getLIF(ellmodel.List);
						LKD lkd4bst = newbst.getLKD(ellmodel.List);
						// A row is kept only if its LIF exists with a nonzero id and a non-null,
						// non-empty name, and its LKD exists with a nonzero id.
						if(lif4bst != null && !BigDecimal.ZERO.Equals(lif4bst.id) && !TextUtils.isEmpty(lif4bst.name) && lkd4bst != null && !BigDecimal.ZERO.Equals(lkd4bst.id))
						{
							ll.Add(newbst);
						}
					}
				}
				newBstmodel.addAll(ll, checkbst, lif4searchparams);
			}
			catch(Exception ex)
			{
				sellyapplet.handleException(ex);
			}
			finally
			{
				// Runs after early returns and handled exceptions alike.
				newBstmodel.notifyDataHasChanged();
			}
		}
	}
}
