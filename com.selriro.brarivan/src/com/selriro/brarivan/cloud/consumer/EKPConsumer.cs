/*
 * Turns a server response describing one basket list into position objects in the presentation
 * model. The constructor fixes the order of the requested response properties, and executeResponse
 * reads the answered values back by that same position. For each basket position it builds an
 * article object and a position object that share a running position number and a supplier object
 * cached per supplier id. getResponseProperties only lets a request go out while position refresh
 * is enabled, and otherwise records that a refresh is still owed. executeResponse clears that
 * record once it has run.
 */
using System;
using System.Collections.Generic;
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
	public class EKPConsumer : DataConsumer
	{
		/// <summary>
		/// Application object that gives access to the presentation models and the central
		/// exception handler.
		/// </summary>
		private readonly FoodApp sellyapplet;
	
		private const string LOGTAG = "EKPConsumer";
	
		/// <summary>
		/// Set by getResponseProperties when it declines to build a request and cleared at the end
		/// of every executeResponse; readable and writable through RefreshRequired.
		/// </summary>
		private bool requiresRefresh;
	
		public EKPConsumer(FoodApp app)
		{
            this.sellyapplet = app;
            this.requiresRefresh = false;
			// Slot 0 is an outgoing mode switch that getResponseProperties overwrites;
			// executeResponse reads slots 1 to 40 by index, so inserting or reordering entries
			// shifts every later read. TYPEOF_S entries carry one value, TYPEOF_S_A string arrays
			// and TYPEOF_D_A the single double array.
			this.fieldDefaultResponseProperties = new Property[] {
				new Property("ENVIRONMENT", TypeHelper.TYPEOF_S, "TOGGLE_EKLMODE_MOBILE"),new Property("EKL", TypeHelper.TYPEOF_S_A, "BSPT_ID"),new Property("EKL", TypeHelper.TYPEOF_S_A, "ART_NAME"),new Property("EKL", TypeHelper.TYPEOF_S_A, "WST_ID"),new Property("EKL", TypeHelper.TYPEOF_D_A, "GEB_PRICE"),new Property("EKL", TypeHelper.TYPEOF_S_A, "WST_PRSE1"),new Property("EKL", TypeHelper.TYPEOF_S, "CURRENCY_CODE"),new Property("EKL", TypeHelper.TYPEOF_S_A, "GEB_TYPE"),new Property("EKL", TypeHelper.TYPEOF_S_A, "GEB_INFO"),new Property("EKL", TypeHelper.TYPEOF_S_A, "ART_EE"),new Property("EKL", TypeHelper.TYPEOF_S_A, "WST_ANZ"),new Property("EKL", TypeHelper.TYPEOF_S_A, "ART_NO"),new Property("EKL", TypeHelper.TYPEOF_S_A, "WST_PIC_ID"),new Property("EKL", TypeHelper.TYPEOF_S_A, "PRD_ID"),new Property("EKL", TypeHelper.TYPEOF_S_A, "WST_LIFNAME"),new Property("EKL", TypeHelper.TYPEOF_S_A, "POS_0RM"),new Property("EKL", TypeHelper.TYPEOF_S_A, "WST_VLS_ID"),new Property("EKL", TypeHelper.TYPEOF_S_A, "WST_VST_ID"),new Property("EKL", TypeHelper.TYPEOF_S_A, "EKP_LIF_ID"),new Property("EKL", TypeHelper.TYPEOF_S_A, "WST_LST_CODE"),new Property("EKL", TypeHelper.TYPEOF_S_A, "ART_GROUP"),new Property("EKL", TypeHelper.TYPEOF_S_A, "WST_WRG_ID"),new Property("EKL", TypeHelper.TYPEOF_S, "EKL_ID"),new Property("EKL", TypeHelper.TYPEOF_S_A, "EKP_SORT"),new Property("EKL", TypeHelper.TYPEOF_S_A, "WST_DEL"),new Property("EKL", TypeHelper.TYPEOF_S_A, "ART_ME"),new Property("EKL", TypeHelper.TYPEOF_S, "EKL_ID"),new Property("EKL", TypeHelper.TYPEOF_S_A, "ART_BST_ME"),new Property("EKL", TypeHelper.TYPEOF_S_A, "ART_BRAND"),new Property("EKL", TypeHelper.TYPEOF_S_A, "ART_EAN"),new Property("EKL", TypeHelper.TYPEOF_S_A, "ART_INFO"),new Property("EKL", TypeHelper.TYPEOF_S_A, "ART_INFO2"),new Property("EKL", TypeHelper.TYPEOF_S_A, "WST_WEK_INFO_LOGISTIC"),new Property("EKL", TypeHelper.TYPEOF_S_A, "WST_WEK_INFO_TIME"),new Property("EKL", TypeHelper.TYPEOF_S_A, "WST_WET_BITS"),new Property("EKL", TypeHelper.TYPEOF_S_A, "ART_NGEG"),new Property("EKL", TypeHelper.TYPEOF_S_A, "ART_BGEG"),new Property("EKL", TypeHelper.TYPEOF_S_A, "ART_SUBGROUP"),new Property("EKL", TypeHelper.TYPEOF_S_A, "PAT_CODE"),new Property("EKL", TypeHelper.TYPEOF_S_A, "ART_GE"),new Property("EKL", TypeHelper.TYPEOF_S_A, "ART_BLS")
			};
            // Holds the answered values slot for slot, with the same length as the request list.
            this.fieldResponseProperties = new Property[fieldDefaultResponseProperties.Length];
		}

		public override void executeResponse()
		{
			// Fetched outside the try so the finally block can notify it even when parsing throws.
			EKPSearchModel searchModel = this.sellyapplet.PresentationModel.EKPSearchModel;
			try
			{
				// The loop below runs over this array's length, so each per-position array indexed
				// by i must be at least this long.
				BigDecimal[] arraybasketpositionids = FoodAppUtils.getBigDecimalArray(this.fieldResponseProperties[1].Value);
				string[] arraybspids = (string[])this.fieldResponseProperties[2].Value;
				BigDecimal[] arrayarticlesids = FoodAppUtils.getBigDecimalArray(this.fieldResponseProperties[3].Value);
				double[] arraypricesexvat = (double[])this.fieldResponseProperties[4].Value;
				BigDecimal[] arraypricesbasevat = FoodAppUtils.getBigDecimalArray(this.fieldResponseProperties[5].Value);
				string currencycode = (string)this.fieldResponseProperties[6].Value;
				string[] arraytypecodes = (string[])this.fieldResponseProperties[7].Value;
				string[] arrayinfos = (string[])this.fieldResponseProperties[8].Value;
				string[] arrayorderenglishs = (string[])this.fieldResponseProperties[9].Value;
				BigDecimal[] arraymaxquanbasepos = FoodAppUtils.getBigDecimalArray(this.fieldResponseProperties[10].Value);
				string[] arraypicids = (string[])this.fieldResponseProperties[11].Value;
				BigDecimal[] arrayproductids = FoodAppUtils.getBigDecimalArray(this.fieldResponseProperties[12].Value);
				BigDecimal[] arraysupinfo = FoodAppUtils.getBigDecimalArray(this.fieldResponseProperties[13].Value);
				string[] arraylogilabels = (string[])this.fieldResponseProperties[14].Value;
				BigDecimal[] arraybarcode = FoodAppUtils.getBigDecimalArray(this.fieldResponseProperties[15].Value);
				BigDecimal[] arraysortkeys = FoodAppUtils.getBigDecimalArray(this.fieldResponseProperties[16].Value);
				BigDecimal[] arraylifids = FoodAppUtils.getBigDecimalArray(this.fieldResponseProperties[17].Value);
				BigDecimal[] arraylstpos = FoodAppUtils.getBigDecimalArray(this.fieldResponseProperties[18].Value);
				string[] arraymodcodes = (string[])this.fieldResponseProperties[19].Value;
				string[] arraywarranties = (string[])this.fieldResponseProperties[20].Value;
				BigDecimal[] arrayStates = FoodAppUtils.getBigDecimalArray(this.fieldResponseProperties[21].Value);
				// A single id shared by every position built from this response.
				BigDecimal parentid = FoodAppUtils.getBigDecimal(this.fieldResponseProperties[22].Value);
                BigDecimal[] parquax = FoodAppUtils.getBigDecimalArray(this.fieldResponseProperties[23].Value);
                BigDecimal[] pargrs = FoodAppUtils.getBigDecimalArray(this.fieldResponseProperties[24].Value);
                BigDecimal[] arrayEkpVkk = FoodAppUtils.getBigDecimalArray(this.fieldResponseProperties[25].Value);
				BigDecimal eklid = FoodAppUtils.getBigDecimal(this.fieldResponseProperties[26].Value);
                BigDecimal[] arrayMpricesbasevat = FoodAppUtils.getBigDecimalArray(this.fieldResponseProperties[27].Value);
                string[] arrayZoneTriggers = (string[])this.fieldResponseProperties[28].Value;
                string[] arrayFavouriteTriggers = (string[])this.fieldResponseProperties[29].Value;
                string[] ArrayCPC = (string[])this.fieldResponseProperties[30].Value;
                string[] ArrayCPCComment = (string[])this.fieldResponseProperties[31].Value;
                string[] ArrayCPCUrl = (string[])this.fieldResponseProperties[32].Value;
                string[] ArrayCPCSpecialPrice = (string[])this.fieldResponseProperties[33].Value;
                BigDecimal[] arrayStockLocatorIDs = FoodAppUtils.getBigDecimalArray(this.fieldResponseProperties[34].Value);
                BigDecimal[] arrayA2BME = FoodAppUtils.getBigDecimalArray(this.fieldResponseProperties[35].Value);
                BigDecimal[] arrayACN = FoodAppUtils.getBigDecimalArray(this.fieldResponseProperties[36].Value);
                string[] arrayLongDescription = (string[])this.fieldResponseProperties[37].Value;
                string[] arrayContent = (string[])this.fieldResponseProperties[38].Value;
                string[] arrayAEC = (string[])this.fieldResponseProperties[39].Value;
                string[] arrayAECT = (string[])this.fieldResponseProperties[40].Value;
				// A key holding only the list id, used to find the stored list object.
				EKL eklkey = new EKL(eklid, null, null, null, null, null, null, null, 0, null, null, null);
				// eklkey is replaced by the model's stored list, and the position model is cleared
				// for it before any early return, so an empty or skipped response leaves that list
				// with no positions.
				searchModel.clear(eklkey = this.sellyapplet.PresentationModel.EKLSearchModel.getItem(eklkey));
				// The model stays cleared, and the finally block still notifies and resets the
				// refresh flag.
				if (arraybasketpositionids == null || arraybasketpositionids.Length == 0)
					return;
				// This list constant is cleared but never filled from the response.
				if (FoodAppConstant.EKL0Dyn4DiffList.Equals(eklkey))
					return;
                // For a favourite list, only positions whose supplier id equals the list's own
                // supplier id are kept.
                bool flagFavouriteList = eklkey != null && eklkey.favouriteList;
				J2CVector<EKP> ekpList = new J2CVector<EKP>(arraybasketpositionids.Length);
				// Caches supplier objects by id, so LIF.instance is searched against the supplier
				// list once per distinct supplier. Only hits are stored, so an id that is not
				// found is searched again on each row.
				Hashtable<BigDecimal, LIF> precomputedLifs = new Hashtable<BigDecimal, LIF>(this.sellyapplet.PresentationModel.ELLSearchModel.size() + 2);
				int positionNr = 1;
				for (int i = 0; i < arraybasketpositionids.Length; i++)
				{
					// A null supplier id becomes zero so it can still serve as a cache key. The
					// raw value, possibly null, is what goes into the article.
					BigDecimal lifid = arraylstpos[i] == null ? BigDecimal.ZERO : arraylstpos[i];
					LIF precomputedLIF = precomputedLifs[lifid];
					if (precomputedLIF == null)
					{
						LIF lifCandidate = LIF.instance(lifid, this.sellyapplet.PresentationModel.ELLSearchModel.List);
						if (lifCandidate != null)
						{
							precomputedLIF = lifCandidate;
							precomputedLifs[lifid] = precomputedLIF;
						}
					}
					// For ordinary lists every row passes this test.
					if (!flagFavouriteList || eklkey.lifid.Equals(lifid))
					{
						// Combines row i of every article array with the shared currency code, the
						// cached supplier and the current position number.
						WST wstkey = new WST(
							arrayarticlesids[i],
							arraybspids[i],
							arraylogilabels[i],
							arraypicids[i],
							new BigDecimal(arraypricesexvat[i]),
							arraypricesbasevat[i],
							currencycode,
							arraytypecodes[i],
							arrayinfos[i],
							arrayorderenglishs[i],
							arraymaxquanbasepos[i],
							arrayproductids[i],
							arraysupinfo[i],
							arraysortkeys[i],
							arraylifids[i],
							arraylstpos[i],
							arrayStates[i],
							arraymodcodes[i],
							arraywarranties[i],
							precomputedLIF,
							positionNr,
							arrayZoneTriggers[i],
							arrayFavouriteTriggers[i],
							ArrayCPC[i],
							ArrayCPCComment[i],
							ArrayCPCUrl[i],
							ArrayCPCSpecialPrice[i],
							arrayStockLocatorIDs[i],
							arrayA2BME[i],
							arrayACN[i],
							arrayLongDescription[i],
							arrayContent[i],
							arrayAEC[i],
							arrayAECT[i]
						);
						// The position shares the row's basket id, barcode value and group value
						// with the list-wide parent id.
						EKP entryEkp = new EKP(
							arraybasketpositionids[i],
							arraybspids[i],
							arraybarcode[i],
							wstkey,
							parentid,
							arrayEkpVkk[i],
							positionNr,
							pargrs[i]);
						// A missing sort value becomes -9999.
						entryEkp.Sort = parquax[i] == null ? -9999 : (long)parquax[i];
						ekpList.Add(entryEkp);
						// A missing basket quantity becomes -1. The article's value is then copied
						// to the position so both hold the same number.
						wstkey.setAdded2BasketME(arrayMpricesbasevat[i] == null ? -1 : (int)arrayMpricesbasevat[i], true);
						entryEkp.setAdded2BasketME(wstkey.Added2BasketME, true);
						// Remark and header rows reuse the current number without advancing it.
						// Starting at 1, the rows header, item, item get 1, 1 and 2.
						if (!entryEkp.RemarkOrHeader)
							++positionNr;
					}
				}
				// Nothing is added if any row throws, because this call comes after the whole
				// loop.
				searchModel.addAll(ekpList, null, this.sellyapplet.PresentationModel.EKLSearchModel.getItem(eklkey));
			}
			catch (System.Exception e)
			{
				// The position model keeps the cleared state, and the error goes to the
				// application's handler.
				this.sellyapplet.handleException(e);
			}
			finally
			{
				// Runs on every path, including both early returns, so listeners always see the
				// clear and the refresh flag is always reset.
				searchModel.notifyDataHasChanged();
				this.requiresRefresh = false;
			}
		}
		
		/// <summary>
		/// When refresh is enabled, the mode slot gets a fixed value and the base class builds the
		/// request. Otherwise no properties are returned and the pending refresh is recorded for
		/// RefreshRequired.
		/// </summary>
		public override Property[] getResponseProperties(bool datarequestahead)
		{
			if (this.sellyapplet.PresentationModel.EKPRefreshEnabled)
			{
				this.fieldDefaultResponseProperties[0].Value = "MODE_EKL_SELLYPING20";
				return base.getResponseProperties(datarequestahead);
			}
			else
			{
				this.requiresRefresh = true;
				return null;
			}
		}

		/// <summary>
		/// Lets callers read whether a declined refresh is still owed, and reset it.
		/// </summary>
		public virtual bool RefreshRequired
		{
			get
			{
				return this.requiresRefresh;
			}
			set
			{
				this.requiresRefresh = value;
			}
		}
	}
}
