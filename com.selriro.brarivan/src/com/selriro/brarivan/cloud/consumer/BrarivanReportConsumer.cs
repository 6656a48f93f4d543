/*
 * Turns one server response into the contents of eight search models and a list of report names.
 * Slot 0 holds the selected position of each list, slots 1 to 17 hold parallel id and name arrays,
 * and slot 18 holds the report names. The LFK list takes three slots: id, number and info.
 * executeResponse rebuilds the lists one after another: for each it builds beans from its arrays,
 * clears its model and adds them with the item at its selected position. An exception stops the
 * pass and goes to the app, so models after the failing one keep their old contents.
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
	/// <summary>
	/// Reads the period entities of the report server into the eight filter lists (range, period, EKG, EKF,
	/// supplier, customer account, goods group, WUG), each with the item at the selected position of the server,
	/// and the names of the reports.
	/// </summary>
	public class BrarivanReportConsumer : DataConsumer
	{
		// positions in SELECTED_POS, in the order of the SET_*_BY_POS commands
		private const int POS_QUERYRANGE = 0, POS_PERIOD = 1, POS_EKG = 2, POS_EKF = 3, POS_LIF = 4, POS_LFK = 5, POS_WGR = 6, POS_WUG = 7;

		protected internal readonly FoodApp brarivanApp;
		/// <summary>
		/// The caller's models; executeResponse clears and refills each in the order range, period,
		/// EKG, EKF, supplier, customer account, goods group, WUG.
		/// </summary>
		protected internal readonly ReportRangeSearchModel rangeSearchModel;
		protected internal readonly ReportPeriodSearchModel periodSearchModel;
		protected internal readonly EKGSearchModel ekgSearchModel;
		protected internal readonly EKFSearchModel ekfSearchModel;
		protected internal readonly ELLSearchModel ellSearchModel;
		protected internal readonly LKDSearchModel lkdSearchModel;
		protected internal readonly WGRSearchModel wgrSearchModel;
		protected internal readonly WUGSearchModel wugSearchModel;
		/// <summary>
		/// Never null: empty until a response arrives, and a null REPORT_NAMES answer replaces it
		/// with an empty array.
		/// </summary>
		protected internal string[] reportNames;

		public BrarivanReportConsumer(FoodApp app, ReportRangeSearchModel rangeSearchModel, ReportPeriodSearchModel periodSearchModel, EKGSearchModel ekgSearchModel, EKFSearchModel ekfSearchModel, ELLSearchModel ellSearchModel, LKDSearchModel lkdSearchModel, WGRSearchModel wgrSearchModel, WUGSearchModel wugSearchModel)
		{
			this.brarivanApp = app;
			this.rangeSearchModel = rangeSearchModel;
			this.periodSearchModel = periodSearchModel;
			this.ekgSearchModel = ekgSearchModel;
			this.ekfSearchModel = ekfSearchModel;
			this.ellSearchModel = ellSearchModel;
			this.lkdSearchModel = lkdSearchModel;
			this.wgrSearchModel = wgrSearchModel;
			this.wugSearchModel = wugSearchModel;
			this.reportNames = new string[0];

			// executeResponse reads the answers by these indices (0 to 18), so inserting or moving
			// a property shifts every index it uses.
			fieldDefaultResponseProperties = new Property[] {
				new Property("QUERY_SELLYREPORT", TypeHelper.TYPEOF_I_A, "SELECTED_POS"),
				new Property("QUERY_SELLYREPORT", TypeHelper.TYPEOF_S_A, "QUERYRANGE_ID"),
				new Property("QUERY_SELLYREPORT", TypeHelper.TYPEOF_S_A, "QUERYRANGE_NAME"),
				new Property("QUERY_SELLYREPORT", TypeHelper.TYPEOF_S_A, "PERIOD_ID"),
				new Property("QUERY_SELLYREPORT", TypeHelper.TYPEOF_S_A, "PERIOD_NAME"),
				new Property("QUERY_SELLYREPORT", TypeHelper.TYPEOF_S_A, "EKG_ID"),
				new Property("QUERY_SELLYREPORT", TypeHelper.TYPEOF_S_A, "EKG_NAME"),
				new Property("QUERY_SELLYREPORT", TypeHelper.TYPEOF_S_A, "EKF_ID"),
				new Property("QUERY_SELLYREPORT", TypeHelper.TYPEOF_S_A, "EKF_NAME"),
				new Property("QUERY_SELLYREPORT", TypeHelper.TYPEOF_S_A, "LIF_ID"),
				new Property("QUERY_SELLYREPORT", TypeHelper.TYPEOF_S_A, "LIF_NAME"),
				new Property("QUERY_SELLYREPORT", TypeHelper.TYPEOF_S_A, "LFK_ID"),
				new Property("QUERY_SELLYREPORT", TypeHelper.TYPEOF_S_A, "LFK_NR"),
				new Property("QUERY_SELLYREPORT", TypeHelper.TYPEOF_S_A, "LFK_INFO"),
				new Property("QUERY_SELLYREPORT", TypeHelper.TYPEOF_S_A, "WGR_ID"),
				new Property("QUERY_SELLYREPORT", TypeHelper.TYPEOF_S_A, "WGR_NAME"),
				new Property("QUERY_SELLYREPORT", TypeHelper.TYPEOF_S_A, "WUG_ID"),
				new Property("QUERY_SELLYREPORT", TypeHelper.TYPEOF_S_A, "WUG_NAME"),
				new Property("PERIOD_SELLYREPORT", TypeHelper.TYPEOF_S_A, "REPORT_NAMES")
			};
			fieldResponseProperties = new Property[fieldDefaultResponseProperties.Length];
		}

		public override void executeResponse()
		{
			try
			{
				// No positions answer counts as an empty array, so selected returns null for every
				// list and the models get no selection.
				int[] selpos = (int[]) fieldResponseProperties[0].Value;
				if (selpos == null)
				{
					selpos = new int[0];
				}

				// length turns null ids into an empty list. The names array is indexed alongside
				// ids and needs at least as many entries; otherwise the exception ends the whole
				// pass.
				BigDecimal[] ids = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[1].Value);
				string[] names = (string[]) fieldResponseProperties[2].Value;
				ReportRANGE[] ranges = new ReportRANGE[length(ids)];
				for (int i = 0; i < ranges.Length; i++)
				{
					ranges[i] = new ReportRANGE(ids[i], names[i]);
				}
				rangeSearchModel.clear();
				// The model receives the full list plus the item at the position the server
				// marked, or null.
				rangeSearchModel.addAll(ranges, selected(ranges, selpos, POS_QUERYRANGE), null);

				ids = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[3].Value);
				names = (string[]) fieldResponseProperties[4].Value;
				ReportPERIOD[] periods = new ReportPERIOD[length(ids)];
				for (int i = 0; i < periods.Length; i++)
				{
					periods[i] = new ReportPERIOD(ids[i], names[i]);
				}
				periodSearchModel.clear();
				periodSearchModel.addAll(periods, selected(periods, selpos, POS_PERIOD), null);

				ids = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[5].Value);
				names = (string[]) fieldResponseProperties[6].Value;
				EKG[] ekgs = new EKG[length(ids)];
				for (int i = 0; i < ekgs.Length; i++)
				{
					ekgs[i] = new EKG(ids[i], names[i]);
				}
				ekgSearchModel.clear();
				ekgSearchModel.addAll(ekgs, selected(ekgs, selpos, POS_EKG), null);

				ids = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[7].Value);
				names = (string[]) fieldResponseProperties[8].Value;
				EKF[] ekfs = new EKF[length(ids)];
				for (int i = 0; i < ekfs.Length; i++)
				{
					ekfs[i] = new EKF(ids[i], names[i]);
				}
				ekfSearchModel.clear();
				ekfSearchModel.addAll(ekfs, selected(ekfs, selpos, POS_EKF), null);

				ids = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[9].Value);
				names = (string[]) fieldResponseProperties[10].Value;
				LIF[] lifs = new LIF[length(ids)];
				for (int i = 0; i < lifs.Length; i++)
				{
					// Only id and name come from the server; the other LIF fields stay null.
					lifs[i] = new LIF(ids[i], null, names[i], null, null, null);
				}
				ellSearchModel.clear();
				ellSearchModel.addAll(lifs, selected(lifs, selpos, POS_LIF), null);

				ids = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[11].Value);
				// LKD takes its number from LFK_NR and its name from LFK_INFO.
				string[] nrs = (string[]) fieldResponseProperties[12].Value;
				names = (string[]) fieldResponseProperties[13].Value;
				LKD[] lkds = new LKD[length(ids)];
				for (int i = 0; i < lkds.Length; i++)
				{
					lkds[i] = new LKD(ids[i], nrs[i], null, names[i], null, null);
				}
				lkdSearchModel.clear();
				lkdSearchModel.addAll(lkds, selected(lkds, selpos, POS_LFK), null);

				ids = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[14].Value);
				names = (string[]) fieldResponseProperties[15].Value;
				WGR[] wgrs = new WGR[length(ids)];
				for (int i = 0; i < wgrs.Length; i++)
				{
					// Goods groups get 0 for their third field, as the answer carries no value for
					// it.
					wgrs[i] = new WGR(ids[i], names[i], 0);
				}
				wgrSearchModel.clear();
				wgrSearchModel.addAll(wgrs, selected(wgrs, selpos, POS_WGR), null);

				ids = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[16].Value);
				names = (string[]) fieldResponseProperties[17].Value;
				WUG[] wugs = new WUG[length(ids)];
				for (int i = 0; i < wugs.Length; i++)
				{
					wugs[i] = new WUG(ids[i], names[i]);
				}
				wugSearchModel.clear();
				wugSearchModel.addAll(wugs, selected(wugs, selpos, POS_WUG), null);

				string[] anames = (string[]) fieldResponseProperties[18].Value;
				reportNames = anames != null ? anames : new string[0];
			}
			catch (Exception e)
			{
				// Models handled before the failure keep their new contents; reportNames keeps its
				// previous value.
				brarivanApp.handleException(e);
			}
		}

		/// <summary>
		/// A missing id array gives 0, so no beans are built and the model is just cleared.
		/// </summary>
		private static int length(BigDecimal[] ids)
		{
			return ids != null ? ids.Length : 0;
		}

		/// <summary>
		/// Example with selpos = {2, -1} and five items: which 0 gives items[2]; which 1 gives null
		/// for the negative position; which 7 gives null because selpos is too short. A position of
		/// 5 or more also gives null.
		/// </summary>
		private static T selected<T>(T[] items, int[] selpos, int which) where T : class
		{
			if (which >= selpos.Length || selpos[which] < 0 || selpos[which] >= items.Length)
			{
				return null;
			}
			return items[selpos[which]];
		}
	}
}
