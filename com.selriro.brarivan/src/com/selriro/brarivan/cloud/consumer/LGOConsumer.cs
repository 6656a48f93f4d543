/*
 * Consumers that turn a cloud response into domain objects and load them into search models of the
 * application's presentation model. Each constructor declares an ordered list of response
 * properties plus an empty array of the same length, and executeResponse reads that array strictly
 * by index, so the two orders must stay in step. executeResponse casts or converts the parallel
 * arrays, clears the target model, builds one entry per kept row, hands them to addAll with a
 * selection marker and a parent, and notifies listeners in a finally block. getResponseProperties
 * writes the environment mode into slot 0 and delegates to the base class, or returns null and
 * raises a refresh flag when the presentation model has the feature switched off. Subclasses
 * redirect output through the getSearchModel and getCurrentlySelectedLIF hooks.
 */
using System;
using System.Collections.Generic;

using android.text;

using com.selriro.brarivan.j2pcl.math;
using com.selriro.brarivan.j2pcl.util;

using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.lists;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.model;
using weldedex.brarivan.toolkit;
using weldedex.brarivan.transfer;

namespace com.selriro.brarivan.cloud.consumer
{
	/// <summary>
	/// Fills the LGO search model from the response and, as a side effect, updates the LGP search
	/// model's all-supplier flag and search supplier.
	/// </summary>
	public class LGOConsumer : DataConsumer
	{
		/// <summary>
		/// Gives access to PresentationModel and handleException; assigned once in the constructor.
		/// </summary>
		protected readonly FoodApp sellyapplet = null;

		public LGOConsumer(FoodApp app)
			: base()
		{
			sellyapplet = app;
			
			// Position matters: executeResponse reads slots 0 to 8 by index, so inserting or
			// reordering an entry here shifts every later read.
			fieldDefaultResponseProperties = new Property[]
			{
				new Property("_LGL", TypeHelper.TYPEOF_S_A, "LGO_LGO_ID"),
				new Property("_LGL", TypeHelper.TYPEOF_S_A, "LGO_LGO_NAME"),
				new Property("_LGL", TypeHelper.TYPEOF_S_A, "LGO_SORT"),
				new Property("_LGL", TypeHelper.TYPEOF_S, "LGO_LGO_ID"),
				new Property("_LGL", TypeHelper.TYPEOF_S_A, "LGO_LGO_INFO"),
				new Property("_LGL", TypeHelper.TYPEOF_B_N, "LGP_IS_ALL_SUPPLIER"),
				new Property("_LGL", TypeHelper.TYPEOF_S, "LGO_FILTER_ID"),
				new Property("SUPPLIER", TypeHelper.TYPEOF_S, "LIF_ID_ALL"),
				new Property("SUPPLIER", TypeHelper.TYPEOF_S, "ZLF_ID_ALL")
			};
			
			// Sized to match the default list so every index read in executeResponse has a slot;
			// its entries are not filled here.
			fieldResponseProperties = new Property[fieldDefaultResponseProperties.Length];
		}
		
		/// executes the received response properties from the Brarivan Cloud back-end.
		/// ATTENTION.. Never repeat any of the call to method "Reset()" here that are already performed
		/// from within onLoadResponseProperties(...) ! This would lead to a thread's runtime-error within high-level locking situations leading to a complete crash.		
		/// Please refer to class.DataConsumer "public virtual void onLoadResponseProperties(ResponseEventArgs args)" for more details.
		/// ATTENTION .. be always aware of the thread-safeness within executeResponse, since it runs within a thread.
		public override void executeResponse()
		{
			// declare variables highspeed optimized
			LGOSearchModel SEARCHMODEL = getSearchModel();	
			// The finally block runs on the early return and on exceptions too, so listeners are
			// notified whether or not the model was refilled.
			try
			{
				// transform
				BigDecimal[] groupids = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[0].Value);
				// A direct cast; a value of another type throws before the model is cleared, the
				// catch reports it and the finally still notifies.
				string[] names = (string[])fieldResponseProperties[1].Value;
				BigDecimal[] sorts = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[2].Value);
				FoodAppUtils.getBigDecimal(fieldResponseProperties[3].Value);
				string[] infos = (string[])fieldResponseProperties[4].Value;
				// all suppliers selection
				bool? areAllSuppliersEnabled = (bool?)fieldResponseProperties[5].Value;
				// the filter_id is sent back by the cloud
				BigDecimal responseFilterSetId = FoodAppUtils.getBigDecimal(fieldResponseProperties[6].Value);
				// Supplier id and supplier group id are combined below into one LIF resolved
				// against the ELL search model's list.
				BigDecimal supplierid = FoodAppUtils.getBigDecimal(fieldResponseProperties[7].Value);
				BigDecimal supplierzgrpid = FoodAppUtils.getBigDecimal(fieldResponseProperties[8].Value);

				// reset the agregation model after having received the back-end' response.
				SEARCHMODEL.clear(null);
				// the filter_id is sent back by the cloud
				SEARCHMODEL.SELECTED_FILTER_ID = responseFilterSetId;
				// Resolved after the clear, so the LGP supplier is updated even when the response
				// carries no groups.
				LIF LIF_SEARCH = LIF.instance(supplierid, supplierzgrpid, sellyapplet.PresentationModel.ELLSearchModel.List);
				// A missing flag in the response counts as false.
				sellyapplet.PresentationModel.LGPSearchModel.LGP_IS_ALL_SUPPLIER = (areAllSuppliersEnabled.HasValue) ? areAllSuppliersEnabled.Value : false;
				sellyapplet.PresentationModel.LGPSearchModel.LGP_SEARCH_SUPPLIER = LIF_SEARCH;

				// set the results
				if (groupids == null || groupids.Length == 0)
				{
					// With no group ids the model stays empty but keeps the selected filter id set
					// above; the finally still notifies.
					return;
				}
				
				J2CVector<LGO> newEntries = new J2CVector<LGO>();
				// Carries only the returned filter id and serves as the selection marker for
				// addAll; the other fields stay null.
				LGO selectedLGO = new LGO(responseFilterSetId, null, null, null);
				// names, infos and sorts are parallel to groupids and read with the same index, so
				// each must hold at least groupids.Length items.
				for (int i = 0; i < groupids.Length; i++)
				{
					newEntries.Add(new LGO(groupids[i], names[i], infos[i], sorts[i]));
				}
				// Null is passed as the parent because LGO groups are not tied to a supplier here.
				SEARCHMODEL.addAll(newEntries, selectedLGO, null);
			}
			catch (Exception ex)
			{
				// Exceptions stop here and are not passed on to the caller of executeResponse.
				sellyapplet.handleException(ex);
			}
			finally
			{
				SEARCHMODEL.notifyDataHasChanged();
			}
		}

		// MAKE SURE TO IMPLEMENT/OVERWRITE THIS METHOD IN THE SUBCLASS
		public override Property[] getResponseProperties(bool datarequestahead)
		{
			// Delegates unchanged; unlike the EKL consumers this request sets no environment mode.
			return base.getResponseProperties(datarequestahead);
		}
		
		/// <summary>
		/// Hook that lets a subclass load results into a different LGO model.
		/// </summary>
		protected virtual LGOSearchModel getSearchModel()
		{
            return sellyapplet.PresentationModel.LGOSearchModel;
		}
	}
	
	/// <summary>
	/// Loads EKL lists for one supplier into an EKL search model, keeping only rows that belong to
	/// that supplier or to none.
	/// </summary>
	public class EKLConsumer : DataConsumer
	{
		protected readonly FoodApp sellyapplet = null;

		/// <summary>
		/// Set when getResponseProperties declines to build a request, cleared after every
		/// executeResponse.
		/// </summary>
		private bool requiresRefresh;
		
		public EKLConsumer(FoodApp app)
			: base()
		{
			sellyapplet = app;
			requiresRefresh = false;
			
			// Slot 0 holds the environment mode written at request time and is skipped when
			// reading; slot 12 repeats EKL_ID as a single value that becomes the selected list.
			fieldDefaultResponseProperties = new Property[]
			{
				new Property("ENVIRONMENT", TypeHelper.TYPEOF_S, "TOGGLE_EKLMODE_MOBILE"),
				
				new Property("EKL", TypeHelper.TYPEOF_S_A, "EKL_ID"),
				new Property("EKL", TypeHelper.TYPEOF_S_A, "EKL_NAME"),
				new Property("EKL", TypeHelper.TYPEOF_S_A, "EKL_SORT"),
				new Property("EKL", TypeHelper.TYPEOF_S_A, "EKL_LFK_NR"),
				new Property("EKL", TypeHelper.TYPEOF_S_A, "EKL_LIF_ID"),
				new Property("EKL", TypeHelper.TYPEOF_S_A, "EKL_LKD_ID"),
				new Property("SUPPLIER", TypeHelper.TYPEOF_S, "SUPPLIER_NAME"),
				new Property("EKL", TypeHelper.TYPEOF_S_A, "EKL_0DYN"),
				new Property("EKL", TypeHelper.TYPEOF_S_A, "EKL_F0ZEKL"),
				new Property("EKL", TypeHelper.TYPEOF_S_A, "EKL_F0DEKL"),
				new Property("CUSTOMER_SELLYORDER", TypeHelper.TYPEOF_S, "CUSTNR_LIST"),
				new Property("EKL", TypeHelper.TYPEOF_S, "EKL_ID"),

                new Property("SUPPLIER", TypeHelper.TYPEOF_S, "LIF_ID_ALL"),
				new Property("SUPPLIER", TypeHelper.TYPEOF_S, "ZLF_ID_ALL")
			};
			// Same length as the defaults so indexes 1 to 14 read in executeResponse exist.
			this.fieldResponseProperties = new Property[this.fieldDefaultResponseProperties.Length];
		}
		
		/// <summary>
		/// Lets callers check or reset the refresh flag set when a request was skipped.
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
		
		/// executes the received response properties from the Brarivan Cloud back-end.
		/// ATTENTION.. Never repeat any of the call to method "Reset()" here that are already performed
		/// from within onLoadResponseProperties(...) ! This would lead to a thread's runtime-error within high-level locking situations leading to a complete crash.		
		/// Please refer to class.DataConsumer "public virtual void onLoadResponseProperties(ResponseEventArgs args)" for more details.
		/// ATTENTION .. be always aware of the thread-safeness within executeResponse, since it runs within a thread.
		public override void executeResponse()
		{
			// declare variables highspeed optimized
			EKLSearchModel SEARCHMODEL = getSearchModel();	
			// The finally block clears requiresRefresh and notifies listeners even on the early
			// return or an exception.
			try
			{
				// transform
				BigDecimal[] ids = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[1].Value);
				string[] names = (string[])fieldResponseProperties[2].Value;
				BigDecimal[] sorts = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[3].Value);
				string[] lfknrs = (string[])fieldResponseProperties[4].Value;
				BigDecimal[] lifids = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[5].Value);
				BigDecimal[] kdids = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[6].Value);
				// A single supplier name is copied onto every EKL built below.
				string supplierName = (string)fieldResponseProperties[7].Value;
				BigDecimal[] dyns = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[8].Value);
				BigDecimal[] zekls = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[9].Value);
				BigDecimal[] dekls = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[10].Value);
				// Fallback for rows whose own LFK number is empty.
				String CUSTNR_LIST = (String)fieldResponseProperties[11].Value;
				BigDecimal SELECTED_EKL_ID = FoodAppUtils.getBigDecimal(fieldResponseProperties[12].Value);

                BigDecimal responseLiefId = FoodAppUtils.getBigDecimal(fieldResponseProperties[13].Value);
				BigDecimal responseGrpId = FoodAppUtils.getBigDecimal(fieldResponseProperties[14].Value);

				// Null in this class, so the LIF is built from the supplier ids in the response; a
				// subclass can supply one instead.
				LIF CURRENTLY_SELECTED_LIF = this.getCurrentlySelectedLIF();
				LIF LIF_OF_EKL = (CURRENTLY_SELECTED_LIF == null) ? 
					LIF.instance(responseLiefId, responseGrpId, sellyapplet.PresentationModel.ELLSearchModel.List) :
						CURRENTLY_SELECTED_LIF;

				// reset the agregation model after having received the back-end' response.

				SEARCHMODEL.clear(LIF_OF_EKL);

				// set the results
				if (ids == null || ids.Length == 0)
				{
					// Early return still runs the finally block.
					return;
				}

				J2CVector<EKL> newentries = new J2CVector<EKL>();
				// Only the id is set; the object marks the selected list for addAll.
				EKL SELECTED_EKL = new EKL(SELECTED_EKL_ID, null, null, null, null, null, null, null, 0, null, null, null);
				for (int i = 0; i < ids.Length; i++)
				{
					// Keeps rows with no supplier (null or zero) and rows of the resolved
					// supplier. Example: with LIF_OF_EKL.id 5, rows with supplier null, 0 or 5 are
					// kept and a row with 7 is dropped.
					if (lifids[i] == null || BigDecimal.ZERO.Equals(lifids[i]) || lifids[i].Equals(LIF_OF_EKL.id))
					{
						// The special dynamic list gets a localized title, written back into the
						// names array in place.
						if (FoodAppConstant.eklIdDyn4DiffList.Equals((object) ids[i]))
						{
							names[i] = sellyapplet.Resources.getString("dashboard_header_wstprse_updates");
						}
						// An empty LFK number falls back to the customer number list from the
						// response.
						newentries.Add(new EKL(ids[i], names[i], sorts[i], TextUtils.isEmpty(lfknrs[i]) ? CUSTNR_LIST : lfknrs[i], 
						                       supplierName, dyns[i], zekls[i], dekls[i], 0, LIF_OF_EKL.id, kdids[i], lifids[i]));
					}
				}
				
				// The resolved supplier is passed as parent, matching the earlier clear.
				SEARCHMODEL.addAll(newentries, SELECTED_EKL, LIF_OF_EKL);
			}
			catch (Exception ex)
			{
				sellyapplet.handleException(ex);
			}
			finally
			{
				SEARCHMODEL.notifyDataHasChanged();
				// Reset here so a completed response clears any refresh request raised while
				// requests were disabled.
				requiresRefresh = false;
			}
		}
		
		// MAKE SURE TO IMPLEMENT/OVERWRITE THIS METHOD IN THE SUBCLASS
		public override Property[] getResponseProperties(bool datarequestahead)
		{
			// Requests are built only while EKL refresh is enabled in the presentation model.
			if(sellyapplet.PresentationModel.EKLRefreshEnabled)
			{	
				// create the back-end's environment iD to use
				fieldDefaultResponseProperties[0].Value =  "MODE_EKL_SELLYPING20";

				return base.getResponseProperties(datarequestahead);
			}
			else
			{
				// Null means no request is made; the flag records that a refresh is still owed.
				requiresRefresh = true;
				return null;
			}
		}
		
		/// <summary>
		/// Same request as above but without the EKLRefreshEnabled gate, for subclasses that must
		/// always fetch.
		/// </summary>
		protected Property[] getResponsePropertiesOverwritten(bool datarequestahead)
		{
			// create the back-end's environment iD to use
			fieldDefaultResponseProperties[0].Value =  "MODE_EKL_SELLYPING20";

			return base.getResponseProperties(datarequestahead);
		}
		
		/// <summary>
		/// Hook for subclasses that load into their own model.
		/// </summary>
		protected virtual EKLSearchModel getSearchModel()
		{
			return sellyapplet.PresentationModel.EKLSearchModel;
		}
		
		/// <summary>
		/// Null makes executeResponse fall back to the supplier named in the response.
		/// </summary>
		protected virtual LIF getCurrentlySelectedLIF()
		{
			return null;
		}
	}
	
	/// <summary>
	/// EKL loader bound to a caller-supplied search model that always requests and refreshes on
	/// that model's parent supplier.
	/// </summary>
	public class EKLSelect4DedicatedSupplierConsumer : EKLConsumer
	{
		/// <summary>
		/// Target model given in the constructor; returned by getSearchModel in place of the
		/// application's shared one.
		/// </summary>
		private readonly EKLSearchModel _searchmodel = null;
		
		public EKLSelect4DedicatedSupplierConsumer(FoodApp app, EKLSearchModel asearchmodel)
			: base(app)
		{
			this._searchmodel = asearchmodel;
		}
		
		public override Property[] getResponseProperties(bool datarequestahead)
		{
			// Skips the enabled check, so this consumer never sets requiresRefresh from here.
			return getResponsePropertiesOverwritten(datarequestahead);
		}
		protected override EKLSearchModel getSearchModel()
		{
			return this._searchmodel;
		}
		protected override LIF getCurrentlySelectedLIF()
		{
			// we wanna refresh on the searchmodels parent, i.e. the supplier.
			return getSearchModel().Parent;
		}
	}
	
	/// <summary>
	/// Sends a clear request for one supplier's EKL lists and processes nothing from the reply.
	/// </summary>
	public class EKLClear4DedicatedSupplierConsumer : DataConsumer
	{
		public EKLClear4DedicatedSupplierConsumer(FoodApp app)
			: base()
		{		
			// Slot 0 receives the environment mode at request time.
			fieldDefaultResponseProperties = new Property[]
			{
				new Property("ENVIRONMENT", TypeHelper.TYPEOF_S, "TOGGLE_EKLMODE_MOBILE"),
				
				new Property("EKL", TypeHelper.TYPEOF_S, "EKL_CLEAR4DEDICATED_LIF")
			};
			
			// Same length as the defaults, as the base class expects.
			fieldResponseProperties = new Property[fieldDefaultResponseProperties.Length];
		}
		/// <summary>
		/// Empty on purpose in effect: the response carries nothing to apply.
		/// </summary>
		public override void executeResponse()
		{
		}
		/// <summary>
		/// Writes the environment mode into slot 0, then delegates to the base request builder.
		/// </summary>
		protected Property[] getResponsePropertiesOverwritten(bool datarequestahead)
		{
			// create the back-end's environment iD to use
			fieldDefaultResponseProperties[0].Value =  "MODE_EKL_SELLYPING20";

			return base.getResponseProperties(datarequestahead);
		}
	}
	
	/// <summary>
	/// Loads the positions of one EKL list into the EKP0 search model, building a WST article and
	/// an EKP position per kept row.
	/// </summary>
	public class EKP0Consumer : DataConsumer
	{
		private const string LOGTAG = "EKP0Consumer";
		
		private readonly FoodApp sellyapplet = null;

		/// <summary>
		/// Set when a request is skipped, cleared after each executeResponse.
		/// </summary>
		private bool requiresRefresh;
		
		public EKP0Consumer(FoodApp app)
			: base()
		{
			sellyapplet = app;
			requiresRefresh = false;
			
			// Read by index 1 to 39 in executeResponse. Slots 22 and 25 both carry EKL_ID: 22
			// becomes the selected list on each position, 25 identifies which list the response
			// belongs to. Slot 4 is a double array.
			fieldDefaultResponseProperties = new Property[]
			{
				new Property("ENVIRONMENT", TypeHelper.TYPEOF_S, "TOGGLE_EKLMODE_MOBILE"),
				
				new Property("EKL", TypeHelper.TYPEOF_S_A, "BSPT_ID"),
				new Property("EKL", TypeHelper.TYPEOF_S_A, "ART_NAME"),
				new Property("EKL", TypeHelper.TYPEOF_S_A, "WST_ID"),
				new Property("EKL", TypeHelper.TYPEOF_D_A, "GEB_PRICE"),
				new Property("EKL", TypeHelper.TYPEOF_S_A, "WST_PRSE1"),
				new Property("EKL", TypeHelper.TYPEOF_S, "CURRENCY_CODE"),
				new Property("EKL", TypeHelper.TYPEOF_S_A, "GEB_TYPE"),
				new Property("EKL", TypeHelper.TYPEOF_S_A, "GEB_INFO"),
				new Property("EKL", TypeHelper.TYPEOF_S_A, "ART_EE"),
				new Property("EKL", TypeHelper.TYPEOF_S_A, "WST_ANZ"),
				new Property("EKL", TypeHelper.TYPEOF_S_A, "ART_NO"),
				new Property("EKL", TypeHelper.TYPEOF_S_A, "WST_PIC_ID"),
				new Property("EKL", TypeHelper.TYPEOF_S_A, "PRD_ID"),
				new Property("EKL", TypeHelper.TYPEOF_S_A, "WST_LIFNAME"),
				new Property("EKL", TypeHelper.TYPEOF_S_A, "POS_0RM"),
				new Property("EKL", TypeHelper.TYPEOF_S_A, "WST_VLS_ID"),
				new Property("EKL", TypeHelper.TYPEOF_S_A, "WST_VST_ID"),
				new Property("EKL", TypeHelper.TYPEOF_S_A, "EKP_LIF_ID"),
				new Property("EKL", TypeHelper.TYPEOF_S_A, "WST_LST_CODE"),
				new Property("EKL", TypeHelper.TYPEOF_S_A, "ART_GROUP"),
				new Property("EKL", TypeHelper.TYPEOF_S_A, "WST_WRG_ID"),
				new Property("EKL", TypeHelper.TYPEOF_S, "EKL_ID"),
				
				new Property("EKL", TypeHelper.TYPEOF_S_A, "EKP_SORT"),
				new Property("EKL", TypeHelper.TYPEOF_S_A, "WST_DEL"),
				
				new Property("EKL", TypeHelper.TYPEOF_S, "EKL_ID"),
				new Property("EKL", TypeHelper.TYPEOF_S_A, "ART_BST_ME"),
				// for displaying services properly
				new Property("EKL", TypeHelper.TYPEOF_S_A, "ART_BRAND"),
				new Property("EKL", TypeHelper.TYPEOF_S_A, "ART_EAN"),
				new Property("EKL", TypeHelper.TYPEOF_S_A, "ART_INFO"),
				new Property("EKL", TypeHelper.TYPEOF_S_A, "ART_INFO2"),
				new Property("EKL", TypeHelper.TYPEOF_S_A, "WST_WEK_INFO_LOGISTIC"),
				new Property("EKL", TypeHelper.TYPEOF_S_A, "WST_WEK_INFO_TIME"),
				new Property("EKL", TypeHelper.TYPEOF_S_A, "WST_WET_BITS"),
				new Property("EKL", TypeHelper.TYPEOF_S_A, "ART_NGEG"),
				new Property("EKL", TypeHelper.TYPEOF_S_A, "ART_BGEG"),
				new Property("EKL", TypeHelper.TYPEOF_S_A, "ART_SUBGROUP"),
				new Property("EKL", TypeHelper.TYPEOF_S_A, "PAT_CODE"),
				new Property("EKL", TypeHelper.TYPEOF_S_A, "ART_GE"),
				new Property("EKL", TypeHelper.TYPEOF_S_A, "ART_BLS")
			};
			
			fieldResponseProperties = new Property[fieldDefaultResponseProperties.Length];
		}
		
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
		
		/// executes the received response properties from the Brarivan Cloud back-end.
		/// ATTENTION.. Never repeat any of the call to method "Reset()" here that are already performed
		/// from within onLoadResponseProperties(...) ! This would lead to a thread's runtime-error within high-level locking situations leading to a complete crash.		
		/// Please refer to class.DataConsumer "public virtual void onLoadResponseProperties(ResponseEventArgs args)" for more details.
		/// ATTENTION .. be always aware of the thread-safeness within executeResponse, since it runs within a thread.
		public override void executeResponse()
		{
			// declare variables highspeed optimized
			EKP0SearchModel SEARCHMODEL = this.sellyapplet.PresentationModel.EKP0SearchModel;	
			// The finally block notifies and clears requiresRefresh on every path through the try.
			try
			{
				// transform
				BigDecimal[] ids = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[1].Value);
				string[] names = (string[])fieldResponseProperties[2].Value;
				BigDecimal[] wstIds = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[3].Value);
				// Cast through Array into double[]; each value is turned into a BigDecimal when
				// its WST is built.
				double[] wstVkd1s = (double[])((Array)fieldResponseProperties[4].Value);
				BigDecimal[] wstPrices = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[5].Value);
				String waeCode = (String)fieldResponseProperties[6].Value;
				string[] gebInfos1 = (string[])fieldResponseProperties[7].Value;
				string[] gebInfos2 = (string[])fieldResponseProperties[8].Value;
				string[] gebInfos3 = (string[])fieldResponseProperties[9].Value;
				BigDecimal[] artEEs = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[10].Value);
				string[] artInfos1 = (string[])fieldResponseProperties[11].Value;
				BigDecimal[] artNrs = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[12].Value);
				BigDecimal[] wstPicIds = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[13].Value);
				String[] wstLifNames = (String[])fieldResponseProperties[14].Value;
				BigDecimal[] posNMs = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[15].Value);
				BigDecimal[] vlsIds = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[16].Value);
				BigDecimal[] vstIds = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[17].Value);
				BigDecimal[] lifIds = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[18].Value);
				String[] lstCodes = (String[])fieldResponseProperties[19].Value;
				String[] artGrps = (String[])fieldResponseProperties[20].Value;
				BigDecimal[] wrgIds = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[21].Value);
				BigDecimal SELECTED_EKL_ID = FoodAppUtils.getBigDecimal(fieldResponseProperties[22].Value);
				BigDecimal[] ekpSorts = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[23].Value);
				BigDecimal[] wstDels = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[24].Value);
				BigDecimal ekl_id = FoodAppUtils.getBigDecimal(fieldResponseProperties[25].Value);
				BigDecimal[] artBstMes = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[26].Value);
				string[] artBrands = (string[])fieldResponseProperties[27].Value;
				string[] artEANs = (string[])fieldResponseProperties[28].Value;
				string[] artInfos = (string[])fieldResponseProperties[29].Value;
				string[] artInfos2 = (string[])fieldResponseProperties[30].Value;
				string[] wstLogInfos = (string[])fieldResponseProperties[31].Value;
				string[] wstTimInfos = (string[])fieldResponseProperties[32].Value;
				BigDecimal[] wstBitsInfos = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[33].Value);
				BigDecimal[] artNgegs = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[34].Value);
				BigDecimal[] artBgegs = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[35].Value);
				string[] artSubGrps = (string[])fieldResponseProperties[36].Value;
				string[] artPatCodes = (string[])fieldResponseProperties[37].Value;
				string[] artGEs = (string[])fieldResponseProperties[38].Value;
				string[] artBLSes = (string[])fieldResponseProperties[39].Value;
				
				// Key object holding only the id, used for equality checks and lookups.
				EKL CURRENTEKL = new EKL(ekl_id, null, null, null, null, null, null, null, 0, null, null, null);
				// The dynamic difference list is its own parent; any other id is looked up in the
				// EKL0 model to get the full list object.
				SEARCHMODEL.clear(
					(CURRENTEKL.Equals(FoodAppConstant.EKL0Dyn4DiffList)) ? 
					FoodAppConstant.EKL0Dyn4DiffList : sellyapplet.PresentationModel.EKL0SearchModel.getItem(CURRENTEKL));
				// For the dynamic list the EKP id is taken from the WST id instead of the response
				// id.
				bool isDynEkl0Responce = CURRENTEKL.Equals(FoodAppConstant.EKL0Dyn4DiffList);
				
				// set the results
				if (ids == null || ids.Length == 0)
				{
					// No positions: the model stays cleared under its parent and is still
					// notified.
					return;
				}
				
				// Preallocated for the row count; skipped rows leave it shorter.
				J2CVector<EKP> newentries = new J2CVector<EKP>(ids.Length);
				// Per-response cache of resolved suppliers so rows of the same supplier share one
				// LIF.
				Hashtable<BigDecimal, LIF> overviewOfLIFsInEkpList = new Hashtable<BigDecimal, LIF>(sellyapplet.PresentationModel.ELLSearchModel.size() + 2);
				// Counts only kept rows, starting at 1. Example: rows 0 and 2 kept, row 1 skipped,
				// gives indexes 1 and 2.
				int index = 1;
				for (int i = 0; i < ids.Length; i++)
				{
					// A row is kept only when it has a nonzero WST id or a nonzero POS_0RM value.
					if( ( wstIds[i] != null && !BigDecimal.ZERO.Equals(wstIds[i])) 
					    || ( posNMs[i] != null && !BigDecimal.ZERO.Equals(posNMs[i]))
					  )
					{
						// LIFs are grouped at this point to avoid duplicated LIFs in the list
						BigDecimal lifId = (lifIds[i] == null) ? BigDecimal.ZERO : lifIds[i];
						// A miss is checked as null just below.
						LIF wstEklLif = overviewOfLIFsInEkpList[lifId];
						// resolve LIF
						if(wstEklLif == null) {
							// Only successful lookups are cached, so a supplier id that does not
							// resolve is looked up again on each later row.
							LIF wstResLif = LIF.instance(lifId, sellyapplet.PresentationModel.ELLSearchModel.List);
							if(wstResLif != null)
							{
								wstEklLif = wstResLif;
								overviewOfLIFsInEkpList[lifId] = wstEklLif;
							}
						}
						// resolve WST
						WST newEklEntry_wst = new WST(wstIds[i], names[i], wstLifNames[i],
						                              artInfos1[i], new BigDecimal(wstVkd1s[i]), wstPrices[i],
						                              waeCode, gebInfos1[i], gebInfos2[i], gebInfos3[i],
						                              artEEs[i], artNrs[i], wstPicIds[i],
						                              vlsIds[i], vstIds[i], lifIds[i],
						                              wrgIds[i], lstCodes[i], artGrps[i],
						                              wstEklLif, index, artBrands[i],
						                              artEANs[i], artInfos[i], artInfos2[i], wstLogInfos[i], wstTimInfos[i], 
						                              wstBitsInfos[i], artNgegs[i], artBgegs[i], artSubGrps[i],
						                              artPatCodes[i], artGEs[i], artBLSes[i]);

						// resolve EKP
						EKP newEklEntry = new EKP(
							(!isDynEkl0Responce) ? ids[i] : newEklEntry_wst.id, 
							names[i], 
							posNMs[i], 
							newEklEntry_wst, 
							SELECTED_EKL_ID,
							(BigDecimal)null, 
							index,
							wstDels[i]);
						// A missing sort becomes -9999; otherwise the value is converted to long.
						newEklEntry.Sort = (ekpSorts[i] == null) ? -9999 : (long)ekpSorts[i];
						newentries.Add(newEklEntry);
						
						// IMPORTANT!!
						// set the it's ekpBasketEntry state
						newEklEntry_wst.setAdded2BasketME((artBstMes[i]==null) ? -1 : (int)artBstMes[i], true);
						
						// IMPORTANT!!
						// duplicate to it's VOLX context
						newEklEntry.setAdded2BasketME(newEklEntry_wst.Added2BasketME, true);
						
						// Incremented only for kept rows, keeping positions contiguous.
						index++;
					}
				}
				
				// use the overloaded method that allows to specifiy a searchmodels "comperator-parent"
				SEARCHMODEL.addAll(newentries, null, (CURRENTEKL.Equals(FoodAppConstant.EKL0Dyn4DiffList)) ? 
					FoodAppConstant.EKL0Dyn4DiffList : sellyapplet.PresentationModel.EKL0SearchModel.getItem(CURRENTEKL));
			}
			catch (Exception ex)
			{
				sellyapplet.handleException(ex);
			}
			finally
			{
				SEARCHMODEL.notifyDataHasChanged();
				// Cleared even on failure, so a failed response does not leave a refresh pending.
				requiresRefresh = false;
			}
		}
		
		// MAKE SURE TO IMPLEMENT/OVERWRITE THIS METHOD IN THE SUBCLASS
		public override Property[] getResponseProperties(bool datarequestahead)
		{
			// Requests are built when either the pure mobile consumer or the partial EKP0 consumer
			// is enabled.
			if(sellyapplet.PresentationModel.PureMobileConsumerEnabled || 
			   sellyapplet.PresentationModel.EKP0ConsumerPartiallyEnabled)
			{	
				// create the back-end's environment iD to use
				fieldDefaultResponseProperties[0].Value =  "MODE_EKL_SELLYPING20";
				// The mode is written into the shared default property first, so it is part of the
				// built request.
				return base.getResponseProperties(datarequestahead);
			}
			else
			{
				// set the refreshRequired hook
				requiresRefresh = true;
				// Null means no request; requiresRefresh set just above records the skipped load.
				return null;
			}
		}
	}
}
