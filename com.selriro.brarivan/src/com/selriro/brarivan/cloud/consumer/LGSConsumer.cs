/*
 * Fills the LGS search model from a response of parallel arrays. executeResponse clears the model
 * and stores the filter id. It then adds one LGS per returned id together with a catch-all entry
 * that carries the filter id. The model comes from a virtual getter so subclasses can redirect it.
 * The model is notified on every path.
 */
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.lists;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.model;
using com.selriro.brarivan.j2pcl.math;
using com.selriro.brarivan.j2pcl.util;
using weldedex.brarivan.toolkit;
using weldedex.brarivan.transfer;
namespace com.selriro.brarivan.cloud.consumer
{


	public class LGSConsumer : DataConsumer
	{


		protected readonly FoodApp sellyapplet;
		public LGSConsumer (FoodApp app)
		{
			sellyapplet = app;
			base.fieldDefaultResponseProperties = new Property[] { new Property("_LGL", TypeHelper.TYPEOF_S_A, "LGS_LGS_ID"), new Property("_LGL", TypeHelper.TYPEOF_S_A, "LGS_LGS_NAME"), new Property("_LGL", TypeHelper.TYPEOF_S_A, "LGS_SORT"), new Property("_LGL", TypeHelper.TYPEOF_S, "LGS_LGS_ID"), new Property("_LGL", TypeHelper.TYPEOF_S_A, "LGS_LGS_INFO"), new Property("_LGL", TypeHelper.TYPEOF_S, "LGS_FILTER_ID") };
			base.fieldResponseProperties = new Property[base.fieldDefaultResponseProperties.Length];
		}

		public override void executeResponse ()
		{

			// The model is fetched before try so that finally can notify it even when a slot fails
			// to convert.
			LGSSearchModel model = getSearchModel ();
			try {
				BigDecimal[] ids = FoodAppUtils.getBigDecimalArray (base.fieldResponseProperties [0].Value);
				string[] names = (string[])base.fieldResponseProperties [1].Value;
				BigDecimal[] sorts = FoodAppUtils.getBigDecimalArray (base.fieldResponseProperties [2].Value);
				BigDecimal sid = FoodAppUtils.getBigDecimal (base.fieldResponseProperties [3].Value);
				string[] infos = (string[])base.fieldResponseProperties [4].Value;
				BigDecimal selectedFilterID = FoodAppUtils.getBigDecimal (base.fieldResponseProperties [5].Value);
				// The clear and the filter id are applied before the empty check, so an empty
				// response still resets the list and stores the filter.
				model.clear (null);
				model.SELECTED_FILTER_ID = selectedFilterID;
				if (ids == null || ids.Length == (0)) {
					return;
				}
				J2CVector<LGS> found = new J2CVector<LGS> ();
				// The catch-all entry carries only the filter id; its name, info and sort stay
				// null.
				LGS allLgs = new LGS (selectedFilterID, null, null, null);
				// No row is filtered out. names, infos and sorts are indexed in step with ids, so
				// shorter arrays throw and the exception goes to handleException.
				for (int i = (0); i < ids.Length; i++) {
					found.Add (new LGS (ids [i], names [i], infos [i], sorts [i]));
				}
				model.addAll (found, allLgs, null);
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
		/// Overriding this changes which model executeResponse clears, fills and notifies.
		/// </summary>
		protected virtual LGSSearchModel getSearchModel ()
		{
			return sellyapplet.PresentationModel.LGSSearchModel;
		}
	}



}
