/*
 * Fills the LGB search model from a response and updates the LGO and LGP models as well.
 * executeResponse reads the slots by position, clears the LGB model, sets its filter id, and
 * pushes the search text and the selected LGO into the sibling models. It then keeps only the rows
 * that belong to that LGO and adds them with a catch-all entry. The model getters are virtual so
 * subclasses can redirect every update.
 */
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.lists;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.consumer;
using com.selriro.brarivan.cloud.model;
using com.selriro.brarivan.j2pcl.math;
using com.selriro.brarivan.j2pcl.util;
using weldedex.brarivan.toolkit;
using weldedex.brarivan.transfer;
namespace com.selriro.brarivan.cloud.consumer
{



	public class LGBConsumer : DataConsumer
	{

		protected readonly FoodApp sellyapplet;

		public LGBConsumer (FoodApp app)
		{
			sellyapplet = app;
			base.fieldDefaultResponseProperties = new Property[] { new Property("_LGL", TypeHelper.TYPEOF_S_A, "LGB_LGB_ID"), new Property("_LGL", TypeHelper.TYPEOF_S_A, "LGB_LGB_NAME"), new Property("_LGL", TypeHelper.TYPEOF_S_A, "LGB_SORT"), new Property("_LGL", TypeHelper.TYPEOF_S_A, "LGB_LGO_ID"), new Property("_LGL", TypeHelper.TYPEOF_S, "LGB_LGB_ID"), new Property("_LGL", TypeHelper.TYPEOF_S, "LGO_FILTER_ID"), new Property("_LGL", TypeHelper.TYPEOF_S, "LGB_FILTER_ID"), new Property("_LGL", TypeHelper.TYPEOF_S_A, "LGB_LGB_INFO"), new Property("_LGL", TypeHelper.TYPEOF_S, "LGP_SEARCH_TEXT") };
			base.fieldResponseProperties = new Property[base.fieldDefaultResponseProperties.Length];
		}

		public override void executeResponse ()
		{

			// The model is fetched before try so that finally can notify it even when reading a
			// slot throws.
			LGBSearchModel model = getSearchModel ();
			try {
				BigDecimal[] ids = FoodAppUtils.getBigDecimalArray (base.fieldResponseProperties [0].Value);
				string[] names = (string[])base.fieldResponseProperties [1].Value;
				BigDecimal[] sorts = FoodAppUtils.getBigDecimalArray (base.fieldResponseProperties [2].Value);
				BigDecimal[] lgoIDs = FoodAppUtils.getBigDecimalArray (base.fieldResponseProperties [3].Value);
				BigDecimal eklDyn4ID = FoodAppUtils.getBigDecimal (base.fieldResponseProperties [4].Value);
				BigDecimal sid = FoodAppUtils.getBigDecimal (base.fieldResponseProperties [5].Value);
				BigDecimal selectedFilterID = FoodAppUtils.getBigDecimal (base.fieldResponseProperties [6].Value);
				string[] infos = (string[])base.fieldResponseProperties [7].Value;
				string artSearch = (string)base.fieldResponseProperties [8].Value;
				model.clear (null);
				model.SELECTED_FILTER_ID = selectedFilterID;
				// The search text and the LGO selection are set before the empty check, so they
				// change even when no LGB rows arrive.
				getLGPSearchModel ().ArtSearch = artSearch;
				LGO selectedLgo = new LGO (sid, null, null, null);
				getLGOSearchModel ().Selected = selectedLgo;
				// Selected is read back instead of reusing selectedLgo, so whatever the LGO model
				// holds after the set decides the filter; null ends the update.
				LGO lgo = getLGOSearchModel ().Selected;
				if (lgo == null) {
					return;
				}
				if (ids == null || ids.Length == (0)) {
					return;
				}
				J2CVector<LGB> found = new J2CVector<LGB> ();
				LGB allLgb = new LGB (selectedFilterID, null, null, null, null);
				for (int i = (0); i < ids.Length; i++) {
					// Only rows whose lgoIDs entry equals the selected LGO id are kept; with
					// lgo.id 7 and lgoIDs {7, 8, 7}, rows 0 and 2 reach the model. All arrays must
					// be at least as long as ids.
					if (lgo.id.Equals (lgoIDs [i])) {
						found.Add (new LGB (ids [i], names [i], sorts [i], lgoIDs [i], infos [i]));
					}
				}
				model.addAll (found, allLgb, lgo);
			} catch (System.Exception e) {
				sellyapplet.handleException (e);
			} finally {
				model.notifyDataHasChanged ();
			}
		}

		public override Property[] getResponseProperties (bool datarequestahead)
		{
			return base.getResponseProperties (datarequestahead);
		}

		/// <summary>
		/// executeResponse reaches the models only through these virtual getters, so an override
		/// changes where every update lands.
		/// </summary>
		protected virtual LGBSearchModel getSearchModel ()
		{
			return sellyapplet.PresentationModel.LGBSearchModel;
		}

		protected virtual LGOSearchModel getLGOSearchModel ()
		{
			return sellyapplet.PresentationModel.LGOSearchModel;
		}

		protected virtual LGPSearchModel getLGPSearchModel ()
		{
			return sellyapplet.PresentationModel.LGPSearchModel;
		}
	}




}
