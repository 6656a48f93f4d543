/*
 * Builds the LGP list from a response of parallel arrays, one entry per row. The request range and
 * article count are applied to the model first. Each row then becomes a WST and an LGP, with its
 * supplier looked up and cached per id and its position numbered from the model's fetch offset.
 * Basket units are copied from the WST to the LGP. The rows are added to the model under the LGB
 * currently selected in the LGB model. The model is notified on every path.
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
using Integer = System.Int32;
namespace com.selriro.brarivan.cloud.consumer
{






	public class LGPConsumer : DataConsumer
	{

		private readonly FoodApp sellyapplet;


		private const string LOGTAG = "LGPConsumer";

		/// <summary>
		/// Row-span threshold: a requested range narrower than this replaces the server count with
		/// the range end.
		/// </summary>
		private const int rangeMaxRows = 100;

		public LGPConsumer (FoodApp app)
		{
			sellyapplet = app;
			// Slots are read by position in executeResponse: slots 0 to 42 hold one array entry
			// per row, 43 the count, 44 the range pair and 45 the search text.
			base.fieldDefaultResponseProperties = new Property[] { new Property("_LGL", TypeHelper.TYPEOF_S_A, "LGP_ID"), new Property("_LGL", TypeHelper.TYPEOF_S_A, "LGP_ART_NAME"), new Property("_LGL", TypeHelper.TYPEOF_S_A, "LGP_WST_ID"), new Property("_LGL", TypeHelper.TYPEOF_S_A, "LGP_WST_PRSE"), new Property("_LGL", TypeHelper.TYPEOF_S_A, "LGP_WST_PRSE1"), new Property("_LGL", TypeHelper.TYPEOF_S_A, "LGP_WRG_CODE"), new Property("_LGL", TypeHelper.TYPEOF_S_A, "LGP_WST_PAKE"), new Property("_LGL", TypeHelper.TYPEOF_S_A, "LGP_WST_PAKI"), new Property("_LGL", TypeHelper.TYPEOF_S_A, "LGP_WST_PAKE1"), new Property("_LGL", TypeHelper.TYPEOF_S_A, "LGP_WST_ANZ"), new Property("_LGL", TypeHelper.TYPEOF_S_A, "LGP_WST_BSTNR"), new Property("_LGL", TypeHelper.TYPEOF_S_A, "LGP_PIC_ID"), new Property("_LGL", TypeHelper.TYPEOF_S_A, "LGP_PRD_ID"), new Property("_LGL", TypeHelper.TYPEOF_S_A, "LGP_LIF_NAME"), new Property("_LGL", TypeHelper.TYPEOF_S_A, "LGP_POS_0RM"), new Property("_LGL", TypeHelper.TYPEOF_S_A, "LGP_VLS_ID"), new Property("_LGL", TypeHelper.TYPEOF_S_A, "LGP_VST_ID"), new Property("_LGL", TypeHelper.TYPEOF_S_A, "LGP_LIF_ID"), new Property("_LGL", TypeHelper.TYPEOF_S_A, "LGP_LST_CODE"), new Property("_LGL", TypeHelper.TYPEOF_S_A, "LGP_WGR_NAME"), new Property("_LGL", TypeHelper.TYPEOF_S_A, "LGP_WRG_ID"), new Property("_LGL", TypeHelper.TYPEOF_S_A, "LGP_SORT"), new Property("_LGL", TypeHelper.TYPEOF_S_A, "LGP_WSTDELFLAG"), new Property("_LGL", TypeHelper.TYPEOF_S_A, "LGP_POS_MENGE"), new Property("_LGL", TypeHelper.TYPEOF_S_A, "LGP_ART_ME"), new Property("_LGL", TypeHelper.TYPEOF_S_A, "LGP_LRZ_CODE"), new Property("_LGL", TypeHelper.TYPEOF_S_A, "LGP_WST_EAN13"), new Property("_LGL", TypeHelper.TYPEOF_S_A, "LGP_WST_KINF"), new Property("_LGL", TypeHelper.TYPEOF_S_A, "LGP_WST_KINF2"), new Property("_LGL", TypeHelper.TYPEOF_S_A, "LGP_WEK_INFO_LOGISTIC"), new Property("_LGL", TypeHelper.TYPEOF_S_A, "LGP_WEK_INFO_TIME"), new Property("_LGL", TypeHelper.TYPEOF_S_A, "LGP_WET_BITS"), new Property("_LGL", TypeHelper.TYPEOF_S_A, "LGP_WST_INH_N"), new Property("_LGL", TypeHelper.TYPEOF_S_A, "LGP_WST_INH_B"), new Property("_LGL", TypeHelper.TYPEOF_S_A, "LGP_WUG_NAME"), new Property("_LGL", TypeHelper.TYPEOF_S_A, "LGP_PAT_CODE"), new Property("_LGL", TypeHelper.TYPEOF_S_A, "LGP_GEH_CODE"), new Property("_LGL", TypeHelper.TYPEOF_S_A, "LGP_SBLS"), new Property("_LGL", TypeHelper.TYPEOF_S_A, "LGP_LGO_NAME"), new Property("_LGL", TypeHelper.TYPEOF_S_A, "LGP_LGB_NAME"), new Property("_LGL", TypeHelper.TYPEOF_S_A, "LGP_LGB_ID"), new Property("_LGL", TypeHelper.TYPEOF_S_A, "LGP_LGO_ID"), new Property("_LGL", TypeHelper.TYPEOF_S_A, "LGP_LGS_ID"), new Property("_LGL", TypeHelper.TYPEOF_S, "LGP_COUNT"), new Property("_LGL", TypeHelper.TYPEOF_I_A, "LGP_REQUEST_RANGE"), new Property("_LGL", TypeHelper.TYPEOF_S, "LGP_SEARCH_TEXT") };
			base.fieldResponseProperties = new Property[base.fieldDefaultResponseProperties.Length];
		}

		public override void executeResponse ()
		{

			LGPSearchModel model = sellyapplet.PresentationModel.LGPSearchModel;
			try {
				BigDecimal[] ids = FoodAppUtils.getBigDecimalArray (base.fieldResponseProperties [0].Value);
				string[] artNames = (string[])base.fieldResponseProperties [1].Value;
				BigDecimal[] wstIDs = FoodAppUtils.getBigDecimalArray (base.fieldResponseProperties [2].Value);
				BigDecimal[] wstPrices = FoodAppUtils.getBigDecimalArray (base.fieldResponseProperties [3].Value);
				BigDecimal[] wstPrices1 = FoodAppUtils.getBigDecimalArray (base.fieldResponseProperties [4].Value);
				string[] wstCodes = (string[])base.fieldResponseProperties [5].Value;
				string[] wstPakE = (string[])base.fieldResponseProperties [6].Value;
				string[] wstPakI = (string[])base.fieldResponseProperties [7].Value;
				string[] wstPakE1 = (string[])base.fieldResponseProperties [8].Value;
				BigDecimal[] wstAnzs = FoodAppUtils.getBigDecimalArray (base.fieldResponseProperties [9].Value);
				string[] wstBSTNR = (string[])base.fieldResponseProperties [10].Value;
				BigDecimal[] picIDs = FoodAppUtils.getBigDecimalArray (base.fieldResponseProperties [11].Value);
				BigDecimal[] prdIDs = FoodAppUtils.getBigDecimalArray (base.fieldResponseProperties [12].Value);
				string[] lifNames = (string[])base.fieldResponseProperties [13].Value;
				BigDecimal[] pos0RMs = FoodAppUtils.getBigDecimalArray (base.fieldResponseProperties [14].Value);
				BigDecimal[] vlsIDs = FoodAppUtils.getBigDecimalArray (base.fieldResponseProperties [15].Value);
				BigDecimal[] vstIDs = FoodAppUtils.getBigDecimalArray (base.fieldResponseProperties [16].Value);
				BigDecimal[] lifIDs = FoodAppUtils.getBigDecimalArray (base.fieldResponseProperties [17].Value);
				string[] lstCodes = (string[])base.fieldResponseProperties [18].Value;
				string[] wgrNames = (string[])base.fieldResponseProperties [19].Value;
				BigDecimal[] wrgIDs = FoodAppUtils.getBigDecimalArray (base.fieldResponseProperties [20].Value);
				BigDecimal[] sorts = FoodAppUtils.getBigDecimalArray (base.fieldResponseProperties [21].Value);
				BigDecimal[] wstDelFlags = FoodAppUtils.getBigDecimalArray (base.fieldResponseProperties [22].Value);
				BigDecimal[] posMENGEs = FoodAppUtils.getBigDecimalArray (base.fieldResponseProperties [23].Value);
				BigDecimal[] unitIDs = FoodAppUtils.getBigDecimalArray (base.fieldResponseProperties [24].Value);
				string[] lrzCodes = (string[])base.fieldResponseProperties [25].Value;
				string[] wstEAN13s = (string[])base.fieldResponseProperties [26].Value;
				string[] wstKInfs = (string[])base.fieldResponseProperties [27].Value;
				string[] wstKInf2s = (string[])base.fieldResponseProperties [28].Value;
				string[] logisticsInfoTexts = (string[])base.fieldResponseProperties [29].Value;
				string[] timeInfoTexts = (string[])base.fieldResponseProperties [30].Value;
				BigDecimal[] wetBits = FoodAppUtils.getBigDecimalArray (base.fieldResponseProperties [31].Value);
				BigDecimal[] wstInhNs = FoodAppUtils.getBigDecimalArray (base.fieldResponseProperties [32].Value);
				BigDecimal[] wstInhBs = FoodAppUtils.getBigDecimalArray (base.fieldResponseProperties [33].Value);
				string[] wugNames = (string[])base.fieldResponseProperties [34].Value;
				string[] patCodes = (string[])base.fieldResponseProperties [35].Value;
				string[] gehCodes = (string[])base.fieldResponseProperties [36].Value;
				string[] lgoNames = (string[])base.fieldResponseProperties [37].Value;
				string[] lgbNames = (string[])base.fieldResponseProperties [38].Value;
				string[] lgbIDs = (string[])base.fieldResponseProperties [39].Value;
				BigDecimal[] lgoIDs = FoodAppUtils.getBigDecimalArray (base.fieldResponseProperties [40].Value);
				BigDecimal[] lgsIDs = FoodAppUtils.getBigDecimalArray (base.fieldResponseProperties [41].Value);
				BigDecimal[] pointSalesIDs = FoodAppUtils.getBigDecimalArray (base.fieldResponseProperties [42].Value);
				// A missing or unparsable count becomes -1 via the default passed to makeInteger.
				Integer? realArticleCount = FoodAppUtils.makeInteger ((string)base.fieldResponseProperties [43].Value, -1);
				Integer[] requestRange = (Integer[])base.fieldResponseProperties [44].Value;
				string artSearch = (string)base.fieldResponseProperties [45].Value;

				// The range counts only when exactly two values come back. Range [0, 50] spans 50,
				// less than 100, so the count becomes 50. Range [0, 300] spans 300, so the server
				// count is kept.
				bool hasRange = requestRange != null && requestRange.Length == 2;
				if (hasRange && (requestRange [1] - requestRange [0]) < rangeMaxRows) {
					realArticleCount = requestRange [1];
				}
				model.ArtSearch = artSearch;
				model.clear (sellyapplet.PresentationModel.LGBSearchModel.Selected);
				// A null count is stored as -1, which is the same value used when no count
				// arrives.
				model.RealArtCount = realArticleCount != null ? (Integer)realArticleCount : (Integer)(-1);
				// Without a valid range, -1, -1 is stored, so the model does not keep the previous
				// range.
				if (hasRange) {
					model.setRequestRange (requestRange [0], requestRange [1]);
				} else {
					model.setRequestRange (-1, -1);
				}
				// FetchOffset is read after clear and setRequestRange. Position numbers continue
				// from the model's offset for ranged fetches and start from 1 otherwise.
				int lIndex = hasRange ? model.FetchOffset : 0;
				if (ids == null || ids.Length == (0)) {
					return;
				}

				J2CVector<LGP> lgps = new J2CVector<LGP>(ids.Length);
				// The map caches one LIF per supplier id for the loop; its capacity is the ELL
				// list size plus 2.
				Hashtable<BigDecimal, LIF> supplierMap = new Hashtable<BigDecimal, LIF>(sellyapplet.PresentationModel.ELLSearchModel.size () + 2);
				int posCounter = 1;
				LIF lif;
				BigDecimal lif_id;
				WST wst;
				LGP lgp;
				for (int i = (0); i <ids.Length; i++) {
					// A null supplier id is keyed as ZERO so that it can be used in the map.
					lif_id = (lifIDs [i] == null ? BigDecimal.ZERO : lifIDs [i]);
					lif = supplierMap [lif_id];
					// A lookup miss yields null here. A null result from LIF.instance is not
					// cached, so the lookup repeats for that id and the WST gets a null supplier.
					if (lif == null) {
						LIF tmp = LIF.instance (lif_id, sellyapplet.PresentationModel.ELLSearchModel.List);
						if (tmp != null) {
							lif = tmp;
							supplierMap [lif_id] = lif;
						}
					}
					// Every array is indexed by i, so any array shorter than ids throws; the
					// exception goes to handleException and no rows are added.
					wst = new WST (wstIDs [i], artNames [i], lifNames [i], wstBSTNR [i], wstPrices [i], wstPrices1 [i], wstCodes [i], wstPakE [i], wstPakI [i], wstPakE1 [i], wstAnzs [i], picIDs [i], prdIDs [i], vlsIDs [i], vstIDs [i], lifIDs [i], wrgIDs [i], lstCodes [i], wgrNames [i], lif, lIndex + posCounter, lrzCodes [i], wstEAN13s [i], wstKInfs [i], wstKInf2s [i], logisticsInfoTexts [i], timeInfoTexts [i], wetBits [i], wstInhNs [i], wstInhBs [i], wugNames [i], patCodes [i], gehCodes [i], lgoNames [i]);
					lgp = new LGP (ids [i], artNames [i], pos0RMs [i], wst, lgoIDs [i], lgsIDs [i], pointSalesIDs [i], lgbNames [i], lgbIDs [i], posMENGEs [i], lIndex + posCounter, wstDelFlags [i]);
					// Rows without a sort value get -9999.
					lgp.Sort = sorts [i] != null ? (long)sorts [i] : -9999;
					lgps.Add (lgp);
					//items added to basket
					wst.setAdded2BasketME (unitIDs [i] != null ? (Integer)unitIDs [i] : (Integer)(-1), true);
					lgp.setAdded2BasketME (wst.Added2BasketME, true);
					// Only non-remark rows advance the counter, so a remark shares its number with
					// the next item. With offset 100, the rows item, remark, item get positions
					// 101, 102, 102.
					if (!lgp.RemarkOrHeader) {
						posCounter += 1;
					}
				}
				// No catch-all entry is passed; the rows are attached to the selected LGB.
				model.addAll (lgps, null, sellyapplet.PresentationModel.LGBSearchModel.Selected);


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
	}





}
