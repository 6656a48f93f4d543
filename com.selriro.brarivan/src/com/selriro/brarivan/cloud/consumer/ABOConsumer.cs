/*
 * Turns a remote product list response into ABO items in a shared ABOSearchModel. The constructor
 * fixes the request parameters and fifteen response columns. getResponseProperties writes the
 * parameters into column 0 before delegating to the base class. executeResponse later reads
 * columns 1 to 14 as parallel arrays indexed by row, then filters, numbers and appends the rows.
 * The smallest row age is then published to the app's presentation model on every path, including
 * failures.
 */
using System;

using com.selriro.brarivan.j2pcl.math;
using com.selriro.brarivan.j2pcl.util;

using weldedex.brarivan.transfer;
using weldedex.brarivan.toolkit;

using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.lists;
using com.selriro.brarivan.cloud.model;

namespace com.selriro.brarivan.cloud.consumer
{
	public abstract class ABOConsumer : DataConsumer
	{
		protected internal readonly FoodApp sellyapplet;
		protected internal readonly ABOSearchModel resultmodel;
		protected internal readonly bool clearresultmodel;
		private readonly string prdId;
		private readonly string cType;
		private readonly int iiType;
		private readonly bool promotedABOS;

		protected internal ABOConsumer(FoodApp app, string prdId, ABOSearchModel resultmodel, bool clearresultmodel, int iiType, string cType, bool promotedABOS)
		{
			sellyapplet = app;
			this.prdId = prdId;
			this.resultmodel = resultmodel;
			this.clearresultmodel = clearresultmodel;
			this.iiType = iiType;
			this.cType = cType;
			this.promotedABOS = promotedABOS;

			// Position in this array is the contract with executeResponse: slot 0 carries the
			// request parameters and slots 1 to 14 are read back by index, so inserting or
			// reordering an entry shifts every column read there.
			fieldDefaultResponseProperties = new Property[]
			{
				new Property("_WSTXX",TypeHelper.TYPEOF_S_A,"PRDABO_PRD_ID_INJECT2"),
				new Property("_WSTXX",TypeHelper.TYPEOF_S_A,"PRDABO_PRD_ID"),
				new Property("_WSTXX",TypeHelper.TYPEOF_S_A,"PRDABO_PRD_NAME"),
				new Property("_WSTXX",TypeHelper.TYPEOF_S_A,"PRDABO_PEH_VEHT"),
				new Property("_WSTXX",TypeHelper.TYPEOF_S_A,"PRDABO_PEH_VINF"),
				new Property("_WSTXX",TypeHelper.TYPEOF_S_A,"PRDABO_PEH_EINF"),
				new Property("_WSTXX",TypeHelper.TYPEOF_S_A,"PRDABO_PIC_ID"),
				new Property("_WSTXX",TypeHelper.TYPEOF_S_A,"PRDABO_ERZ_NAME"),
				new Property("_WSTXX",TypeHelper.TYPEOF_S_A,"PRDABO_PRD_ARTNR"),
				new Property("_WSTXX",TypeHelper.TYPEOF_S_A,"PRDABO_PGR_NAME"),
				new Property("_WSTXX",TypeHelper.TYPEOF_S_A,"PRDABO_PUG_NAME"),
				new Property("_WSTXX",TypeHelper.TYPEOF_S_A,"PRDABO_STATE"),
				new Property("_WSTXX",TypeHelper.TYPEOF_S_A,"PRDABO_AGE_IN_MILLIS"),
				new Property("_WSTXX",TypeHelper.TYPEOF_S_A,"PRDABO_MRK_NAME"),
				new Property("_WSTXX",TypeHelper.TYPEOF_S_A,"PRDABO_ERZ_ID")
			};

			// Sized to match the defaults; executeResponse reads its columns from this array, not
			// from the defaults.
			fieldResponseProperties = new Property[fieldDefaultResponseProperties.Length];
		}

		public override void executeResponse()
		{
			// ft is both the reference time passed to makeLong for every row and the starting
			// value of minage, so if no row is kept the presentation model receives the current
			// time.
			long ft = DateTimeHelperClass.CurrentUnixTimeMillis();
			long minage = ft;
			try
			{
				// Clearing happens before any column is read, so with the flag set even an empty
				// or failing response leaves the model empty.
				if (clearresultmodel)
				{
					resultmodel.clear(null);
				}

				// Every column must have at least as many entries as PRD_ID, since the loop
				// indexes all of them with the same i.
				BigDecimal[] PRD_ID = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[1].Value);
				string[] PRD_NAME = (string[])fieldResponseProperties[2].Value;
				string[] PRD_NETTWEIGHT = (string[])fieldResponseProperties[3].Value;
				string[] PRD_VOLUMEINFO = (string[])fieldResponseProperties[4].Value;
				string[] PRD_ENERGYINFO = (string[])fieldResponseProperties[5].Value;
				BigDecimal[] PIC_ID = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[6].Value);
				string[] ERZ_NAME = (string[])fieldResponseProperties[7].Value;
				string[] PRD_ARTNR = (string[])fieldResponseProperties[8].Value;
				string[] PGR_NAME = (string[])fieldResponseProperties[9].Value;
				string[] PUG_NAME = (string[])fieldResponseProperties[10].Value;
				BigDecimal[] STATE = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[11].Value);
				string[] AGEINMILLIS = (string[])fieldResponseProperties[12].Value;
				string[] MRK_NAME = (string[])fieldResponseProperties[13].Value;
				BigDecimal[] ERZ_ID = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[14].Value);


				// An empty result still runs the finally block, which publishes minage (still ft)
				// and notifies listeners.
				if ((PRD_ID == null) || (PRD_ID.Length == 0))
				{
					return;
				}

				J2CVector<ABO> uniqueList = new J2CVector<ABO>();
				int cnt = 1;
				// cnt counts only kept rows, so item numbers run 1, 2, 3 without gaps even when
				// rows are skipped. STATE 34 has bit 32 set and is skipped, STATE 2 is kept, and a
				// null STATE never skips.
				for (int i = 0; i < PRD_ID.Length; ++i)
				{
					//Skip entries that exist in the list
					if ((STATE[i] != null) && ((int)STATE[i] & 32) != 0)
					{
						continue;
					}

					ABO abo = new ABO(PRD_ID[i], PRD_NAME[i], PRD_NETTWEIGHT[i], PRD_VOLUMEINFO[i], PRD_ENERGYINFO[i], PIC_ID[i], ERZ_NAME[i], PRD_ARTNR[i], PGR_NAME[i], PUG_NAME[i], STATE[i], FoodAppUtils.makeLong(AGEINMILLIS[i], ft), cnt, MRK_NAME[i], ERZ_ID[i]);

					// Duplicates are dropped first against rows already accepted from this
					// response, then against items already in the model, which matters when the
					// model was not cleared.
					if ((uniqueList.Contains(abo)))
					{
						continue;
					}
					if (resultmodel.getItem(abo) != null)
					{
						continue;
					}

					uniqueList.Add(abo);
					cnt++;

					// Only kept rows can lower minage; skipped and duplicate rows do not affect
					// it.
					minage = System.Math.Min(abo.ageInMillis, minage);
				}


				// Items are added in one call after the loop, so an exception inside the loop
				// leaves none of this response's rows in the model.
				resultmodel.addAll(uniqueList, null, null);
			}
			catch (Exception ex)
			{
				// Reported rather than rethrown, so the finally block still publishes and
				// notifies.
				sellyapplet.handleException(ex);
			}
			finally
			{
				//for presentingmodels - do not use for resultModel, because we need to remove the last order time in absolute terms in any case
				sellyapplet.PresentationModel.MinIngredientsUpdatedAge = minage;
				resultmodel.notifyDataHasChanged();
			}
		}

		public override Property[] getResponseProperties(bool datarequestahead)
		{
			// Rebuilt on each call in a fixed order: product id, iiType as text, cType, then the
			// promoted flag spelled "true" or "false".
			fieldDefaultResponseProperties[0].Value = new string[] {prdId, ConvertX.ToString(iiType), cType, promotedABOS ? "true" : "false"};

			return base.getResponseProperties(datarequestahead);
		}
	}
}
