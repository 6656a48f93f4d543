/*
 * Fills the presentation model's WST4WGRSearchModel with one page of articles for a product group
 * from a SORTIMENT/SUPPLIER response. The constructor lists 40 properties, and executeResponse
 * reads them back by position into parallel arrays with one entry per article. Before building
 * articles it resets the list for the group found in WGRSearchModel, records the total count and
 * requested range, writes the search word back to WGRSearchModel and overwrites that group's
 * count. Each article then gets a running 1-based number, a group header and a basket quantity,
 * and both models are notified at the end. getResponseProperties withholds the request while
 * WST4WGRRefreshEnabled is off.
 */
using weldedex.brarivan.toolkit;
using weldedex.brarivan.transfer;
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.lists;
using com.selriro.brarivan.cloud.model;
using com.selriro.brarivan.j2pcl.math;
using System;

namespace com.selriro.brarivan.cloud.consumer
{
	public class WST4WGRConsumer : DataConsumer
	{

		private const string LOGTAG = "WST4WGRConsumer";

		private readonly FoodApp sellyapplet;

		public WST4WGRConsumer(FoodApp app)
		{
			sellyapplet = app;
			// Indexes 0 to 39 in executeResponse follow this order; inserting an entry mid-array
			// shifts every later read.
			fieldDefaultResponseProperties = new Property[]
			{
				new Property("SORTIMENT", TypeHelper.TYPEOF_S_A,"WST_ID"),
                new Property("SORTIMENT", TypeHelper.TYPEOF_S_A,"WST_NAME"),
                new Property("SORTIMENT", TypeHelper.TYPEOF_S_A,"WST_NAME2"),
                new Property("SORTIMENT", TypeHelper.TYPEOF_S_A,"WST_LIFNAME"),
                new Property("SORTIMENT", TypeHelper.TYPEOF_S_A,"WST_PRSE"),
                new Property("SORTIMENT", TypeHelper.TYPEOF_S_A,"WST_PRSE1"),
                new Property("SORTIMENT", TypeHelper.TYPEOF_S_A,"WRG_CODE"),
                new Property("SORTIMENT", TypeHelper.TYPEOF_S_A,"GEB_TYPE"),
                new Property("SORTIMENT", TypeHelper.TYPEOF_S_A,"GEB_INFO"),
                new Property("SORTIMENT", TypeHelper.TYPEOF_S_A,"ART_EE"),
                new Property("SORTIMENT", TypeHelper.TYPEOF_S_A,"WST_ANZ"),
                new Property("SORTIMENT", TypeHelper.TYPEOF_S_A,"ART_NO"),
                new Property("SORTIMENT", TypeHelper.TYPEOF_S_A,"PIC_ID"),
                new Property("SORTIMENT", TypeHelper.TYPEOF_S_A,"PRD_ID"),
                new Property("SORTIMENT", TypeHelper.TYPEOF_S_A,"WST_VLS_ID"),
                new Property("SORTIMENT", TypeHelper.TYPEOF_S_A,"WST_VST_ID"),
                new Property("SORTIMENT", TypeHelper.TYPEOF_S_A,"LIF_ID"),
                new Property("SORTIMENT", TypeHelper.TYPEOF_S_A,"LST_CODE"),
                new Property("SORTIMENT", TypeHelper.TYPEOF_S_A,"ART_GROUP"),
                new Property("SORTIMENT", TypeHelper.TYPEOF_S_A,"WST_WRG_ID"),
                new Property("SORTIMENT", TypeHelper.TYPEOF_S_A,"WST_BSPME"),
                new Property("SORTIMENT", TypeHelper.TYPEOF_S, "WGR_ID"),
				new Property("SUPPLIER", TypeHelper.TYPEOF_S, "LIF_ID_ALL"),
				new Property("SUPPLIER", TypeHelper.TYPEOF_S, "ZLF_ID_ALL"),
				new Property("SORTIMENT", TypeHelper.TYPEOF_I_N, "REAL_ARTCOUNT"),
				new Property("SORTIMENT", TypeHelper.TYPEOF_I_A,"REQUEST_RANGE"),
				new Property("SORTIMENT", TypeHelper.TYPEOF_S, "ART_SEARCH"),
				new Property("SORTIMENT", TypeHelper.TYPEOF_S_A,"ART_BRAND"),
				new Property("SORTIMENT", TypeHelper.TYPEOF_S_A,"ART_EAN"),
				new Property("SORTIMENT", TypeHelper.TYPEOF_S_A,"ART_INFO"),
				new Property("SORTIMENT", TypeHelper.TYPEOF_S_A,"ART_INFO2"),
				new Property("SORTIMENT", TypeHelper.TYPEOF_S_A,"WST_WEK_INFO_LOGISTIC"),
				new Property("SORTIMENT", TypeHelper.TYPEOF_S_A,"WST_WEK_INFO_TIME"),
				new Property("SORTIMENT", TypeHelper.TYPEOF_S_A,"WST_WET_BITS"),
				new Property("SORTIMENT", TypeHelper.TYPEOF_S_A,"ART_NGEG"),
				new Property("SORTIMENT", TypeHelper.TYPEOF_S_A,"ART_BGEG"),
				new Property("SORTIMENT", TypeHelper.TYPEOF_S_A,"ART_SUBGROUP"),
				new Property("SORTIMENT", TypeHelper.TYPEOF_S_A,"PAT_CODE"),
				new Property("SORTIMENT", TypeHelper.TYPEOF_S_A,"ART_GE"),
				new Property("SORTIMENT", TypeHelper.TYPEOF_S_A,"ART_BLS")
			};
			fieldResponseProperties = new Property[fieldDefaultResponseProperties.Length];
		}

		override public void executeResponse()
		{
			WST4WGRSearchModel wstlist = sellyapplet.PresentationModel.WST4WGRSearchModel;

			try
			{
				BigDecimal[] wst_id = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[0].Value);
				string[] wst_name = (string[])fieldResponseProperties[1].Value;
				string[] wst_name2 = (string[])fieldResponseProperties[2].Value;
				string[] wst_lifname = (string[])fieldResponseProperties[3].Value;
				BigDecimal[] wst_prse = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[4].Value);
				BigDecimal[] wst_prse1 = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[5].Value);
				string[] wrg_code = (string[])fieldResponseProperties[6].Value;
				string[] geb_type = (string[])fieldResponseProperties[7].Value;
				string[] geb_info = (string[])fieldResponseProperties[8].Value;
				string[] art_ee = (string[])fieldResponseProperties[9].Value;
				BigDecimal[] wst_anz = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[10].Value);
				string[] art_no = (string[])fieldResponseProperties[11].Value;
				BigDecimal[] pic_id = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[12].Value);
				BigDecimal[] prd_id = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[13].Value);
				BigDecimal[] wst_vls_id = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[14].Value);
				BigDecimal[] wst_vst_id = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[15].Value);
				BigDecimal[] lif_id = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[16].Value);
				string[] lst_code = (string[])fieldResponseProperties[17].Value;
				string[] art_group = (string[])fieldResponseProperties[18].Value;
				BigDecimal[] wst_wrg_id = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[19].Value);
				BigDecimal[] wst_bspme = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[20].Value);
				BigDecimal sortimentSearchwordWGRId = FoodAppUtils.getBigDecimal(fieldResponseProperties[21].Value);
				BigDecimal lif_id_all = FoodAppUtils.getBigDecimal(fieldResponseProperties[22].Value);
				BigDecimal zlf_id_all = FoodAppUtils.getBigDecimal(fieldResponseProperties[23].Value);
				// A null value yields an empty int?, which becomes -1 for RealArtCount below.
				int? real_artcount = (int?)fieldResponseProperties[24].Value;
				int[] requested_range = (int[])fieldResponseProperties[25].Value;
				string _searchword = (string)fieldResponseProperties[26].Value;
				string[] wst_brand = (string[])fieldResponseProperties[27].Value;
				string[] wst_ean = (string[])fieldResponseProperties[28].Value;
				string[] wst_info = (string[])fieldResponseProperties[29].Value;
				string[] wst_info2 = (string[])fieldResponseProperties[30].Value;
				string[] wst_wltic = (string[])fieldResponseProperties[31].Value;
				string[] wst_wetime = (string[])fieldResponseProperties[32].Value;
				BigDecimal[] wst_wet_bits = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[33].Value);
				BigDecimal[] art_ngeg = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[34].Value);
				BigDecimal[] art_bgeg = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[35].Value);
				string[] art_subgroup = (string[])fieldResponseProperties[36].Value;
				string[] pat_code = (string[])fieldResponseProperties[37].Value;
				string[] art_ge = (string[])fieldResponseProperties[38].Value;
				string[] art_bls = (string[])fieldResponseProperties[39].Value;

				// One supplier object, built from the LIF_ID_ALL and ZLF_ID_ALL values and the
				// ELLSearchModel list, is shared by every article of this response.
				LIF supplier = LIF.instance(lif_id_all, zlf_id_all, sellyapplet.PresentationModel.ELLSearchModel.List);
				// The group is looked up through a probe WGR carrying only the id; a null result
				// only skips the count update below and leaves the articles without a group.
				WGR wgr = sellyapplet.PresentationModel.WGRSearchModel.getItem(new WGR(sortimentSearchwordWGRId, null, -1));

				// A range is used only when exactly two values arrive: both go to setRequestRange,
				// and the second is also the count handed to overWriteCount. Anything else falls
				// back to -1 in both places.
				bool hasRequestRange = requested_range != null && requested_range.Length == 2;

				wstlist.clear(wgr);
				wstlist.RealArtCount = real_artcount.HasValue ? real_artcount.Value : -1;

				if (hasRequestRange)
				{
					wstlist.setRequestRange(requested_range[0], requested_range[1]);
				}
				else
				{
					wstlist.setRequestRange(-1, -1);
				}

				sellyapplet.PresentationModel.WGRSearchModel.ArtSearch = _searchword;

				// Article numbers are 1-based and continue across pages: with FetchOffset 40 the
				// first article of this page is number 41, and without a range numbering starts at
				// 1.
				int resultart_no = hasRequestRange ? wstlist.FetchOffset + 1 : 1;
				int wstPsWGrouped = sellyapplet.PresentationModel.WGRSearchModel.PSWGrouped;

				if (wgr != null)
				{
					// Runs before the empty check, so a page with no articles still updates the
					// group's counts.
					wgr.overWriteCount(hasRequestRange ? requested_range[1] : -1, wstlist.RealArtCount);
				}

				// The early return skips addAll but not the finally block, so the cleared list is
				// still announced.
				if (wst_id == null || wst_id.Length == 0)
				{
					return;
				}

				WST[] newwsts = new WST[wst_id.Length];

				for (int cc = 0; cc < wst_id.Length; cc++)
				{
					// The group header depends on the zero-based overall position resultart_no +
					// cc - 1: positions below PSWGrouped get the wst4wgr_promoted_header resource
					// string, later ones their own ART_GROUP. With PSWGrouped 3 on the first page,
					// articles 1 to 3 carry the promoted header and article 4 its group; on a page
					// starting at number 41 every article keeps its group. The running number
					// passed in is resultart_no + cc.
					newwsts[cc] = new WST
					(
									wst_id[cc],
									FoodAppUtils.makeLabel(wst_name[cc], " ", wst_name2[cc]),
									wst_lifname[cc],
									art_no[cc],
									wst_prse[cc],
									wst_prse1[cc],
									wrg_code[cc],
									geb_type[cc],
									geb_info[cc],
									art_ee[cc],
									wst_anz[cc],
									pic_id[cc],
									prd_id[cc],
									wst_vls_id[cc],
									wst_vst_id[cc],
									lif_id[cc],
									wst_wrg_id[cc],
									lst_code[cc],
									(resultart_no + cc - 1) >= wstPsWGrouped ? art_group[cc] : sellyapplet.Resources.getString("wst4wgr_promoted_header"),
									supplier,
									resultart_no + cc,
									wst_brand[cc],
									wst_ean[cc],
									wst_info[cc],
									wst_info2[cc],
									wst_wltic[cc],
									wst_wetime[cc],
									wst_wet_bits[cc],
									art_ngeg[cc],
									art_bgeg[cc],
									art_subgroup[cc],
									pat_code[cc],
									art_ge[cc],
									art_bls[cc]
					);
					// A missing WST_BSPME value becomes -1; otherwise the BigDecimal is converted
					// with intValue.
					newwsts[cc].setAdded2BasketME(wst_bspme[cc] != null ? wst_bspme[cc].intValue() : -1, true);
				}

				// The articles are added under the resolved group, which is null when the lookup
				// above found nothing.
				wstlist.addAll(newwsts, null, wgr);
			}
			catch (Exception ex)
			{
				sellyapplet.handleException(ex);
			}
			finally
			{
				wstlist.notifyDataHasChanged();
				// WGRSearchModel is notified too, since its search word and possibly one group's
				// count were changed above.
				sellyapplet.PresentationModel.WGRSearchModel.notifyDataHasChanged();
			}
		}

		/// <summary>
		/// Returns null instead of the base result while WST4WGRRefreshEnabled is off.
		/// </summary>
		public override Property[] getResponseProperties(bool datarequestahead)
		{
			if (!sellyapplet.PresentationModel.WST4WGRRefreshEnabled)
			{
				return null;
			}
			return base.getResponseProperties(datarequestahead);
		}

	}
}
