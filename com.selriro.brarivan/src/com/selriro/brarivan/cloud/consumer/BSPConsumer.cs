/*
 * Turns a response of parallel per-row arrays into the line items of one BST and loads them into
 * the BSP search model. The constructor fixes the property order, and executeResponse reads the
 * filled slots by the same positions. It looks up the BST named by the single id in slot 25 and
 * keeps only rows whose slot-21 value equals that BST's id. For each kept row it builds a WST and
 * a BSP, totals the matching rows into the BST's sum and may seed the BSP history model. The BST
 * and BSP models are notified on every exit path.
 */
namespace com.selriro.brarivan.cloud.consumer
{
	using System;
	using com.selriro.brarivan.cloud.app;
	using com.selriro.brarivan.cloud.beans;
	using com.selriro.brarivan.cloud.lists;
	using com.selriro.brarivan.cloud.model;
	using FoodApp = com.selriro.brarivan.cloud.app.FoodApp;
	using BST = com.selriro.brarivan.cloud.beans.BST;
	using LIF = com.selriro.brarivan.cloud.beans.LIF;
	using WST = com.selriro.brarivan.cloud.beans.WST;
	using BSPSearchModel = com.selriro.brarivan.cloud.lists.BSPSearchModel;
	using BSTSearchModel = com.selriro.brarivan.cloud.lists.BSTSearchModel;
	using ELLSearchModel = com.selriro.brarivan.cloud.lists.ELLSearchModel;
	using BigDecimal = com.selriro.brarivan.j2pcl.math.BigDecimal;


	using com.selriro.brarivan.j2pcl.util;
	using Property = weldedex.brarivan.transfer.Property;
	using DataConsumer = weldedex.brarivan.toolkit.DataConsumer;

	/// <summary>
	/// This data consumer works ONLY for response data!
	/// </summary>
	public class BSPConsumer : DataConsumer
	{
		private readonly FoodApp sellyapplet;
		private const string LOGTAG = "BSPConsumer";

		/// <summary>
		/// Uses a "POS_DUMMY" property as slot 0, which executeResponse never reads.
		/// </summary>
		public BSPConsumer(FoodApp app) : this(app, new Property("ORDER", TypeHelper.TYPEOF_S_A, "POS_DUMMY"))
		{
		}

		/// <summary>
		/// Subclasses can swap in a different slot-0 property. The other 40 slots must stay as they
		/// are, because executeResponse reads them by position.
		/// </summary>
		protected internal BSPConsumer(FoodApp app, Property firstresponse)
		{
			this.sellyapplet = app;
			//First                : "POS_DUMMY"
			fieldDefaultResponseProperties = new Property[] {firstresponse, new Property("ORDER", TypeHelper.TYPEOF_S_A, "BSPT_ID"), new Property("ORDER", TypeHelper.TYPEOF_S_A, "ART_NAME"), new Property("ORDER", TypeHelper.TYPEOF_S_A, "WST_ID"), new Property("ORDER", TypeHelper.TYPEOF_D_A, "GEB_PRICE"), new Property("ORDER", TypeHelper.TYPEOF_S_A, "WST_PRSE1"), new Property("ORDER", TypeHelper.TYPEOF_S, "CURRENCY_CODE"), new Property("ORDER", TypeHelper.TYPEOF_S_A, "GEB_TYPE"), new Property("ORDER", TypeHelper.TYPEOF_S_A, "GEB_INFO"), new Property("ORDER", TypeHelper.TYPEOF_S_A, "ART_EE"), new Property("ORDER", TypeHelper.TYPEOF_S_A, "WST_ANZ"), new Property("ORDER", TypeHelper.TYPEOF_S_A, "ART_NO"), new Property("ORDER", TypeHelper.TYPEOF_S_A, "WST_PIC_ID"), new Property("ORDER", TypeHelper.TYPEOF_S_A, "PRD_ID"), new Property("ORDER", TypeHelper.TYPEOF_S_A, "WST_LIFNAME"), new Property("ORDER", TypeHelper.TYPEOF_S_A, "WST_VLS_ID"), new Property("ORDER", TypeHelper.TYPEOF_S_A, "WST_VST_ID"), new Property("ORDER", TypeHelper.TYPEOF_S_A, "BSPT_LIF_ID"), new Property("ORDER", TypeHelper.TYPEOF_S_A, "WST_LST_CODE"), new Property("ORDER", TypeHelper.TYPEOF_S_A, "ART_GROUP"), new Property("ORDER", TypeHelper.TYPEOF_S_A, "WST_WRG_ID"), new Property("ORDER", TypeHelper.TYPEOF_S_A, "BSPT_BST_ID_FROM_QUERY"), new Property("ORDER", TypeHelper.TYPEOF_S_A, "BSPT_SORT"), new Property("ORDER", TypeHelper.TYPEOF_S_A, "WST_DEL"), new Property("ORDER", TypeHelper.TYPEOF_S_A, "WST_BSP_MENGE"), new Property("ORDER", TypeHelper.TYPEOF_S, "BSPT_BST_ID_FROM_QUERY"), new Property("ORDER", TypeHelper.TYPEOF_S_A, "ART_BRAND"), new Property("ORDER", TypeHelper.TYPEOF_S_A, "ART_EAN"), new Property("ORDER", TypeHelper.TYPEOF_S_A, "ART_INFO"), new Property("ORDER", TypeHelper.TYPEOF_S_A, "ART_INFO2"), new Property("ORDER", TypeHelper.TYPEOF_S_A, "WST_WEK_INFO_LOGISTIC"), new Property("ORDER", TypeHelper.TYPEOF_S_A, "WST_WEK_INFO_TIME"), new Property("ORDER", TypeHelper.TYPEOF_S_A, "WST_WET_BITS"), new Property("ORDER", TypeHelper.TYPEOF_S_A, "ART_NGEG"), new Property("ORDER", TypeHelper.TYPEOF_S_A, "ART_BGEG"), new Property("ORDER", TypeHelper.TYPEOF_S_A, "ART_SUBGROUP"), new Property("ORDER", TypeHelper.TYPEOF_S_A, "PAT_CODE"), new Property("ORDER", TypeHelper.TYPEOF_S_A, "ART_GE"), new Property("ORDER", TypeHelper.TYPEOF_S_A, "ART_BLS"), new Property("ORDER", TypeHelper.TYPEOF_S_A, "BSPT_INFO"), new Property("ORDER", TypeHelper.TYPEOF_B_A, "HIDE_BSPINFO")};
			// The response array has the same length as the default array and starts with null
			// slots. executeResponse dereferences each slot's Value, so the slots must be filled
			// before it runs. Inserting, removing or reordering a default property shifts every
			// index read there.
			fieldResponseProperties = new Property[fieldDefaultResponseProperties.Length];
		}

		/// <summary>
		/// The BSP model is cleared before the empty and not-found checks, so an empty response or
		/// an unknown BST id leaves it empty. An exception goes to handleException and leaves the
		/// BST's sum and count as they stood when it was thrown.
		/// </summary>
		public override void executeResponse()
		{
			BSPSearchModel newBspmodel = sellyapplet.PresentationModel.BSPSearchModel;
			BSPHistorySearchModel bsphisitorymodel = sellyapplet.PresentationModel.BSPHistoryModel;
			// Read once before the loop. If it were checked inside the loop, the first history
			// entry added would stop the seeding of every later row.
			bool bshistoryempty = bsphisitorymodel.Empty;
			try
			{
				// Every array below is indexed by the same row number i, so each needs at least
				// idarray.Length entries. Slot 25 is a single value, not an array.
				BigDecimal[] idarray = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[1].Value);
				string[] anamearray = (string[]) fieldResponseProperties[2].Value;
				BigDecimal[] wids = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[3].Value);
				double[] wdprice = (double[])fieldResponseProperties[4].Value;
				BigDecimal[] prsessions = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[5].Value);
				string currencycode = (string)fieldResponseProperties[6].Value;
				string[] typearray = (string[])fieldResponseProperties[7].Value;
				string[] aliasarray = (string[])fieldResponseProperties[8].Value;
				string[] einheitarray = (string[])fieldResponseProperties[9].Value;
				BigDecimal[] manums = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[10].Value);
				string[] picidarray = (string[])fieldResponseProperties[11].Value;
				BigDecimal[] prids = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[12].Value);
				BigDecimal[] provids = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[13].Value);
				string[] filenames = (string[])fieldResponseProperties[14].Value;
				BigDecimal[] statuscodes = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[15].Value);
				BigDecimal[] contractorwrg = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[16].Value);
				BigDecimal[] bsks4article = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[17].Value);
				string[] angcodearray = (string[])fieldResponseProperties[18].Value;
				string[] deletedArray = (string[])fieldResponseProperties[19].Value;
				BigDecimal[] meArray = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[20].Value);
				BigDecimal[] posArray = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[21].Value);
				BigDecimal[] sortArray = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[22].Value);
				BigDecimal[] bspSuppliers = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[23].Value);
				BigDecimal[] bspPatSuppliers = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[24].Value);
				BigDecimal bstId = FoodAppUtils.getBigDecimal(fieldResponseProperties[25].Value);
				string[] infoArray = (string[])fieldResponseProperties[26].Value;
				string[] infoArray2 = (string[])fieldResponseProperties[27].Value;
				string[] infologistic = (string[])fieldResponseProperties[28].Value;
				string[] infotime = (string[])fieldResponseProperties[29].Value;
				string[] infobits = (string[])fieldResponseProperties[30].Value;
				string[] gegarea = (string[])fieldResponseProperties[31].Value;
				BigDecimal[] lsgegId = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[32].Value);
				BigDecimal[] bsgegId = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[33].Value);
				BigDecimal[] subcatIds = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[34].Value);
				string[] patCodeArray = (string[])fieldResponseProperties[35].Value;
				string[] geArray = (string[])fieldResponseProperties[36].Value;
				string[] blsArray = (string[])fieldResponseProperties[37].Value;
				string[] bspTextArray = (string[])fieldResponseProperties[38].Value;
				string[] bsptInfoArray = (string[])fieldResponseProperties[39].Value;
				bool[] hideinfo = (bool[])fieldResponseProperties[40].Value;

				// A probe carrying only the id finds the model's own BST instance, and that
				// instance then receives the sum and count.
				BST bsk4article = sellyapplet.PresentationModel.BSTSearchModel.getItem(new BST(bstId, null, null, null, null, null, null, null));

				newBspmodel.clear(bsk4article);

				if(idarray == null || idarray.Length == 0)
				{
					return;
				}

				if(bsk4article == null)
				{
					return;
				}
				// Zeroes the sum before the loop, falling back to the BST's WrgCode when the
				// response has no currency code.
				bsk4article.setSum(bsk4article.getWrgId(), currencycode ?? bsk4article.WrgCode, 0);
				bsk4article.Count = 0;
				double currentbstprice = 0;
				// Only rows whose meArray value (slot 20) equals this id add to the sum, and a
				// null id means no row does. Example: with id 5 and kept rows valued 5 and 7, only
				// the first row's PosVal is added.
				BigDecimal newbstwrgid = bsk4article.getWrgId();


				// Counts kept rows only, so numbering has no gaps. If row 1 of rows 0 to 2 belongs
				// to another BST, rows 0 and 2 get numbers 1 and 2.
				int wstno = 0;
				J2CVector<BSP> list = new J2CVector<BSP>(idarray.Length);

				//Creation of a temporary LIF performance buffer
				Hashtable<BigDecimal, LIF> lifBuffer = new Hashtable<BigDecimal, LIF>(sellyapplet.PresentationModel.ELLSearchModel.size() + 2);
				// The buffer above caches LIF lookups by supplier id, so a supplier repeated
				// across rows is searched in this list once.
				ELLSearchModel ellmodel = sellyapplet.PresentationModel.ELLSearchModel;
				//Component stuff together and put it in the model
				for (int i = 0; i < idarray.Length; i++)
				{
					LIF lif;
					// A row for another BST is not numbered, summed, listed or added to history.
					if (!bsk4article.id.Equals(posArray[i]))
					{
						continue;
					}
					// A null supplier id becomes ZERO for the buffer key and the lookup, while the
					// WST still receives the original null.
					BigDecimal patSupplierId = (bsks4article[i] == null ? BigDecimal.ZERO : bsks4article[i]);

					// A null from the buffer is treated as a miss. Only found LIFs are stored, so
					// an id with no LIF is looked up again on each of its rows.
					lif = lifBuffer[patSupplierId];
					if (lif == null)
					{
						lif = LIF.instance(patSupplierId, ellmodel.List);
						if (lif != null)
						{
							lifBuffer[patSupplierId] = lif;
						}
					}

					// The increment happens here, so this WST and the BSP on the next line share
					// one number.
					WST wst = new WST(wids[i], anamearray[i], filenames[i], picidarray[i], new BigDecimal(wdprice[i]), prsessions[i], currencycode, typearray[i], aliasarray[i], einheitarray[i], manums[i], prids[i], provids[i], statuscodes[i], contractorwrg[i], bsks4article[i], meArray[i], angcodearray[i], deletedArray[i], lif, ++wstno, infoArray[i], infoArray2[i], infologistic[i], infotime[i], infobits[i], gegarea[i], lsgegId[i], bsgegId[i], subcatIds[i], patCodeArray[i], geArray[i], blsArray[i], bspTextArray[i]);

					BSP bsp = new BSP(wstno, idarray[i], anamearray[i], wst, posArray[i], bspPatSuppliers[i], null, null, null, null, null, bspSuppliers[i], bsptInfoArray[i]);
					if(newbstwrgid != null && newbstwrgid.Equals(meArray[i]))
					{
						currentbstprice += bsp.PosVal.Value;
					}
					bsp.Sort = (sortArray[i] != null ? sortArray[i].longValue() : -9999);

					list.Add(bsp);
					if(bshistoryempty)
					{
						// A null ME fails the > 0 test. The int cast truncates, so 2.7 becomes a
						// history quantity of 2.
						double? psessions = bsp.getME();
						if(psessions > 0)
						{
							bsphisitorymodel.add(new BSPHistory(bsp.wst, (int)psessions.Value), false);
						}
					}
				}
				// The count is the number of kept rows, not idarray.Length.
				bsk4article.setSum(bsk4article.getWrgId(), currencycode ?? bsk4article.WrgCode, currentbstprice);
				bsk4article.Count = list.Count;

				{
					newBspmodel.addAll(list, null, bsk4article);
					// Only the first flag is used. A missing array hides the info.
					newBspmodel.HideBSPTInfo = hideinfo == null || hideinfo[0];
				}
			}
			catch(Exception ex)
			{
				sellyapplet.handleException(ex);
			}
			finally
			{
				// Runs after the early returns and after handled exceptions too, so both views
				// refresh even when nothing was loaded.
				sellyapplet.PresentationModel.BSTSearchModel.notifyDataHasChanged();
				newBspmodel.notifyDataHasChanged();
			}
		}
	}
}
