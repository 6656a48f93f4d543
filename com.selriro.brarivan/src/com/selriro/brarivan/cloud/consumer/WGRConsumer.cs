/*
 * Turns a SORTIMENT response into the product-group list held by the presentation model's
 * WGRSearchModel. The constructor fixes the order of the requested properties, and executeResponse
 * reads them back by that position. It resolves the LST the groups belong to, resets the model
 * with it, copies the search word and grouping settings, then builds one WGR per returned id.
 * getResponseProperties withholds the request while WGRRefreshEnabled is off.
 */
using System;

using com.selriro.brarivan.j2pcl.math;
using weldedex.brarivan.toolkit;
using weldedex.brarivan.transfer;

using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.lists;
using com.selriro.brarivan.cloud.model;

namespace com.selriro.brarivan.cloud.consumer
{
	public class WGRConsumer : DataConsumer
	{
		private readonly FoodApp sellyapplet;

		public WGRConsumer(FoodApp app)
		{
			sellyapplet = app;
			// executeResponse reads these entries by index, so reordering or inserting an entry
			// shifts every read below.
			fieldDefaultResponseProperties = new Property[]
			{
				new Property("SORTIMENT", TypeHelper.TYPEOF_S_A, "WGR_ID"),
				new Property("SORTIMENT", TypeHelper.TYPEOF_S_A, "GROUP_NAME_1"),
				new Property("SORTIMENT", TypeHelper.TYPEOF_S_A, "WGR_WST_COUNT"),
				new Property("SORTIMENT", TypeHelper.TYPEOF_S, "WGR_ID"),
				new Property("SORTIMENT", TypeHelper.TYPEOF_S, "LST_ID"),
				new Property("SORTIMENT", TypeHelper.TYPEOF_S, "ART_SEARCH"),
				new Property("SORTIMENT", TypeHelper.TYPEOF_B_A, "ART_GROUPED"),
				new Property("SORTIMENT", TypeHelper.TYPEOF_I_A, "PSW_GROUPED")
			};
			fieldResponseProperties = new Property[fieldDefaultResponseProperties.Length];
		}

		public override void executeResponse()
		{
			WGRSearchModel list = sellyapplet.PresentationModel.WGRSearchModel;

			try
			{
				BigDecimal[] wgr_id = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[0].Value);
				string[] group_name_1 = (string[])fieldResponseProperties[1].Value;
				string[] wgr_wst_count = (string[])fieldResponseProperties[2].Value;
				BigDecimal sortimentSearchwordWGRId = FoodAppUtils.getBigDecimal(fieldResponseProperties[3].Value);
				BigDecimal sortimentSearchwordLSTId = FoodAppUtils.getBigDecimal(fieldResponseProperties[4].Value);
				string _searchword = (string)fieldResponseProperties[5].Value;
				bool[] isWeinMode = (bool[])fieldResponseProperties[6].Value;
				int[] pswGroup = (int[])fieldResponseProperties[7].Value;

				LST lst = sellyapplet.PresentationModel.LSTSearchModel.getItem(new LST(sortimentSearchwordLSTId, null));
				// The model is reset before the empty-id check, so a response without groups still
				// leaves the list cleared with the new LST, search word and flags.
				list.clear(lst);
				list.ArtSearch = _searchword;
				list.IsGrouped = isWeinMode[0]; //keine Ahnung warum hier Array
				list.PSWGrouped = pswGroup[0]; //keine Ahnung warum hier Array

				if (wgr_id == null || wgr_id.Length == 0)
				{
					return;
				}

				WGR[] newwgrs = new WGR[wgr_id.Length];
				WGR wgr = new WGR(sortimentSearchwordWGRId, null, -1);

				// group_name_1 and wgr_wst_count are read at the same index as wgr_id, so they
				// need at least as many entries; a shorter or missing array throws and is handled
				// by the catch.
				for (int cc = 0; cc < wgr_id.Length; cc++)
				{
					newwgrs[cc] = new WGR(wgr_id[cc], group_name_1[cc], FoodAppUtils.makeInteger(wgr_wst_count[cc], -1));
				}

				list.addAll(newwgrs, wgr, lst);
			}
			catch (Exception ex)
			{
				sellyapplet.handleException(ex);
			}
			finally
			{
				// Runs on every exit, including the early return and a caught exception, so
				// listeners always learn of the reset.
				list.notifyDataHasChanged();
			}
		}

		public override Property[] getResponseProperties(bool datarequestahead)
		{
			if (!sellyapplet.PresentationModel.WGRRefreshEnabled)
			{
				return null;
			}
			return base.getResponseProperties(datarequestahead);
		}

	}
}
