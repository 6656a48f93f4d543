/*
 * Holds the application-wide presentation state for one FoodApp: lazily created search models,
 * four preference stores, open transactions, cached statistics, and flags that tell screens
 * whether data must be selected on the server again. initServerEventHandling wires consumers and
 * listeners into one shared ServerEventHandler, and the fire, register and remove methods only
 * forward to it. That call must come before events are fired and before the *RefreshRequired
 * properties are read, because those properties dereference consumer fields it assigns. The
 * init*Handling methods register broadcast-receiver factories with the app's services, and
 * observers on the ELL search model that start report or order service queries when that list
 * changes. Login and logout events trigger reset, which rolls back transactions, clears the
 * created models and restores the selection flags; preference keys are routed to a store by their
 * prefix, and all preference access synchronizes on the applicationPrefs array.
 */
using System;
using com.selriro.brarivan.app.model;
using com.selriro.brarivan.app.transfer;
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.consumer;
using com.selriro.brarivan.cloud.lists;
using com.selriro.brarivan.cloud.receiver;
using com.selriro.brarivan.cloud.service;
using com.selriro.brarivan.cloud.transactions;
using com.selriro.brarivan.j2pcl.lang;
using com.selriro.brarivan.j2pcl.math;
using com.selriro.brarivan.j2pcl.util;

using android.app;
using android.content;
using android.graphics;
using android.os;

using IfDataConsumer = weldedex.brarivan.transfer.IfDataConsumer;
using AppInstance = com.selriro.brarivan.cloud.beans.AppInstance;
using OrderAccess = com.selriro.brarivan.order.consumer.OrderAccess<com.selriro.brarivan.cloud.model.FoodAppPresentationModel>;
using OrderService = com.selriro.brarivan.cloud.service.OrderService;
using LKDObserver = com.selriro.brarivan.cloud.receiver.LKDObserver;

namespace com.selriro.brarivan.cloud.model
{
	public class FoodAppPresentationModel : BrarivanPresentationInterface
	{
		/// <summary>
		/// getApplicationPrefs4Param routes keys that start with "i." to applicationPrefs[1]. Keys
		/// without a known prefix, such as the host keys below, go to applicationPrefs[0].
		/// </summary>
		private const string PRINS_COPYRIGHT_SHOWN = "i.prins.copyright.shown";
		private const string PRINS_COPYRIGHT = "i.prins.copyright";
		private const string REPORT_COPYRIGHT_SHOWN = "i.report.copyright.shown";
		private const string REPORT_COPYRIGHT = "i.report.copyright";
		private const string PRINS_HOST = "prins.host.120";
		private const string REPORT_HOST = "report.host.120";
		private const string ORDER_HOST = "order.host.120";
		private const string LOGTAG = "FoodAppPresentationModel";
		
		/// <summary>
		/// The owning application supplies shared preferences, resources, services, credentials and
		/// the handleException sink that every catch block in this class reports to.
		/// </summary>
		private readonly FoodApp sellyapplet;
		/// <summary>
		/// Single dispatcher that every register, remove and fire method of this class forwards to.
		/// </summary>
		private readonly ServerEventHandler serverEventHdr = new ServerEventHandler();
		
		/// <summary>
		/// Each search model below stays null until its property getter first creates it. reset
		/// clears only those that already exist, so it never forces their creation.
		/// </summary>
		private ELLSearchModel ellSearchModel;
		private EKLSearchModel eklSelectSearchModel;
		private EKLSearchModel eklSearchModel;
		private EKPSearchModel ekpSearchModel;
		private LGOSearchModel lgoSearchModel;
		private LGBSearchModel lgbSearchModel;
		private LGSSearchModel lgsSearchModel;
		private LGPSearchModel lgpSearchModel;
		private PRDSearchModel prdSearchModel;
		private PLBSearchModel plbSearchModel;
		private EKL0SearchModel ekl0SearchModel;
		private EKP0SearchModel ekp0SearchModel;
		private BSTSearchModel bstSearchModel;
		private BSPSearchModel bspSearchModel;
		private ABOSearchModel aboSearchModel;
		private ABOSearchModel aboSearchModel4FI;
		private PRD4LRZSearchModel prd4LRZSearchModel;
		private ERZSearchModel erzSearchModel;
		private LRZ4ERZSearchModel lrz4ERZSearchModel;
		private BSPHistorySearchModel bspHistoryModel;
		private ESPSearchModel espSearchModel;
		private LSTSearchModel lstSearchModel;
		private WGRSearchModel wgrSearchModel;
		private WST4WGRSearchModel wst4WGRSearchModel;
		private ELLSearchModel ellLocalDBSearchModel;
		private ELLSearchModel lif4ExtendedSearchModel;
		private LRZSearchModel lrz4ExtendedSearchModel;
		private WGRSearchModel wgr4ExtendedSearchModel;
		private WST4WGRSearchModel wst4ExtendedSearchModel;
		private BSP4MNCSearchModel bsp4MNCSearchModel;
		private BSP4FISearchModel bsp4FISearchModel;
		private MNCSearchModel mncSearchModel;
		private WST4MNCSearchModel wst4MNCSearchModel;
		private J2CList<IfBSP4MNCReportEntry> bsp4MNCReport;
		private AppInstanceSearchModel appInstanceSearchModel;
		private BrarivanArticleSearchModel articleListModel;
		private J2CList<String> searchSuggestionModel;
		private UserCredentials reportCredentials;
		
		/// <summary>
		/// Open transactions keyed by the id that startTransaction assigns; reset rolls back and
		/// drops all of them.
		/// </summary>
		private Hashtable<long?, Transaction> transactionTable = new Hashtable<long?, Transaction>();
		
		/// <summary>
		/// Both start as the dummy constants, so the getters never return null. The setters fall
		/// back to the dummy again when a statistic reports both counts negative.
		/// </summary>
		private EKSStatistics eksStatistics = FoodAppConstant.EKSStatisticDummy;
		private ABOStatistics aboStatistics = FoodAppConstant.ABOStatisticDummy;
		/// <summary>
		/// Each one-element array serves as both a lock object and a mutable cell holding the next
		/// allowed refresh time in milliseconds. -1 means the value has not yet been read from its
		/// preference; the isRefresh...Required methods load it lazily. The same arrays also guard
		/// the matching ...StatisticsSelectedOnServerYet flags.
		/// </summary>
		private readonly long[] refreshEKSStatisticsRequired = new long[]{-1};
		private readonly long[] refreshABOStatisticsRequired = new long[]{-1};

		/// <summary>
		/// Four stores indexed 0 to 3: index 0 is the default store, and indexes 1 to 3 hold keys
		/// prefixed "i.", "h." and "e." respectively.
		/// </summary>
		private readonly Prefs[] applicationPrefs;
		/// <summary>
		/// Passed along on every put and remove call to the stores.
		/// </summary>
		private readonly bool appPrefsPersistent;
		
		private bool nullCredentialsEnabled;
		
		/// <summary>
		/// Both extra searches are included by default; PrinsSearchIncluded and WST7SearchIncluded
		/// toggle them.
		/// </summary>
		private bool search_PRD_PRINS_Too = true, search_WST7_Too = true;
        private bool wst7_Tablet_Mode = true;
		private bool searchWSTX4AS_C_ELLOnly;
		
		private WST7FISearch wst7fiSearch;
		
		/// <summary>
		/// Index 0 tracks the watched selection and index 1 the updated selection;
		/// setABOSelectedOnServerYet writes both.
		/// </summary>
		private readonly bool[] aboSelectedOnServerYet = new bool[2];
		/// <summary>
		/// In-memory history per LIF/LKD pair, backed by "e."-prefixed preferences. Entries can
		/// still be found after reset clears these tables.
		/// </summary>
		private Hashtable<EKLHistoryItem, EKL> eklHistoryTable = new Hashtable<EKLHistoryItem, EKL>();
		private Hashtable<LSTHistoryItem, LST> lstHistoryTable = new Hashtable<LSTHistoryItem, LST>();
		/// <summary>
		/// After any enable...Consumer call at most one of these two flags is true; both false
		/// means pure mobile mode.
		/// </summary>
		private bool WST4WGREnabled;
		private bool EKP4EKLEnabled;
		
		private bool eklSelectedOnServerYet;
		private bool lstSelectedOnServerYet;
		private bool bstSelectedOnServerYet;
		/// <summary>
		/// Loaded lazily from preferences on first read; null means not loaded yet.
		/// </summary>
		private bool[] eksStatisticsSelectedOnServerYet;
		private bool[] aboStatisticsSelectedOnServerYet;
		/// <summary>
		/// -1 means no LKD broadcast since the last reset, 0 means the last one failed, and a
		/// positive value counts successful broadcasts since then.
		/// </summary>
		private readonly int[] lkdListReceivedYet = new int[]{-1};
		private bool lkdListSynced2DBYet;
		private bool BSPSwipeLeftHasBeenAnimated_Renamed;
		private bool EKPSwipeLeftHasBeenAnimated_Renamed;
		private bool EKP0SwipeLeftHasBeenAnimated_Renamed;
		private bool ABOSwipeLeftHasBeenAnimated_Renamed;
		private bool WST4WGRSwipeLeftHasBeenAnimated_Renamed;
		
		/// <summary>
		/// Caches a button width per reference size; sizes with no entry read as 0.
		/// </summary>
		private Hashtable<int?, int?> defaultSwipeableButtonWidth = new Hashtable<int?, int?>();

		/// <summary>
		/// Kept so the *RefreshRequired properties and the BST/BSP refresh listener can reach these
		/// consumers. They stay null until initServerEventHandling runs.
		/// </summary>
		private EKLConsumer mEKLConsumer;
		private EKPConsumer mEKPConsumer;
		private LSTConsumer mLSTConsumer;
		private EKP0Consumer mEKP0Consumer;
		
		/// <summary>
		/// Set by partiallyEnableEKP0Consumer and cleared by reset.
		/// </summary>
		private bool tempEnableEKP0Consumer;

        /// <summary>
        /// Each cell holds the millisecond stamp at which the search was marked down, or 0; the
        /// arrays also serve as lock objects.
        /// </summary>
        private long[] _prinsSearchMarkedDown = new long[1];
        private long[] _wst7SearchMarkedDown = new long[1];

		public bool? BSP4MNCReportCompleted { get; set; }

		public BSP4MNC BSP4MNCDeclarationErrorsOnMenu { get; set; }

		public string CurrentSearchSuggestionPattern { get; set; }

		public string CurrentISOLanguage { get; set; }
		
		/// <summary>
		/// Creates the four preference stores and binds each to its own named SharedPreferences
		/// file with mode 0 (private). The order matters, because getApplicationPrefs4Param picks a
		/// store by index.
		/// </summary>
		public FoodAppPresentationModel(FoodApp sellyapplet, bool appPrefsPersistent)
		{
			this.sellyapplet = sellyapplet;
			applicationPrefs = new Prefs[]{new Prefs(), new Prefs(), new Prefs(), new Prefs()};
			this.appPrefsPersistent = appPrefsPersistent;
			applicationPrefs[0].SharedPrefs = sellyapplet.getSharedPreferences("com.selriro.brarivan.order.app.PFK.152", 0);
			applicationPrefs[1].SharedPrefs = sellyapplet.getSharedPreferences("com.selriro.brarivan.order.app.PFK.152.i", 0);
			applicationPrefs[2].SharedPrefs = sellyapplet.getSharedPreferences("com.selriro.brarivan.order.app.PFK.152.h", 0);
			applicationPrefs[3].SharedPrefs = sellyapplet.getSharedPreferences("com.selriro.brarivan.order.app.PFK.152.e", 0);
		}
		
        public virtual void fireServerEvent(ServerEvent e)
		{
            serverEventHdr.fireServerEvent(e);
		}
		
		public virtual IfDataConsumer[] getDataConsumer4Event(ServerEvent e)
		{
            return serverEventHdr.getDataConsumer4Event(e);
		}
		
		/// <summary>
		/// Registers every consumer and listener on the shared handler. Arrays such as c, d, e, k
		/// and p are reused across consumers, so an event type added to one array reaches every
		/// consumer registered with that array. The consumer fields assigned here are what the
		/// refresh properties read later.
		/// </summary>
		public virtual void initServerEventHandling()
		{
			// Collects every event type except those exempted by isNoCheckCredentialServerEvent,
			// so the credentials consumer receives all other event types.
			J2CList<ServerEventType4FoodApp> def = new J2CVector<ServerEventType4FoodApp>();
			foreach (ServerEventType4FoodApp next4 in ServerEventType4FoodApp.EventValues)
			{
				if (!isNoCheckCredentialServerEvent(next4))
				{
					def.Add(next4);
				}
			}
			// The credentials consumer gets the filtered list; OrderAccess handles only activity
			// start and login.
			registerServerEventConsumer(new CheckCredentialsConsumer(sellyapplet, null), def.ToArray());
			registerServerEventConsumer(new OrderAccess(sellyapplet), ServerEventType4FoodAppConst.START_NEXT_ACTIVITY, ServerEventType4FoodAppConst.CUSTOMER_SELLYORDER_LOGIN);

			ELLConsumer ellCon = new ELLConsumer(sellyapplet);
			// Array c: ELL refresh events plus login. It is reused for most consumers below, so
			// they all react to ELL refreshes and to login.
			ServerEventType4FoodApp[] c = {
				ServerEventType4FoodAppConst.ELL_REFRESH,
				ServerEventType4FoodAppConst.ELLBST_REFRESH_COMBINED,
				ServerEventType4FoodAppConst.ELL_SELECTED4EKL_FROMDASHBOARD_AND_ELL_REFRESH,
				ServerEventType4FoodAppConst.ELL_SELECTED4LST_FROMDASHBOARD_AND_ELL_REFRESH,
				ServerEventType4FoodAppConst.ELL_SELECTED4BST_FROMDASHBOARD_AND_ELL_REFRESH,
				ServerEventType4FoodAppConst.ELL_SELECTED_FROMEKLRESULT_AND_ELL_REFRESH,
                ServerEventType4FoodAppConst.ELL_SELECTED_FROMLIFRESULT_AND_ELL_REFRESH,
                ServerEventType4FoodAppConst.ELL_SELECTED_FROMBSPRESULT_AND_ELL_REFRESH,
				ServerEventType4FoodAppConst.CUSTOMER_SELLYORDER_LOGIN
			};
			registerServerEventConsumer(ellCon, c);
			ELLSelectConsumer ellSelectCon = new ELLSelectConsumer4APP(sellyapplet);
			// Array d: ELL selections from result and detail screens, plus BST and synchronize
			// events. ELLSelectConsumer receives both d and c.
			ServerEventType4FoodApp[] d = {
				ServerEventType4FoodAppConst.ELL_SELECTED_FROMLIFRESULT,
				ServerEventType4FoodAppConst.ELL_SELECTED_FROMEKLRESULT,
				ServerEventType4FoodAppConst.ELL_SELECTED_FROMBSPRESULT,
				ServerEventType4FoodAppConst.ELL_SELECTED4EKL_FROMDASHBOARD,
				ServerEventType4FoodAppConst.ELL_SELECTED4LST_FROMDASHBOARD,
				ServerEventType4FoodAppConst.ELL_SELECTED4BST_FROMDASHBOARD,
				ServerEventType4FoodAppConst.ELL_SELECTED_FROMWST7DETAILS,
				ServerEventType4FoodAppConst.ELL_SELECTED_FROMWST4WGRDETAILS,
				ServerEventType4FoodAppConst.ELL_SELECTED_FROMEKP4EKLDETAILS,
				ServerEventType4FoodAppConst.ELL_SELECTED_FROMBSP4BSTDETAILS,
				ServerEventType4FoodAppConst.ELL_SELECTED_FROMEKP0PRSEUPDATED4EKL0DETAILS,
				ServerEventType4FoodAppConst.ELL_SELECTED_FROMDASHBOARD_4EKP0PRSEUPDATED,
				ServerEventType4FoodAppConst.ELL_SELECTED_FROMLGP4LGBDETAILS,
				ServerEventType4FoodAppConst.BST_SUBMIT,
				ServerEventType4FoodAppConst.BST_DELETE,
                ServerEventType4FoodAppConst.BST_SELECTED4BSP,
				
                ServerEventType4FoodAppConst.WGR_SYNCHRONIZE_FROMWST4WGRDETAILS,
                ServerEventType4FoodAppConst.EKL_SYNCHRONIZE_FROMWST7DETAILS,
                ServerEventType4FoodAppConst.EKL_SYNCHRONIZE_FROMEKP4EKLDETAILS,
				ServerEventType4FoodAppConst.EKL0_SYNCHRONIZE_FROMEKP0PRSEUPDATED4EKL0DETAILS,
				ServerEventType4FoodAppConst.BST_SYNCHRONIZE_FROMBSP4BSTDETAILS
			};
			registerServerEventConsumer(ellSelectCon, d);
			registerServerEventConsumer(ellSelectCon, c);
			
			BSTConsumer bstCon = new BSTConsumer(sellyapplet);
			// Array e: BST refresh, BSP changes and LKD selections. BSPConsumer registers e as
			// well, further down.
			ServerEventType4FoodApp[] e = {
				ServerEventType4FoodAppConst.BST_REFRESH,
				ServerEventType4FoodAppConst.BSP_DML,
				ServerEventType4FoodAppConst.LKD_SELECTED_FROMLIFRESULT,
				ServerEventType4FoodAppConst.LKD_SELECTED4EKL_FROMEKLRESULT,
				ServerEventType4FoodAppConst.LKD_SELECTED_FROMWST7DETAILS,
				ServerEventType4FoodAppConst.LKD_SELECTED_FROMWST4WGRDETAILS,
				ServerEventType4FoodAppConst.LKD_SELECTED_FROMEKP4EKLDETAILS, 
				ServerEventType4FoodAppConst.LKD_SELECTED_FROMBSP4BSTDETAILS,
				ServerEventType4FoodAppConst.LKD_SELECTED_FROMEKP0PRSEUPDATED4EKL0DETAILS,
				ServerEventType4FoodAppConst.LKD_SELECTED_FROMLGP4LGBDETAILS,
			};
			registerServerEventConsumer(bstCon, e);
			registerServerEventConsumer(bstCon, ServerEventType4FoodAppConst.BSP_DML_REFRESHBSTONLY);
			registerServerEventConsumer(bstCon, ServerEventType4FoodAppConst.BSP_DML_QUICKORDER_PING);
			registerServerEventConsumer(bstCon, c);
			registerServerEventConsumer(bstCon, d);
			
			EKLConsumer eklCon = new EKLConsumer(sellyapplet);
            // Array k: EKL refresh and change events plus the same LKD selections. The EKP and
            // EKLSelect consumers also take k.
            ServerEventType4FoodApp[] k = {
                ServerEventType4FoodAppConst.EKL_REFRESH, 
                ServerEventType4FoodAppConst.EKL_DML,
                ServerEventType4FoodAppConst.LKD_SELECTED_FROMLIFRESULT,
                ServerEventType4FoodAppConst.LKD_SELECTED4EKL_FROMEKLRESULT,
                ServerEventType4FoodAppConst.LKD_SELECTED_FROMWST7DETAILS,
                ServerEventType4FoodAppConst.LKD_SELECTED_FROMWST4WGRDETAILS,
                ServerEventType4FoodAppConst.LKD_SELECTED_FROMEKP4EKLDETAILS, 
                ServerEventType4FoodAppConst.LKD_SELECTED_FROMBSP4BSTDETAILS,
                ServerEventType4FoodAppConst.LKD_SELECTED_FROMEKP0PRSEUPDATED4EKL0DETAILS,
                ServerEventType4FoodAppConst.LKD_SELECTED_FROMLGP4LGBDETAILS,
            };
			registerServerEventConsumer(eklCon, k);
			registerServerEventConsumer(eklCon, c);
			registerServerEventConsumer(eklCon, d);
			// Kept for EKLRefreshRequired and for the BST/BSP refresh listener registered below.
			mEKLConsumer = eklCon;
			
			EKLSelectConsumer eklSelectCon = new EKLSelectConsumer(sellyapplet);
            registerServerEventConsumer(eklSelectCon);
			registerServerEventConsumer(eklSelectCon, c);
			registerServerEventConsumer(eklSelectCon, d);
			registerServerEventConsumer(eklSelectCon, k);
			
			LSTConsumer lstCon = new LSTConsumer(sellyapplet);
			// Array p: LST refresh and LKD selections. The WGR and WST4WGR consumers also receive
			// p.
			ServerEventType4FoodApp[] p = {
				ServerEventType4FoodAppConst.LST_REFRESH, 
				ServerEventType4FoodAppConst.LKD_SELECTED_FROMLIFRESULT,
				ServerEventType4FoodAppConst.LKD_SELECTED4EKL_FROMEKLRESULT,
				ServerEventType4FoodAppConst.LKD_SELECTED_FROMWST7DETAILS,
				ServerEventType4FoodAppConst.LKD_SELECTED_FROMWST4WGRDETAILS,
				ServerEventType4FoodAppConst.LKD_SELECTED_FROMEKP4EKLDETAILS, 
				ServerEventType4FoodAppConst.LKD_SELECTED_FROMBSP4BSTDETAILS,
				ServerEventType4FoodAppConst.LKD_SELECTED_FROMEKP0PRSEUPDATED4EKL0DETAILS,
				ServerEventType4FoodAppConst.LKD_SELECTED_FROMLGP4LGBDETAILS,
			};
			registerServerEventConsumer(lstCon, p);
			registerServerEventConsumer(lstCon, c);
			registerServerEventConsumer(lstCon, d);
			mLSTConsumer = lstCon;
			
			WGRConsumer wgrCon = new WGRConsumer(sellyapplet);
			ServerEventType4FoodApp[] v = {
				ServerEventType4FoodAppConst.WGR_REFRESH,
				ServerEventType4FoodAppConst.LST_SELECTED_FROMWST4WGRDETAILS,
				ServerEventType4FoodAppConst.WST4WGR_SEARCHED_FROMWST4WGRDETAILS,
			};
			registerServerEventConsumer(wgrCon, v);
			registerServerEventConsumer(wgrCon, c);
			registerServerEventConsumer(wgrCon, d);
			registerServerEventConsumer(wgrCon, p);
			
			WST4WGRConsumer wst4WGRCon = new WST4WGRConsumer(sellyapplet);
			ServerEventType4FoodApp[] y = {
				ServerEventType4FoodAppConst.WST4WGR_REFRESH, 
				ServerEventType4FoodAppConst.WGR_SELECTED_FROMWST4WGRDETAILS,
			};
			registerServerEventConsumer(wst4WGRCon, y);
			registerServerEventConsumer(wst4WGRCon, c);
			registerServerEventConsumer(wst4WGRCon, d);
			registerServerEventConsumer(wst4WGRCon, p);
			registerServerEventConsumer(wst4WGRCon, v);
			
			EKPConsumer ekpCon = new EKPConsumer(sellyapplet);
			registerServerEventConsumer(ekpCon, 
					ServerEventType4FoodAppConst.EKP_DML, 
					ServerEventType4FoodAppConst.EKP_REFRESH, 
					ServerEventType4FoodAppConst.EKL_SELECTED4EKP, 
					ServerEventType4FoodAppConst.EKL_SELECTED4EKP_FROMWST7DETAILS,
					ServerEventType4FoodAppConst.EKL_SELECTED_FROMEKP4EKLDETAILS
			);
			registerServerEventConsumer(ekpCon, c);
			registerServerEventConsumer(ekpCon, d);
			registerServerEventConsumer(ekpCon, k);
			mEKPConsumer = ekpCon;
			
			BSPConsumer bspCon = new BSPConsumer(sellyapplet);
			registerServerEventConsumer(bspCon, 
					ServerEventType4FoodAppConst.BSP_REFRESH, 
					ServerEventType4FoodAppConst.BST_SELECTED_FROMBSP4BSTDETAILS
			);
			registerServerEventConsumer(bspCon, c);
			registerServerEventConsumer(bspCon, d);
			registerServerEventConsumer(bspCon, e);
			
			// Array cb: EKL0 changes and refresh. The EKP0 consumer also takes cb.
			EKL0Consumer eklCon0 = new EKL0Consumer(sellyapplet);
			ServerEventType4FoodApp[] cb = {
				ServerEventType4FoodAppConst.EKL0_DML,
				ServerEventType4FoodAppConst.EKL0_REFRESH,
				ServerEventType4FoodAppConst.LKD_SELECTED_FROMEKP0PRSEUPDATED4EKL0DETAILS,
			};
			registerServerEventConsumer(eklCon0, cb);
			registerServerEventConsumer(eklCon0, c);
			registerServerEventConsumer(eklCon0, d);
			
			EKP0Consumer ekpCon0 = new EKP0Consumer(sellyapplet);
			registerServerEventConsumer(ekpCon0, 
					ServerEventType4FoodAppConst.EKP0_DML, 
					ServerEventType4FoodAppConst.ACTIVITY_EKP0RESULT_RESUME, 
					ServerEventType4FoodAppConst.EKL0_SELECTED4EKP_FROMDASHBOARD, 
					ServerEventType4FoodAppConst.EKL0_SELECTED4EKP_FROMEKL0RESULT, 
					ServerEventType4FoodAppConst.EKL0_SELECTED4EKP_FROMWST7DETAILS
			);
			registerServerEventConsumer(ekpCon0, c);
			registerServerEventConsumer(ekpCon0, d);
			registerServerEventConsumer(ekpCon0, cb);
			mEKP0Consumer = ekpCon0;

			LGOConsumer lgoCon = new LGOConsumer(sellyapplet);
			// Array df: LGL initialize and refresh, plus ELL and LKD selections from LGP details.
			// dh below is just the initialize/refresh pair.
			ServerEventType4FoodApp[] df = {
				ServerEventType4FoodAppConst.LGL_INITIALIZE,
				ServerEventType4FoodAppConst.LGL_REFRESH, 
				ServerEventType4FoodAppConst.ELL_SELECTED_FROMLGP4LGBDETAILS, 
                ServerEventType4FoodAppConst.LKD_SELECTED_FROMLGP4LGBDETAILS,
			};
			registerServerEventConsumer(lgoCon, df);

			LGSConsumer lgsCon = new LGSConsumer(sellyapplet);
			ServerEventType4FoodApp[] dh = {
				ServerEventType4FoodAppConst.LGL_INITIALIZE,
				ServerEventType4FoodAppConst.LGL_REFRESH, 
			};
			registerServerEventConsumer(lgsCon, dh);

			LGBConsumer lgbCon = new LGBConsumer(sellyapplet);
			// dj is empty, so this registration passes no event types. The LGB consumer's events
			// come from df.
			ServerEventType4FoodApp[] dj = {
			};
			registerServerEventConsumer(lgbCon, dj);
			registerServerEventConsumer(lgbCon, df);

			LGPConsumer lgpCon = new LGPConsumer(sellyapplet);
			ServerEventType4FoodApp[] dl = {
				ServerEventType4FoodAppConst.LGP_SEARCHED_FROMLGP4LGBDETAILS,
			};
			registerServerEventConsumer(lgpCon, dl);
			registerServerEventConsumer(lgpCon, df);
			registerServerEventConsumer(lgpCon, dh);
			registerServerEventConsumer(lgpCon, dj);
			
			// On login and logout, both the ELL cache listener and the reset listener run for the
			// same event.
			ClearELLCacheListener ellCache = new ClearELLCacheListener(sellyapplet);
			registerServerEventListener(ServerEventType4FoodAppConst.CUSTOMER_SELLYORDER_LOGOUT, ellCache);
			registerServerEventListener(ServerEventType4FoodAppConst.CUSTOMER_SELLYORDER_LOGIN, ellCache);
			
			ServerEventListener resetListener = new ServerEventListenerAnonymousInnerClassHelper(this);
			registerServerEventListener(ServerEventType4FoodAppConst.CUSTOMER_SELLYORDER_LOGOUT, resetListener);
			registerServerEventListener(ServerEventType4FoodAppConst.CUSTOMER_SELLYORDER_LOGIN, resetListener);
			
			// Any BST or BSP change marks the EKL and LST consumers as needing a refresh.
			ServerEventListener refreshListener = new ServerEventListenerAnonymousInnerClassHelper2(this);
			registerServerEventListener(ServerEventType4FoodAppConst.BST_REFRESH, refreshListener);
			registerServerEventListener(ServerEventType4FoodAppConst.BST_SUBMIT, refreshListener);
			registerServerEventListener(ServerEventType4FoodAppConst.BST_DELETE, refreshListener);
			registerServerEventListener(ServerEventType4FoodAppConst.BSP_DML, refreshListener);
			registerServerEventListener(ServerEventType4FoodAppConst.BSP_DML_REFRESHBSTONLY, refreshListener);
			registerServerEventListener(ServerEventType4FoodAppConst.BSP_DML_QUICKORDER_PING, refreshListener);
			registerServerEventListener(ServerEventType4FoodAppConst.BST_SELECTED4BSP, refreshListener);
		}
		
		/// <summary>
		/// Clears EKS statistics when ESP data changes inside the EKS detail fragment. It also
		/// registers a factory that builds the receiver for the report service's EKS-statistics
		/// refresh message.
		/// </summary>
		public virtual void initEKSStatisticsHandling(EKSStatisticsObserver callback)
		{
			registerServerEventListener(ServerEventType4FoodAppConst.ESP_DML_WITHINEKSDETAIL_FRAGMENT, new ClearEKSStatisticsListener(sellyapplet));
			
			sellyapplet.Services.registerServiceBroadcastReceiver(ReportService.REPORT_SERVICE_RESULT_MSG_4_REFRESH_EKSSTATISTICS, new CallbackAnonymousInnerClassHelper(this, callback));
		}
		
		/// <summary>
		/// Clears ABO statistics on ABO changes and acknowledgements, and registers the factory for
		/// the report service's ABO-statistics refresh message.
		/// </summary>
		public virtual void initABOStatisticsHandling(ABOStatisticsObserver callback)
		{
			ClearABOStatisticsListener aboStatListener = new ClearABOStatisticsListener(sellyapplet);
			
			registerServerEventListener(ServerEventType4FoodAppConst.PRDABO_P_ABO_DML, aboStatListener);
			registerServerEventListener(ServerEventType4FoodAppConst.PRDABO_P_ABO_DML_ACKN, aboStatListener);
			
			sellyapplet.Services.registerServiceBroadcastReceiver(ReportService.REPORT_SERVICE_RESULT_MSG_4_REFRESH_ABOSTATISTICS, new CallbackAnonymousInnerClassHelper2(this, callback));
		}
		
		/// <summary>
		/// Connects the LKD loop. The observer reacts to changes of the ELL list by asking the
		/// report service for the LKDs of entries that lack them, tagged with
		/// REPORT_SERVICE_RESULT_MSG_4_REFRESH_LKD, and the receiver registered here handles that
		/// reply. Reading ELLSearchModel creates the model if needed.
		/// </summary>
		public virtual void initLKDRefreshHandling(LKDObserver callback)
		{
			sellyapplet.Services.registerServiceBroadcastReceiver(ReportService.REPORT_SERVICE_RESULT_MSG_4_REFRESH_LKD, new CallbackAnonymousInnerClassHelper3(this, callback));
		
			ELLSearchModel.registerObserver(new DataConsumerObserverAnonymousInnerClassHelper(this));
		}
		
		/// <summary>
		/// Each change of the ELL list starts an order-service ABO refresh, whose reply message
		/// matches the receiver registered here.
		/// </summary>
		public virtual void initABORefreshHandling(ABORefreshObserver callback)
		{
			sellyapplet.Services.registerServiceBroadcastReceiver(OrderService.ORDER_SERVICE_RESULT_MSG_4_REFRESH_ABO, new CallbackAnonymousInnerClassHelper4(this, callback));
			
			ELLSearchModel.registerObserver(new DataConsumerObserverAnonymousInnerClassHelper2(this));
		}
		
		/// <summary>
		/// Pass-through to the shared handler. The params overloads below register or remove one
		/// consumer for many types at once.
		/// </summary>
		public void registerServerEventConsumer(ServerEventType atype, IfDataConsumer aconsumer)
		{
            serverEventHdr.registerServerEventConsumer(atype, aconsumer);
		}

		public void removeServerEventConsumer(ServerEventType atype, IfDataConsumer aconsumer)
		{
            serverEventHdr.removeServerEventConsumer(atype, aconsumer);
		}
		
		public virtual void registerServerEventListener(ServerEventType atype, ServerEventListener alistener)
		{
            serverEventHdr.registerServerEventListener(atype, alistener);
		}

		public virtual void removeServerEventListener(ServerEventType atype, ServerEventListener alistener)
		{
            serverEventHdr.removeServerEventListener(atype, alistener);
		}
		
        public void registerServerEventConsumer(IfDataConsumer aconsumer, params ServerEventType[] types)
		{
            serverEventHdr.registerServerEventConsumer(aconsumer, types);
		}

        public void removeServerEventConsumer(IfDataConsumer aconsumer, params ServerEventType[] types)
		{
            serverEventHdr.removeServerEventConsumer(aconsumer, types);
		}

        public void removeServerEventConsumer(params ServerEventType[] types)
		{
            serverEventHdr.removeServerEventConsumer(types);
		}
		
		/// <summary>
		/// Created on first read and kept for the lifetime of this object. reset only clears its
		/// content, so every later read returns the same instance.
		/// </summary>
		public virtual WST4WGRSearchModel WST4ExtendedSearchModel
		{
			get
			{
				if (wst4ExtendedSearchModel == null)
				{
					wst4ExtendedSearchModel = new WST4WGRSearchModel(null, false, false, sellyapplet);
				}
				return wst4ExtendedSearchModel;
			}
		}
		
		public virtual ELLSearchModel ELLSearchModel
		{
			get
			{
				if (ellSearchModel == null)
				{
					ellSearchModel = new ELLSearchModel(sellyapplet, null);
				}
				return ellSearchModel;
			}
		}
		
		/// <summary>
		/// A second ELL model, separate from ELLSearchModel. setLKDServiceBroadcastReceived reads
		/// the local DB back into this one.
		/// </summary>
		public virtual ELLSearchModel ELLLocalDBSearchModel
		{
			get
			{
				if (ellLocalDBSearchModel == null)
				{
					ellLocalDBSearchModel = new ELLSearchModel(sellyapplet, null);
				}
				return ellLocalDBSearchModel;
			}
		}
		
		public virtual EKLSearchModel EKLSelectSearchModel
		{
			get
			{
				if (eklSelectSearchModel == null)
				{
					eklSelectSearchModel = new EKLSearchModel(sellyapplet, null);
				}
				return eklSelectSearchModel;
			}
		}
		
		public virtual EKLSearchModel EKLSearchModel
		{
			get
			{
				if (eklSearchModel == null)
				{
					eklSearchModel = new EKLSearchModel(sellyapplet, null);
				}
				return eklSearchModel;
			}
		}
		
		public virtual EKPSearchModel EKPSearchModel
		{
			get
			{
				if (ekpSearchModel == null)
				{
					ekpSearchModel = new EKPSearchModel(sellyapplet, null);
				}
				return ekpSearchModel;
			}
		}

		public virtual LGOSearchModel LGOSearchModel
		{
			get
			{
				if (lgoSearchModel == null)
				{
					lgoSearchModel = new LGOSearchModel(sellyapplet, null);
				}
				return lgoSearchModel;
			}
		}
		
		public virtual LGBSearchModel LGBSearchModel
		{
			get
			{
				if (lgbSearchModel == null)
				{
					lgbSearchModel = new LGBSearchModel(sellyapplet, null);
				}
				return lgbSearchModel;
			}
		}
		
		public virtual LGSSearchModel LGSSearchModel
		{
			get
			{
				if (lgsSearchModel == null)
				{
					lgsSearchModel = new LGSSearchModel(sellyapplet, null);
				}
				return lgsSearchModel;
			}
		}
		
		public virtual LGPSearchModel LGPSearchModel
		{
			get
			{
				if (lgpSearchModel == null)
				{
					lgpSearchModel = new LGPSearchModel(sellyapplet, null, false, false);
				}
				return lgpSearchModel;
			}
		}
		
		public virtual PRDSearchModel PRDSearchModel
		{
			get
			{
				if (prdSearchModel == null)
				{
					prdSearchModel = new PRDSearchModel(sellyapplet, null);
				}
				return prdSearchModel;
			}
		}
		
		public virtual PLBSearchModel PLBSearchModel
		{
			get
			{
				if (plbSearchModel == null)
				{
					plbSearchModel = new PLBSearchModel(sellyapplet, null);
				}
				return plbSearchModel;
			}
		}
		
		public virtual EKL0SearchModel EKL0SearchModel
		{
			get
			{
				if (ekl0SearchModel == null)
				{
					ekl0SearchModel = new EKL0SearchModel(sellyapplet, null);
				}
				return ekl0SearchModel;
			}
		}
		
		public virtual EKP0SearchModel EKP0SearchModel
		{
			get
			{
				if (ekp0SearchModel == null)
				{
					ekp0SearchModel = new EKP0SearchModel(sellyapplet, null);
				}
				return ekp0SearchModel;
			}
		}

		public virtual BSTSearchModel BSTSearchModel
		{
			get
			{
				if (bstSearchModel == null)
				{
					bstSearchModel = new BSTSearchModel(sellyapplet, null);
				}
				return bstSearchModel;
			}
		}
		
		public virtual BrarivanArticleSearchModel ArticleListModel
		{
			get
			{
				if (articleListModel == null)
				{
					articleListModel = new BrarivanArticleSearchModel(sellyapplet, null);
				}
				return articleListModel;
			}
		}

		/// <summary>
		/// Copies the filtered entries of searchModel2 into the shared article list and sets the
		/// selected item. Notifications are switched off during the copy, so observers never see a
		/// half-filled list. The finally block restores the previous flag and fires one change
		/// notification, even if the filter throws. With clearfirst false, the list is not emptied
		/// before the filter writes into it.
		/// </summary>
		public virtual void fillArticleList <E, F> (SearchModelIf<E, F> searchModel2, BrarivanArticle selected, bool clearfirst, BeanFilter<E> filter) where E : BrarivanArticle where F : BrarivanDataBeanIf
		{
			bool notify = ArticleListModel.NotifyObservers;
			try
			{
				ArticleListModel.NotifyObservers = false;
				if (clearfirst)
				{
					ArticleListModel.List.clear();
				}
				filter.getFilteredList(searchModel2.List, ArticleListModel.List);
				ArticleListModel.Selected = selected;
			}
			finally
			{
				ArticleListModel.NotifyObservers = notify;
				ArticleListModel.notifyDataHasChanged();
			}
		}

		/// <summary>
		/// Same pattern as fillArticleList, without clearing or selection. The filter writes from
		/// searchModel1's list into searchModel2's list while notifications are suppressed, then
		/// the finally block restores the flag and notifies once.
		/// </summary>
		public virtual void transferListElements <E, F> (SearchModelIf<E, F> searchModel1, SearchModelIf<E, F> searchModel2, BeanTransporter<E> filter) where E : BrarivanDataBeanIf where F : BrarivanDataBeanIf
		{
			bool notify = searchModel2.NotifyObservers;
			try
			{
				searchModel2.NotifyObservers = false;
				filter.getFilteredList(searchModel1.List, searchModel2.List);
			}
			finally
			{
				searchModel2.NotifyObservers = notify;
				searchModel2.notifyDataHasChanged();
			}
		}

		/// <summary>
		/// Stored as the strings "true" and "false" under an "i." key, so it lives in store 1. A
		/// missing key reads as false.
		/// </summary>
		public virtual bool PrinsCopyRightShown
		{
			get
			{
				lock (applicationPrefs)
				{
					return "true".Equals(getPrefString(PRINS_COPYRIGHT_SHOWN, null));
				}
			}
			set
			{
				lock (applicationPrefs)
				{
					putPrefString(PRINS_COPYRIGHT_SHOWN, value ? "true" : "false");
				}
			}
		}


		/// <summary>
		/// The getter returns null when no notice has been stored.
		/// </summary>
		public virtual string PrinsCopyRight
		{
			get
			{
				lock (applicationPrefs)
				{
					return getPrefString(PRINS_COPYRIGHT, null);
				}
			}
			set
			{
				lock (applicationPrefs)
				{
					// Compares with the old value before overwriting it. A changed, non-null
					// notice resets the shown flag, so the new text counts as not yet shown.
					// Setting null leaves the flag unchanged.
					if (value != null && !value.Equals(this.PrinsCopyRight))
					{
						PrinsCopyRightShown = false;
					}
					putPrefString(PRINS_COPYRIGHT, value);
				}
			}
		}

		public virtual bool ReportCopyRightShown
		{
			get
			{
				lock (applicationPrefs)
				{
					return "true".Equals(getPrefString(REPORT_COPYRIGHT_SHOWN, null));
				}
			}
			set
			{
				lock (applicationPrefs)
				{
					putPrefString(REPORT_COPYRIGHT_SHOWN, value ? "true" : "false");
				}
			}
		}


		public virtual string ReportCopyRight
		{
			get
			{
				lock (applicationPrefs)
				{
					return getPrefString(REPORT_COPYRIGHT, null);
				}
			}
			set
			{
				lock (applicationPrefs)
				{
					if (value != null && !value.Equals(this.ReportCopyRight))
					{
						ReportCopyRightShown = false;
					}
					putPrefString(REPORT_COPYRIGHT, value);
				}
			}
		}

		/// <summary>
		/// The host keys have no routed prefix and live in store 0, which is the store
		/// replaceApplicationPrefs can swap out.
		/// </summary>
		public virtual string PrinsHost
		{
			get
			{
				lock (applicationPrefs)
				{
					return getPrefString(PRINS_HOST, null);
				}
			}
			set
			{
				lock (applicationPrefs)
				{
					putPrefString(PRINS_HOST, value);
				}
			}
		}

		public virtual string ReportHost
		{
			get
			{
				lock (applicationPrefs)
				{
					return getPrefString(REPORT_HOST, null);
				}
			}
			set
			{
				lock (applicationPrefs)
				{
					putPrefString(REPORT_HOST, value);
				}
			}
		}

		public virtual string OrderHost
		{
			get
			{
				lock (applicationPrefs)
				{
					return getPrefString(ORDER_HOST, null);
				}
			}
			set
			{
				lock (applicationPrefs)
				{
					putPrefString(ORDER_HOST, value);
				}
			}
		}


		/// <summary>
		/// Takes a fresh id from FoodAppUtils.nextUniqueID, writes it into the transaction,
		/// registers the transaction under that id and returns the id. getTransaction looks it up
		/// by the same id.
		/// </summary>
		public virtual long startTransaction(Transaction atransaction)
		{
			long iD = FoodAppUtils.nextUniqueID();
			atransaction.Id = iD;
			transactionTable[iD] = atransaction;
			return iD;
		}

		public virtual Transaction getTransaction(long id)
		{
			return transactionTable[id];
		}

		/// <summary>
		/// Rolls back before removing, so this method never drops a transaction from the table
		/// without running its rollback. A null argument is ignored.
		/// </summary>
		public virtual void removeTransaction(Transaction transaction)
		{
			if (transaction != null)
			{
				transaction.rollback();
				transactionTable.Remove(transaction.Id);
			}
		}
		
		/// <summary>
		/// A null value is ignored and the previous value kept. A statistic with both counts
		/// negative is replaced by the dummy. For example, counts (-1, -1) store the dummy, while
		/// (-1, 0) is stored as given.
		/// </summary>
		public virtual EKSStatistics EKSStatistics
		{
			get
			{
				return eksStatistics;
			}
			set
			{
				if (value == null)
				{
					return;
				}
				if (value.watchedArticleCount < 0 && value.updatedArticleCount < 0)
				{
					value = FoodAppConstant.EKSStatisticDummy;
				}
				eksStatistics = value;
			}
		}
		
		/// <summary>
		/// Filters values the same way as EKSStatistics. A real statistic also pushes its
		/// MinAgeInMillis into MinIngredientsUpdatedAge; the dummy path returns before that, so it
		/// never moves the ingredients stamp.
		/// </summary>
		public virtual ABOStatistics ABOStatistics
		{
			get
			{
				return aboStatistics;
			}
			set
			{
				if (value == null)
				{
					return;
				}
				if (value.watchedProductCount < 0 && value.updatedProductCount < 0)
				{
					aboStatistics = FoodAppConstant.ABOStatisticDummy;
					return;
				}
				aboStatistics = value;
				MinIngredientsUpdatedAge = aboStatistics.MinAgeInMillis;
			}
		}
		
		public virtual UserCredentials ReportCredentials
		{
			get
			{
				return reportCredentials;
			}
			set
			{
                reportCredentials = value;
			}
		}
		
		/// <summary>
		/// Throttles EKS statistics refreshes. The next allowed time is loaded from a preference on
		/// first use, with default 0, so a first call is always due. While that time is still in
		/// the future the method answers false. Otherwise it answers true, and when update is set
		/// and a real statistic is given, it moves the next time to BeanStmp plus
		/// REFRESH_EKSSTATISTICS_DELAY and persists it. Example: a BeanStmp of 1,000 and a delay of
		/// 500 make every call before 1,500 return false.
		/// </summary>
		public virtual bool isRefreshEKSStatisticsRequired(bool update, EKSStatistics aeksstats)
		{
            lock (refreshEKSStatisticsRequired)
			{
				if (refreshEKSStatisticsRequired[0] < 0)
				{
					refreshEKSStatisticsRequired[0] = sellyapplet.getPreference("report.service.next.refresh.eks.statistics.stmp", 0L);
				}
				long currTime = DateTimeHelperClass.CurrentUnixTimeMillis();
                if (refreshEKSStatisticsRequired[0] > currTime)
				{
					return false;
				}
				if (update)
				{
					// With update set but a null or dummy statistic, the method returns true
					// without moving the time, so the next call is due as well.
					if (aeksstats != null && aeksstats != FoodAppConstant.EKSStatisticDummy)
					{
						refreshEKSStatisticsRequired[0] = aeksstats.BeanStmp + FoodAppConstant.REFRESH_EKSSTATISTICS_DELAY;
						sellyapplet.putPreference("report.service.next.refresh.eks.statistics.stmp", refreshEKSStatisticsRequired[0]);
					}
				}
			}
			return true;
		}
		
		/// <summary>
		/// Same throttle as isRefreshEKSStatisticsRequired, with its own array, preference key and
		/// REFRESH_ABOSTATISTICS_DELAY.
		/// </summary>
		public virtual bool isRefreshABOStatisticsRequired(bool update, ABOStatistics aabostats)
		{
            lock (refreshABOStatisticsRequired)
			{
				if (refreshABOStatisticsRequired[0] < 0)
				{
					refreshABOStatisticsRequired[0] = sellyapplet.getPreference("report.service.next.refresh.abo.statistics.stmp", 0L);
				}
				long currTime = DateTimeHelperClass.CurrentUnixTimeMillis();
                if (refreshABOStatisticsRequired[0] > currTime)
				{
					return false;
				}
				if (update)
				{
					if (aabostats != null && aabostats != FoodAppConstant.ABOStatisticDummy)
					{
						refreshABOStatisticsRequired[0] = aabostats.BeanStmp + FoodAppConstant.REFRESH_ABOSTATISTICS_DELAY;
						sellyapplet.putPreference("report.service.next.refresh.abo.statistics.stmp", refreshABOStatisticsRequired[0]);
					}
				}
			}
			return true;
		}
		
		public virtual void onRestoreInstanceState(Bundle savedInstanceState)
		{
		}

		/// <summary>
		/// Saves the first AppInstance of AppInstanceSearchModel (creating the model if needed)
		/// under a fixed key. When there is none, it removes that key so the bundle keeps no
		/// earlier value. A null bundle is ignored.
		/// </summary>
		public virtual void onSaveInstanceState(Bundle savedInstanceState)
		{
			if (savedInstanceState != null)
			{
				AppInstance appInstance = AppInstanceSearchModel.getItem(0);
				if (appInstance != null)
				{
					savedInstanceState.putParcelable("activity.instance.state.app.instance", appInstance);
				}
				else
				{
					savedInstanceState.remove("activity.instance.state.app.instance");
				}
			}
		}
		
		/// <summary>
		/// Looks up the store for the key's prefix and reads from it. C# locks are re-entrant, so
		/// the property accessors that already hold applicationPrefs can call these methods.
		/// </summary>
		public virtual string getPrefString(string param, string defvalue)
		{
			lock (applicationPrefs)
			{
				Prefs appPrefs = getApplicationPrefs4Param(param);
				return appPrefs.getPrefString(param, defvalue);
			}
		}
		
		public virtual long getPrefLong(string param, long defvalue)
		{
			lock (applicationPrefs)
			{
				Prefs appPrefs = getApplicationPrefs4Param(param);
				return appPrefs.getPrefLong(param, defvalue);
			}
		}

		private Prefs getApplicationPrefs4Param(string param)
		{
			lock (applicationPrefs)
			{
				if (param.StartsWith("i.", System.StringComparison.Ordinal))
				{
					return applicationPrefs[1];
				}
				else if (param.StartsWith("h.", System.StringComparison.Ordinal))
				{
					return applicationPrefs[2];
				}
				else if (param.StartsWith("e.", System.StringComparison.Ordinal))
				{
					return applicationPrefs[3];
				}
				return applicationPrefs[0];
			}
		}
		
		/// <summary>
		/// Writes through the routed store. appPrefsPersistent is passed along on every write and
		/// on every removal below.
		/// </summary>
		public virtual void putPrefString(string param, string value)
		{
			lock (applicationPrefs)
			{
				Prefs appPrefs = getApplicationPrefs4Param(param);
				appPrefs.putPrefString(param, value, appPrefsPersistent);
			}
		}
		
		public virtual void putPrefLong(string param, long value)
		{
			lock (applicationPrefs)
			{
				Prefs appPrefs = getApplicationPrefs4Param(param);
				appPrefs.putPrefLong(param, value, appPrefsPersistent);
			}
		}
		
		public virtual void removePref(string param)
		{
			lock (applicationPrefs)
			{
				Prefs appPrefs = getApplicationPrefs4Param(param);
				appPrefs.removePref(param, appPrefsPersistent);
			}
		}
		
		/// <summary>
		/// Exposes only store 0; the prefixed stores can be reached only through the get, put and
		/// remove methods.
		/// </summary>
		public virtual Prefs ApplicationPrefs
		{
			get
			{
				return applicationPrefs[0];
			}
		}
		
		/// <summary>
		/// Replaces only store 0 and rebinds it to the same SharedPreferences file the constructor
		/// used. A null argument leaves the store untouched. The cast throws InvalidCastException
		/// if the parcelable is not a Prefs.
		/// </summary>
		public virtual void replaceApplicationPrefs(Parcelable prefs)
		{
			lock (applicationPrefs)
			{
				if (prefs == null)
				{
					return;
				}
				applicationPrefs[0] = (Prefs)(object)prefs;
				applicationPrefs[0].SharedPrefs = sellyapplet.getSharedPreferences("com.selriro.brarivan.order.app.PFK.152", 0);
			}
		}
		
		/// <summary>
		/// The flag lives only in memory; reset clears it and NullCredentialsEnabled reads it.
		/// </summary>
		public virtual void enableNullCredentials(bool b)
		{
			nullCredentialsEnabled = b;
		}
		
		public virtual bool NullCredentialsEnabled
		{
			get
			{
				return nullCredentialsEnabled;
			}
		}

		/// <summary>
		/// Returns true for the five initialization events listed. isNoCheckCredentialServerEvent
		/// includes these, so none of them is registered with the credentials consumer.
		/// </summary>
		public virtual bool isNoDataServerEvent(ServerEventType4FoodApp _event)
		{
			switch (_event.enumValue())
			{
			case ServerEventType4FoodAppEnum.BSP_COLDSTORE_LIST_INITIALIZATION:
			case ServerEventType4FoodAppEnum.EKL0_RESULT_INITIALIZATION:
			case ServerEventType4FoodAppEnum.WST7_SEARCH_RESULT_INITIALIZATION:
			case ServerEventType4FoodAppEnum.PRD_DETAILCOMMON_INITIALIZATION:
			case ServerEventType4FoodAppEnum.PRD_DETAILINGREDIENTS_INITIALIZATION:
				return true;
			default:
				return false;
			}
		}

		/// <summary>
		/// Events exempt from the credential check: all no-data events plus activity start, login,
		/// logout and the EKS-detail, ESP and BST-LKD events listed. initServerEventHandling uses
		/// this to build the credentials consumer's type list.
		/// </summary>
		private bool isNoCheckCredentialServerEvent(ServerEventType4FoodApp _event)
		{
			if (isNoDataServerEvent(_event))
			{
				return true;
			}
			switch (_event.enumValue())
			{
			case ServerEventType4FoodAppEnum.ACTIVITY_EKSDETAIL_RESUME:
			case ServerEventType4FoodAppEnum.START_NEXT_ACTIVITY:
			case ServerEventType4FoodAppEnum.CUSTOMER_SELLYORDER_LOGIN:
			case ServerEventType4FoodAppEnum.CUSTOMER_SELLYORDER_LOGOUT:
			case ServerEventType4FoodAppEnum.ESP_DML_WITHINEKSDETAIL_FRAGMENT:
			case ServerEventType4FoodAppEnum.BST_RESULT_LKD_INITIALIZATION:
			case ServerEventType4FoodAppEnum.EKS_DETAIL_ESPROW_INITIALIZATION:
				return true;
			default:
				return false;
			}
		}

		/// <summary>
		/// Created on first access; reset empties the list but keeps the instance.
		/// </summary>
		public virtual J2CList<string> SearchSuggestionListModel
		{
			get
			{
				if (searchSuggestionModel == null)
				{
					searchSuggestionModel = new J2CArrayList<string>();
				}
				return searchSuggestionModel;
			}
		}

		/// <summary>
		/// Increments a per-topic counter kept in store 2 (prefix "h."). A missing counter counts
		/// as 0, so the first call stores 1.
		/// </summary>
		public virtual void setHelpScreenShown(FoodAppHelpTopics topic)
		{
			putPrefLong("h.activity.help.topic.shown." + topic.ToString(), getPrefLong("h.activity.help.topic.shown." + topic.ToString(), 0) + 1);
		}

		/// <summary>
		/// A usage limit of 0 or less means the help is always required. Otherwise it is required
		/// while the counter is below the limit. With a limit of 3, it is required after 0, 1 or 2
		/// recorded showings but not after 3.
		/// </summary>
		public virtual bool isHelpScreenRequired(FoodAppHelpTopics topic)
		{
			long numberOfSessions = FoodAppHelpTopicUsage.HelpTopicUsage[topic];
			if (numberOfSessions <= 0)
			{
				return true;
			}
			return getPrefLong("h.activity.help.topic.shown." + topic.ToString(), 0) < numberOfSessions;
		}
		
		/// <summary>
		/// Runs on login and logout through the reset listener. An exception from a rollback ends
		/// the loop and is reported; the table is cleared afterwards either way.
		/// </summary>
		public virtual void reset()
		{
            try
			{
				if (transactionTable != null)
				{
					foreach (long? key in transactionTable.Keys)
					{
						transactionTable[key].rollback();
					}
				}
			}
			catch (Exception ex)
			{
                sellyapplet.handleException(ex);
			}
			if (transactionTable != null)
			{
				transactionTable.Clear();
			}
			// Only models that were already created are cleared; the null checks avoid creating
			// them through their getters.
			if (wst4ExtendedSearchModel != null)
			{
				wst4ExtendedSearchModel.clear(true);
			}
			if (ellSearchModel != null)
			{
				ellSearchModel.clear(true);
			}
			if (eklSelectSearchModel != null)
			{
				eklSelectSearchModel.clear(true);
			}
			if (eklSearchModel != null)
			{
				eklSearchModel.clear(true);
			}
			if (ekpSearchModel != null)
			{
				ekpSearchModel.clear(true);
			}
			if (lgoSearchModel != null)
			{
				lgoSearchModel.clear(true);
			}
			if (lgbSearchModel != null)
			{
				lgbSearchModel.clear(true);
			}
			if (lgsSearchModel != null)
			{
				lgsSearchModel.clear(true);
			}
			if (lgpSearchModel != null)
			{
				lgpSearchModel.clear(true);
			}
			if (prdSearchModel != null)
			{
				prdSearchModel.clear(true);
			}
			if (plbSearchModel != null)
			{
				plbSearchModel.clear(true);
			}
			if (ekl0SearchModel != null)
			{
				ekl0SearchModel.clear(true);
			}
			if (ekp0SearchModel != null)
			{
				ekp0SearchModel.clear(true);
			}
			if (bstSearchModel != null)
			{
				bstSearchModel.clear(true);
			}
			if (bspSearchModel != null)
			{
				bspSearchModel.clear(true);
			}
			if (bspHistoryModel != null)
			{
				bspHistoryModel.clear(true);
			}
			if (aboSearchModel != null)
			{
				aboSearchModel.clear(true);
			}
			if (aboSearchModel4FI != null)
			{
				aboSearchModel4FI.clear(true);
			}
			if (espSearchModel != null)
			{
				espSearchModel.clear(true);
			}
			if (articleListModel != null)
			{
				articleListModel.clear(true);
			}
			if (lstSearchModel != null)
			{
				lstSearchModel.clear(true);
			}
			if (wgrSearchModel != null)
			{
				wgrSearchModel.clear(true);
			}
			if (wst4WGRSearchModel != null)
			{
				wst4WGRSearchModel.clear(true);
			}
			if (searchSuggestionModel != null)
			{
				searchSuggestionModel.Clear();
			}
			if (bsp4MNCSearchModel != null)
			{
				bsp4MNCSearchModel.clear(true);
			}
			if (mncSearchModel != null)
			{
				mncSearchModel.clear(true);
			}
			if (wst4MNCSearchModel != null)
			{
				wst4MNCSearchModel.clear(true);
			}
			if (lif4ExtendedSearchModel != null)
			{
				lif4ExtendedSearchModel.clear(true);
			}
			if (lrz4ExtendedSearchModel != null)
			{
				lrz4ExtendedSearchModel.clear(true);
			}
			if (wgr4ExtendedSearchModel != null)
			{
				wgr4ExtendedSearchModel.clear(true);
			}
            // Session flags return to their initial values. EKL and LST history is dropped from
            // memory, but its persisted preferences remain, so the history lookups can still find
            // it.
            wst7fiSearch = null;
			reportCredentials = null;
			nullCredentialsEnabled = false;
            eklSelectedOnServerYet = false;
			lstSelectedOnServerYet = false;
			bstSelectedOnServerYet = false;
			aboSelectedOnServerYet[0] = false;
			aboSelectedOnServerYet[1] = false;
			eklHistoryTable.Clear();
			lstHistoryTable.Clear();

			tempEnableEKP0Consumer = false;
			// Sets the LKD counter back to -1 and the sync flag back to false, so the next
			// successful broadcast may sync again.
			resetLKDServiceBroadcastReceived();

            // These setters also write "false" to the "i." preferences, so this reset persists.
            EKSStatisticsSelectedOnServerYet = false;
            ABOStatisticsSelectedOnServerYet = false;
		}
		
		public virtual BSPSearchModel BSPSearchModel
		{
			get
			{
				if (bspSearchModel == null)
				{
					bspSearchModel = new BSPSearchModel(sellyapplet, null, false);
				}
				return bspSearchModel;
			}
		}
		
		public virtual BSPHistorySearchModel BSPHistoryModel
		{
			get
			{
				if (bspHistoryModel == null)
				{
					bspHistoryModel = new BSPHistorySearchModel(sellyapplet, null);
				}
				return bspHistoryModel;
			}
		}
		
		public virtual WST4MNCSearchModel WST4MNCSearchModel
		{
			get
			{
				if (wst4MNCSearchModel == null)
				{
					wst4MNCSearchModel = new WST4MNCSearchModel(sellyapplet, null);
				}
				return wst4MNCSearchModel;
			}
		}
		
		public virtual BSP4MNCSearchModel BSP4MNCSearchModel
		{
			get
			{
				if (bsp4MNCSearchModel == null)
				{
					bsp4MNCSearchModel = new BSP4MNCSearchModel(sellyapplet, null, false);
				}
				return bsp4MNCSearchModel;
			}
		}
		
		public virtual BSP4FISearchModel BSP4FISearchModel
		{
			get
			{
				if (bsp4FISearchModel == null)
				{
					bsp4FISearchModel = new BSP4FISearchModel(sellyapplet, null);
				}
				return bsp4FISearchModel;
			}
		}
		
		public virtual ELLSearchModel LIF4ExtendedSearchModel
		{
			get
			{
				if (lif4ExtendedSearchModel == null)
				{
					lif4ExtendedSearchModel = new ELLSearchModel(sellyapplet, null);
				}
				return lif4ExtendedSearchModel;
			}
		}
		
		public virtual LRZSearchModel LRZ4ExtendedSearchModel
		{
			get
			{
				if (lrz4ExtendedSearchModel == null)
				{
					lrz4ExtendedSearchModel = new LRZSearchModel(sellyapplet, null);
				}
				return lrz4ExtendedSearchModel;
			}
		}
		
		public virtual WGRSearchModel WGR4ExtendedSearchModel
		{
			get
			{
				if (wgr4ExtendedSearchModel == null)
				{
					wgr4ExtendedSearchModel = new WGRSearchModel(sellyapplet, null);
				}
				return wgr4ExtendedSearchModel;
			}
		}
		
		public virtual J2CList<IfBSP4MNCReportEntry> BSP4MNCReport
		{
			get
			{
				if (bsp4MNCReport == null)
				{
					bsp4MNCReport = new J2CVector<IfBSP4MNCReportEntry>();
				}
				return bsp4MNCReport;
			}
		}
		
		/// <summary>
		/// Whenever the model is empty, including after reset has cleared it, the getter refills it
		/// with seven placeholder entries. Their ids run from -1 to -7 and their names come from
		/// the resources "mnc_4_fi_0" to "mnc_4_fi_6". For example, i = 2 gives id -3 and resource
		/// "mnc_4_fi_2".
		/// </summary>
		public virtual MNCSearchModel MNCSearchModel
		{
			get
			{
				if (mncSearchModel == null)
				{
					mncSearchModel = new MNCSearchModel(sellyapplet, null);
				}
				if (mncSearchModel.Empty)
				{
					for (int i = 0; i < 7; i++)
					{
						mncSearchModel.add(new MNC(BigDecimal.valueOf(-(i + 1)), sellyapplet.Resources.getString("mnc_4_fi_" + i), (BigDecimal)null), false);
					}
				}
				return mncSearchModel;
			}
		}
		
		public virtual ABOSearchModel ABOSearchModel
		{
			get
			{
				if (aboSearchModel == null)
				{
					aboSearchModel = new ABOSearchModel(sellyapplet, null);
				}
				return aboSearchModel;
			}
		}
		
		public virtual ABOSearchModel ABOSearchModel4FI
		{
			get
			{
				if (aboSearchModel4FI == null)
				{
					aboSearchModel4FI = new ABOSearchModel(sellyapplet, null);
				}
				return aboSearchModel4FI;
			}
		}
		
		public virtual PRD4LRZSearchModel PRD4LRZSearchModel
		{
			get
			{
				if (prd4LRZSearchModel == null)
				{
					prd4LRZSearchModel = new PRD4LRZSearchModel(sellyapplet, null);
				}
				return prd4LRZSearchModel;
			}
		}
		
		public virtual ERZSearchModel ERZSearchModel
		{
			get
			{
				if (erzSearchModel == null)
				{
					erzSearchModel = new ERZSearchModel(sellyapplet, null);
				}
				return erzSearchModel;
			}
		}
		
		public virtual LRZ4ERZSearchModel LRZ4ERZSearchModel
		{
			get
			{
				if (lrz4ERZSearchModel == null)
				{
					lrz4ERZSearchModel = new LRZ4ERZSearchModel(sellyapplet, null);
				}
				return lrz4ERZSearchModel;
			}
		}
		
		public virtual ESPSearchModel ESPSearchModel
		{
			get
			{
				if (espSearchModel == null)
				{
					espSearchModel = new ESPSearchModel(sellyapplet, null);
				}
				return espSearchModel;
			}
		}
		
		public virtual AppInstanceSearchModel AppInstanceSearchModel
		{
			get
			{
				if (appInstanceSearchModel == null)
				{
					appInstanceSearchModel = new AppInstanceSearchModel(sellyapplet, null);
				}
				return appInstanceSearchModel;
			}
		}
		
		public virtual bool LimitedSearchOnly
		{
			get
			{
				return searchWSTX4AS_C_ELLOnly;
			}
			set
			{
				searchWSTX4AS_C_ELLOnly = value;
			}
		}
		
		/// <summary>
		/// Fixed to true; this property has no setter.
		/// </summary>
		public virtual bool BasketsEnabled
		{
			get
			{
				return true;
			}
		}
		
		public virtual bool ShoppingListEnabled
		{
			get
			{
				return true;
			}
		}

        /// <summary>
        /// Marking stores the current time and unmarking stores 0. The getter reads true for 600000
        /// ms (ten minutes) after marking: marked at 1,000,000, it reads true until the clock
        /// reaches 1,600,000. A stored 0 reads false for any current clock past 600,000.
        /// </summary>
        public bool PrinsSearchMarkedDown
        {
            get 
            {
                lock (_prinsSearchMarkedDown)
                {
                    return _prinsSearchMarkedDown[0] > DateTimeHelperClass.CurrentUnixTimeMillis() - 600000L;
                }
            }
            set
            {
                lock (_prinsSearchMarkedDown)
                {
                    _prinsSearchMarkedDown[0] = value ? DateTimeHelperClass.CurrentUnixTimeMillis() : 0;
                }
            }
        }

		public virtual bool PrinsSearchIncluded
		{
			get
			{
				return search_PRD_PRINS_Too;
			}
			set
			{
				search_PRD_PRINS_Too = value;
			}
		}

        /// <summary>
        /// Same ten-minute window as PrinsSearchMarkedDown, with its own stamp and lock.
        /// </summary>
        public bool WST7SearchMarkedDown
        {
            get 
            {
                lock (_wst7SearchMarkedDown)
                {
                    return _wst7SearchMarkedDown[0] > DateTimeHelperClass.CurrentUnixTimeMillis() - 600000L;
                }
            }
            set
            {
                lock (_wst7SearchMarkedDown)
                {
                    _wst7SearchMarkedDown[0] = value ? DateTimeHelperClass.CurrentUnixTimeMillis() : 0;
                }
            }
        }

		public virtual bool WST7SearchIncluded
		{
			get
			{
				return search_WST7_Too;
			}
			set
			{
				search_WST7_Too = value;
			}
		}
		
		public virtual WST7FISearch CurrentWST7FISearch
		{
			get
			{
                return wst7fiSearch;
			}
			set
			{
				wst7fiSearch = value;
			}
		}
		
		/// <summary>
		/// Write-only. isWST7TabletMode combines this flag with the screen size.
		/// </summary>
		public virtual bool WST7TabletMode
		{
			set
			{
				wst7_Tablet_Mode = value;
			}
		}
		
		/// <summary>
		/// Uses the larger of the two screen dimensions, so the result is the same in either
		/// orientation. Without an activity it falls back to the flag alone.
		/// </summary>
		public virtual bool isWST7TabletMode(Activity activity)
		{
			if (activity != null)
			{
				android.graphics.Point size = FoodAppUtils.getScreenSize(activity);
				return isWST7TabletMode((float) Math.Max(size.x, size.y)); 
			}
			
			return wst7_Tablet_Mode;
		}
		
		public virtual bool isWST7TabletMode(float screenwidth)
		{
            return wst7_Tablet_Mode && canWST7TabletMode(screenwidth);
		} 
		
		/// <summary>
		/// True when the size reaches LARGE_DISPLAY_THRESHOLD. Also true when the size is not below
		/// SMALL_DISPLAY_THRESHOLD and the app's ScreenRatio is at least 1.5. A size between the
		/// two thresholds with a ratio of 1.4 gives false.
		/// </summary>
		private bool canWST7TabletMode(float screenwidth)
		{
            bool small = screenwidth < FoodAppConstant.SMALL_DISPLAY_THRESHOLD;
            bool large = screenwidth >= FoodAppConstant.LARGE_DISPLAY_THRESHOLD;
			return (!small && sellyapplet.ScreenRatio >= 1.5f) || large;
		}
		
		/// <summary>
		/// With no activity this answers true, without checking any size.
		/// </summary>
		public virtual bool canWST7TabletMode(Activity activity)
		{
			if (activity != null)
			{
				android.graphics.Point size = FoodAppUtils.getScreenSize(activity);
				return canWST7TabletMode((float) Math.Max(size.x, size.y)); 
			}
			return true;
		}
		
		/// <summary>
		/// Counts as animated if it was set in this session or if the
		/// "i.device.submitted.bst.count" preference is above 0. The flag itself is only kept in
		/// memory.
		/// </summary>
		public virtual bool BSPSwipeLeftHasBeenAnimated
		{
			get
			{
				return BSPSwipeLeftHasBeenAnimated_Renamed || getPrefLong("i.device.submitted.bst.count", 0) > 0;
			}
			set
			{
				BSPSwipeLeftHasBeenAnimated_Renamed = value;
			}
		}
		
		/// <summary>
		/// Unlike the other swipe properties, this one ignores the submitted-BST counter.
		/// </summary>
		public virtual bool ABOSwipeLeftHasBeenAnimated
		{
			get
			{
				return ABOSwipeLeftHasBeenAnimated_Renamed;
			}
			set
			{
				ABOSwipeLeftHasBeenAnimated_Renamed = value;
			}
		}
		
		public virtual bool EKPSwipeLeftHasBeenAnimated
		{
			get
			{
				return EKPSwipeLeftHasBeenAnimated_Renamed || getPrefLong("i.device.submitted.bst.count", 0) > 0;
			}
			set
			{
				EKPSwipeLeftHasBeenAnimated_Renamed = value;
			}
		}
		
		public virtual bool WST4WGRSwipeLeftHasBeenAnimated
		{
			get
			{
				return WST4WGRSwipeLeftHasBeenAnimated_Renamed || getPrefLong("i.device.submitted.bst.count", 0) > 0;
			}
			set
			{
				WST4WGRSwipeLeftHasBeenAnimated_Renamed = value;
			}
		}
		
		public virtual bool EKP0SwipeLeftHasBeenAnimated
		{
			get
			{
				return EKP0SwipeLeftHasBeenAnimated_Renamed || getPrefLong("i.device.submitted.bst.count", 0) > 0;
			}
			set
			{
				EKP0SwipeLeftHasBeenAnimated_Renamed = value;
			}
		}
		
		/// <summary>
		/// Reads the Parent of the BSP model, creating the model first if needed.
		/// </summary>
		public virtual BST BST4BSPSearchModel
		{
			get
			{
				return BSPSearchModel.Parent;
			}
		}
		
		public virtual EKL EKL04EKP0SearchModel
		{
			get
			{
				return EKP0SearchModel.Parent;
			}
		}
		
		public virtual EKL EKL4EKPSearchModel
		{
			get
			{
				return EKPSearchModel.Parent;
			}
		}
		
		public virtual LIF ELL4EKLSearchModel
		{
			get
			{
				return EKLSearchModel.Parent;
			}
		}
		
		public virtual LIF ELL4BSTSearchModel
		{
			get
			{
				return BSTSearchModel.Parent;
			}
		}
		
		/// <summary>
		/// Reads from the consumer stored by initServerEventHandling; before that call the field is
		/// null.
		/// </summary>
		public virtual bool EKP0RefreshRequired
		{
            get
			{
				return mEKP0Consumer.RefreshRequired;
			}
		}
		
		public virtual bool EKLRefreshRequired
		{
            get
			{
				return mEKLConsumer.RefreshRequired;
			}
		}
		
		public virtual bool EKPRefreshRequired
		{
            get
			{
				return mEKPConsumer.RefreshRequired;
			}
		}
		
		/// <summary>
		/// Fixed to false; no BST consumer is stored for this check.
		/// </summary>
		public virtual bool BSTRefreshRequired
		{
            get
			{
				return false;
			}
		}
		
		public virtual bool LSTRefreshRequired
		{
            get
			{
				return mLSTConsumer.RefreshRequired;
			}
		}
		
		/// <summary>
		/// A server select stays required until the flag is set, whenever no user credentials are
		/// present, and while the app recommends switching to start.
		/// </summary>
		public virtual bool EKLSelectOnServerRequired
		{
			get
			{
				return !eklSelectedOnServerYet || sellyapplet.UserCredentials == null || sellyapplet.SwitchToStartRecommended;
			}
		}
		
		public virtual bool LSTSelectOnServerRequired
		{
			get
			{
				return !lstSelectedOnServerYet || sellyapplet.UserCredentials == null || sellyapplet.SwitchToStartRecommended;
			}
		}
		
		public virtual bool BSTSelectOnServerRequired
		{
			get
			{
				return !bstSelectedOnServerYet || sellyapplet.UserCredentials == null || sellyapplet.SwitchToStartRecommended;
			}
		}
		
		public virtual bool WatchedABOSelectOnServerRequired
		{
			get
			{
				return !aboSelectedOnServerYet[0] || sellyapplet.UserCredentials == null || sellyapplet.SwitchToStartRecommended;
			}
		}
		
		public virtual bool UpdatedABOSelectOnServerRequired
		{
			get
			{
				return !aboSelectedOnServerYet[1] || sellyapplet.UserCredentials == null || sellyapplet.SwitchToStartRecommended;
			}
		}
		
		/// <summary>
		/// The EKL, LST and BST setters all write the same three flags, so setting any one of them
		/// sets all three.
		/// </summary>
		public virtual bool EKLSelectedOnServerYet
		{
			set
			{
				eklSelectedOnServerYet = value;
				lstSelectedOnServerYet = value;
				bstSelectedOnServerYet = value;
			}
		}
		
		public virtual bool LSTSelectedOnServerYet
		{
			set
			{
				lstSelectedOnServerYet = value;
				eklSelectedOnServerYet = value;
				bstSelectedOnServerYet = value;
			}
		}
		
		public virtual bool BSTSelectedOnServerYet
		{
			set
			{
				lstSelectedOnServerYet = value;
				eklSelectedOnServerYet = value;
				bstSelectedOnServerYet = value;
			}
		}
		
		/// <summary>
		/// On first access, reads the persisted flag under the same lock as
		/// isRefreshEKSStatisticsRequired. The setter updates the cached value and persists it in
		/// store 1.
		/// </summary>
		public virtual bool EKSStatisticsSelectedOnServerYet
		{
			get
			{
                lock (refreshEKSStatisticsRequired)
				{
					if (eksStatisticsSelectedOnServerYet == null)
					{
						eksStatisticsSelectedOnServerYet = new bool[]{"true".Equals(getPrefString("i.foodapp.eks.statistics.selected.yet", null))};
					}
					return eksStatisticsSelectedOnServerYet[0];
				}
			}
			set
			{
                lock (refreshEKSStatisticsRequired)
				{
					if (eksStatisticsSelectedOnServerYet == null)
					{
						eksStatisticsSelectedOnServerYet = new bool[]{value};
					}
					else
					{
						eksStatisticsSelectedOnServerYet[0] = value;
					}
					putPrefString("i.foodapp.eks.statistics.selected.yet", value ? "true" : "false");
				}
			}
		}
		
		public virtual bool ABOStatisticsSelectedOnServerYet
		{
			get
			{
                lock (refreshABOStatisticsRequired)
				{
					if (aboStatisticsSelectedOnServerYet == null)
					{
						aboStatisticsSelectedOnServerYet = new bool[]{"true".Equals(getPrefString("i.foodapp.abo.statistics.selected.yet", null))};
					}
					return aboStatisticsSelectedOnServerYet[0];
				}
			}
			set
			{
                lock (refreshABOStatisticsRequired)
				{
					if (aboStatisticsSelectedOnServerYet == null)
					{
						aboStatisticsSelectedOnServerYet = new bool[]{value};
					}
					else
					{
						aboStatisticsSelectedOnServerYet[0] = value;
					}
					putPrefString("i.foodapp.abo.statistics.selected.yet", value ? "true" : "false");
				}
			}
		}
		
		/// <summary>
		/// Index 0 feeds WatchedABOSelectOnServerRequired and index 1 feeds
		/// UpdatedABOSelectOnServerRequired.
		/// </summary>
		public virtual void setABOSelectedOnServerYet(bool watched, bool updated)
		{
			aboSelectedOnServerYet[0] = watched;
			aboSelectedOnServerYet[1] = updated;
		}
		
		/// <summary>
		/// Tries four sources in order: the in-memory entry for the exact LIF/LKD pair, the
		/// in-memory entry for the LIF alone, the persisted id for the pair, and the persisted id
		/// for the LIF with LKD "0". A null LIF or LKD appears as "0" in the key, so LIF 5 with no
		/// LKD reads "e.ekl.4.ekp.5.0". defekl is returned only if all four miss.
		/// </summary>
		public virtual EKL getEKLHistoryItem(LIF alif, LKD alkd, EKL defekl)
		{
			lock (applicationPrefs)
			{
				EKL ekl = eklHistoryTable[new EKLHistoryItem(alif, alkd)];
				if (ekl != null)
				{
					return ekl;
				}
				
				ekl = eklHistoryTable[new EKLHistoryItem(alif, null)];
				if (ekl != null)
				{
					return ekl;
				}
				
				// A missing key yields the default "0", and an id from makeId that equals zero
				// counts as no entry. A hit builds an EKL that carries only the id, with every
				// other constructor argument null or 0.
				BigDecimal id = FoodAppUtils.makeId(getPrefString("e.ekl.4.ekp." + (alif != null ? alif.id.toPlainString() : "0") + "." + (alkd != null ? alkd.id.toPlainString() : "0"), "0"));
				if (!BigDecimal.ZERO.Equals(id))
				{
					return new EKL(id, null, null, null, null, null, null, null, 0, null, null, null);
				}
				
				id = FoodAppUtils.makeId(getPrefString("e.ekl.4.ekp." + (alif != null ? alif.id.toPlainString() : "0") + ".0", "0"));
				if (!BigDecimal.ZERO.Equals(id))
				{
					return new EKL(id, null, null, null, null, null, null, null, 0, null, null, null);
				}
				
				return defekl;
			}
		}

		/// <summary>
		/// Same four-step fallback as getEKLHistoryItem, using the "e.lst.4.wst." keys and
		/// returning an LST that carries only the id.
		/// </summary>
		public virtual LST getLSTHistoryItem(LIF alif, LKD alkd, LST deflst)
		{
			lock (applicationPrefs)
			{
				LST lst = lstHistoryTable[new LSTHistoryItem(alif, alkd)];
				if (lst != null)
				{
					return lst;
				}
				
				lst = lstHistoryTable[new LSTHistoryItem(alif, null)];
				if (lst != null)
				{
					return lst;
				}
				
				BigDecimal id = FoodAppUtils.makeId(getPrefString("e.lst.4.wst." + (alif != null ? alif.id.toPlainString() : "0") + "." + (alkd != null ? alkd.id.toPlainString() : "0"), "0"));
				if (!BigDecimal.ZERO.Equals(id))
				{
					return new LST(id, null);
				}
				
				id = FoodAppUtils.makeId(getPrefString("e.lst.4.wst." + (alif != null ? alif.id.toPlainString() : "0") + ".0", "0"));
				if (!BigDecimal.ZERO.Equals(id))
				{
					return new LST(id, null);
				}
				
				return deflst;
			}
		}
		
		/// <summary>
		/// Updates both in-memory keys, so a later lookup without an LKD finds the latest EKL for
		/// that LIF. A null EKL is stored in memory but not persisted. For LIF 5 and LKD 7, both
		/// "e.ekl.4.ekp.5.7" and "e.ekl.4.ekp.5.0" are written; with a null LKD, only
		/// "e.ekl.4.ekp.5.0" is written.
		/// </summary>
		public virtual void putEKLHistoryItem(LIF alif, LKD alkd, EKL aekl)
		{
			lock (applicationPrefs)
			{
				eklHistoryTable[new EKLHistoryItem(alif, alkd)] = aekl;
				eklHistoryTable[new EKLHistoryItem(alif, null)] = aekl;
				if (aekl != null)
				{
					putPrefString("e.ekl.4.ekp." + (alif != null ? alif.id.toPlainString() : "0") + "." + (alkd != null ? alkd.id.toPlainString() : "0"), aekl.id.toPlainString());
					if (alkd != null && !BigDecimal.ZERO.Equals(alkd.id))
					{
						putPrefString("e.ekl.4.ekp." + (alif != null ? alif.id.toPlainString() : "0") + ".0", aekl.id.toPlainString());
					}
				}
			}
		}
		
		/// <summary>
		/// Mirrors putEKLHistoryItem for LST entries under "e.lst.4.wst." keys. A null LST is kept
		/// in memory only.
		/// </summary>
		public virtual void putLSTHistoryItem(LIF alif, LKD alkd, LST alst)
		{
			lock (applicationPrefs)
			{
				lstHistoryTable[new LSTHistoryItem(alif, alkd)] = alst;
				lstHistoryTable[new LSTHistoryItem(alif, null)] = alst;
				if (alst != null)
				{
					putPrefString("e.lst.4.wst." + (alif != null ? alif.id.toPlainString() : "0") + "." + (alkd != null ? alkd.id.toPlainString() : "0"), alst.id.toPlainString());
					if (alst != null && !BigDecimal.ZERO.Equals(alst.id))
					{
						putPrefString("e.lst.4.wst." + (alif != null ? alif.id.toPlainString() : "0") + ".0", alst.id.toPlainString());
					}
				}
			}
		}
		
		/// <summary>
		/// Converts an age into a stamp (now minus value) and stores it in store 1 only if it is
		/// later than the stored stamp, so the stamp never moves back. Example: now 10,000 and age
		/// 3,000 give 7,000, which replaces a stored 5,000 but not a stored 8,000.
		/// </summary>
		public virtual long MinIngredientsUpdatedAge
		{
			set
			{
				long currStmp = getPrefLong("i.foodapp.ingredients.min.updated.stmp", 0);
				long now = DateTimeHelperClass.CurrentUnixTimeMillis();
				if (currStmp < now - value)
				{
					putPrefLong("i.foodapp.ingredients.min.updated.stmp", now - value);
				}
			}
		}
		
		/// <summary>
		/// Returns the age of the stored stamp. When nothing is stored, the default stamp is now
		/// minus PRDX_CACHE_AGE, so the result equals PRDX_CACHE_AGE.
		/// </summary>
		public virtual long MinIngredientsUpdateAge
		{
			get
			{
				long now = DateTimeHelperClass.CurrentUnixTimeMillis();
				long stmp = now - FoodAppConstant.PRDX_CACHE_AGE;
				long minupdatestmp = getPrefLong("i.foodapp.ingredients.min.updated.stmp", stmp);
				return now - minupdatestmp;
			}
		}
		
		/// <summary>
		/// Read-once: the getter removes a non-null message as it returns it, so a second read
		/// gives null until the message is set again. The setter ignores null and skips the write
		/// when the stored text is already equal.
		/// </summary>
		public virtual string PRDXDBStatisticsStatusMsg
		{
			get
			{
				lock (applicationPrefs)
				{
					string result = getPrefString("i.foodapp.prdx.db.statistics.msg", null);
					if (result != null)
					{
						removePref("i.foodapp.prdx.db.statistics.msg");
					}
					return result;
				}
			}
			set
			{
				if (value == null)
				{
					return;
				}
				if (getPrefString("i.foodapp.prdx.db.statistics.msg", "").Equals(value))
				{
					return;
				}
				putPrefString("i.foodapp.prdx.db.statistics.msg", value);
			}
		}
		
		/// <summary>
		/// Follows the WST4WGR mode, as WGRRefreshEnabled does.
		/// </summary>
		public virtual bool LSTRefreshEnabled
		{
			get
			{
				return WST4WGRRefreshEnabled;
			}
		}
		
		public virtual LSTSearchModel LSTSearchModel
		{
			get
			{
				if (lstSearchModel == null)
				{
					lstSearchModel = new LSTSearchModel(sellyapplet, null);
				}
				return lstSearchModel;
			}
		}
		
		public virtual WGRSearchModel WGRSearchModel
		{
			get
			{
				if (wgrSearchModel == null)
				{
					wgrSearchModel = new WGRSearchModel(sellyapplet, null);
				}
				return wgrSearchModel;
			}
		}
		
		public virtual bool WGRRefreshEnabled
		{
			get
			{
				return WST4WGRRefreshEnabled;
			}
		}

		public virtual WST4WGRSearchModel WST4WGRSearchModel
		{
			get
			{
				if (wst4WGRSearchModel == null)
				{
					wst4WGRSearchModel = new WST4WGRSearchModel(null, false, false, sellyapplet);
				}
				return wst4WGRSearchModel;
			}
		}
		
		public virtual bool WST4WGRRefreshEnabled
		{
			get
			{
				return WST4WGREnabled;
			}
		}
		
		/// <summary>
		/// Switching to WST4WGR mode turns EKP4EKL mode off. enableEKP4EKLConsumer does the
		/// reverse, and enablePureMobileConsumer turns both off.
		/// </summary>
		public virtual void enableWST4WGRConsumer()
		{
			WST4WGREnabled = true;
			EKP4EKLEnabled = false;
		}
		
		/// <summary>
		/// Details are enabled exactly when tablet mode applies for the given activity.
		/// </summary>
		public virtual bool isWST4WGRDetailsEnabled(Activity activity)
		{
			return isWST7TabletMode(activity);
		}

		public virtual LIF ELL4LSTSearchModel
		{
			get
			{
				return LSTSearchModel.Parent;
			}
		}

		public virtual LST LST4WGRSearchModel
		{
			get
			{
				return WGRSearchModel.Parent;
			}
		}
		
		/// <summary>
		/// EKL refresh follows the EKP4EKL mode, through EKPRefreshEnabled.
		/// </summary>
		public virtual bool EKLRefreshEnabled
		{
			get
			{
				return EKPRefreshEnabled;
			}
		}

		public virtual bool EKPRefreshEnabled
		{
			get
			{
				return EKP4EKLEnabled;
			}
		}
		
		public virtual void enableEKP4EKLConsumer()
		{
			EKP4EKLEnabled = true;
			WST4WGREnabled = false;
		}

		public virtual void enablePureMobileConsumer()
		{
			EKP4EKLEnabled = false;
			WST4WGREnabled = false;
		}
		
		public virtual bool PureMobileConsumerEnabled
		{
			get
			{
				return !EKP4EKLEnabled && !WST4WGREnabled;
			}
		}
		
		public virtual void partiallyEnableEKP0Consumer(bool b)
		{
			tempEnableEKP0Consumer = b;
		}
		
		public virtual bool EKP0ConsumerPartiallyEnabled
		{
			get
			{
				return tempEnableEKP0Consumer;
			}
		}

		/// <summary>
		/// Returns 0 when no width has been cached for the reference size.
		/// </summary>
		public virtual int getDefaultSwipeableButtonWidth(int referenceSize)
		{
			int? res = defaultSwipeableButtonWidth[referenceSize];
			if (res != null)
			{
				return res.Value;
			}
			return 0;
		}


		public virtual void setDefaultSwipeableButtonWidth(int referenceSize, int menueButton0Width)
		{
			defaultSwipeableButtonWidth[referenceSize] = menueButton0Width;
		}

		public virtual void clearDefaultSwipeableButtonWidth()
		{
			defaultSwipeableButtonWidth.Clear();
		}
		
		/// <summary>
		/// Created on the first disable call. Until then it stays null, which isHttpHeaderDisabled
		/// treats as nothing disabled.
		/// </summary>
		private J2CVector<string> disabledHttpHeaders;
		
		/// <summary>
		/// Adds each header name only once; a name already present is not added again. The check
		/// re-enters the applicationPrefs lock held here.
		/// </summary>
		internal void disableHttpHeader(string p)
		{
			lock (applicationPrefs)
			{
				if (disabledHttpHeaders == null)
				{
					disabledHttpHeaders = new J2CVector<string>();
				}
				if (isHttpHeaderDisabled(p))
				{
					return;
				}
				disabledHttpHeaders.Add(p);
			}
		}
		
		internal bool isHttpHeaderDisabled(string p)
		{
			lock (applicationPrefs)
			{
				if (disabledHttpHeaders == null)
				{
					return false;
				}
				return disabledHttpHeaders.Contains(p);
			}
		}

		/// <summary>
		/// Updates the counter under its own lock and decides whether to sync, then runs the sync
		/// outside the lock. Success raises the counter to at least 1: -1 and 0 become 1, and 1
		/// becomes 2. Failure sets the counter to 0.
		/// </summary>
		internal void setLKDServiceBroadcastReceived(bool success, bool syncLocalDBModel)
		{
			bool doSyncDBNow = false;
			lock (lkdListReceivedYet)
			{
				if (success)
				{
					lkdListReceivedYet[0] = Math.Max(1, lkdListReceivedYet[0] + 1);
					doSyncDBNow = !lkdListSynced2DBYet;
				}
				else
				{
					lkdListReceivedYet[0] = 0;
				}
			}

			try
			{
				// The sync runs only when the caller asks for it, the DB is not marked as synced,
				// and a user is logged in. The ELL model is written to the DB first, then the DB
				// is read back into the local-DB ELL model. Exceptions are reported, not rethrown.
				if (syncLocalDBModel && doSyncDBNow && sellyapplet.UserCredentials != null)
				{
					QuickOrderTransaction.synchronizeLIF2DB(sellyapplet, ELLSearchModel);
					QuickOrderTransaction.synchronizeDB2LIF(sellyapplet, ELLLocalDBSearchModel);
				}
			}
			catch (Exception e)
			{
				sellyapplet.handleException(e);
			}
		}

		private void resetLKDServiceBroadcastReceived()
		{
			lock (lkdListReceivedYet)
			{
				lkdListReceivedYet[0] = -1;
				lkdListSynced2DBYet = false;
			}
		}

		/// <summary>
		/// True only after at least one successful broadcast since the last reset or failure.
		/// </summary>
		public bool isSuccessfulLKDServiceBroadcastReceived()
		{
			lock (lkdListReceivedYet)
			{
				return lkdListReceivedYet[0] > 0;
			}
		}

		/// <summary>
		/// Unlike the other "true"/"false" flags, this one defaults to true when the key is
		/// missing.
		/// </summary>
		public bool ViewBrarivanArticlesAsSellyorderList
		{
			get
			{
				lock (applicationPrefs)
				{
					return "true".Equals(getPrefString("i.foodapp.articles.view.as.sellyorderlist", "true"));
				}
			}
			set
			{
				lock (applicationPrefs)
				{
					putPrefString("i.foodapp.articles.view.as.sellyorderlist", value ? "true" : "false");
				}
			}
		}

		public bool BSP4BSTExternalScannerEnabled
		{
			get
			{
				lock (applicationPrefs)
				{
					return "true".Equals(getPrefString("i.foodapp.bsp4bst.external.scanner.enabled", null));
				}
			}
			set
			{
				lock (applicationPrefs)
				{
					putPrefString("i.foodapp.bsp4bst.external.scanner.enabled", value ? "true" : "false");
				}
			}
		}

		public bool ColdStoreExternalScannerEnabled
		{
			get
			{
				lock (applicationPrefs)
				{
					return "true".Equals(getPrefString("i.foodapp.coldstore.external.scanner.enabled", null));
				}
			}
			set
			{
				lock (applicationPrefs)
				{
					putPrefString("i.foodapp.coldstore.external.scanner.enabled", value ? "true" : "false");
				}
			}
		}

        private string _transactionModule;
        public string TransactionModule
        {
            get
            {
                return _transactionModule;
            }
            set
            {
                _transactionModule = value;
            }
        }
    
        /// <summary>
        /// Registered for login and logout. It resets the whole presentation model and reports any
        /// exception instead of letting it reach the event handler.
        /// </summary>
        private class ServerEventListenerAnonymousInnerClassHelper : ServerEventListener
        {
            private readonly FoodAppPresentationModel outerInstance;

            public ServerEventListenerAnonymousInnerClassHelper(FoodAppPresentationModel outerInstance)
            {
                this.outerInstance = outerInstance;
            }

            public virtual void handleServerEvent(ServerEvent e)
            {
                try
                {
                    outerInstance.reset();
                }
                catch (Exception ex)
                {
                    outerInstance.sellyapplet.handleException(ex);
                }
            }
        }
    
    
        /// <summary>
        /// Registered for BST and BSP events. It sets the RefreshRequired flag that
        /// EKLRefreshRequired and LSTRefreshRequired read.
        /// </summary>
        private class ServerEventListenerAnonymousInnerClassHelper2 : ServerEventListener
        {
            private readonly FoodAppPresentationModel outerInstance;

            public ServerEventListenerAnonymousInnerClassHelper2(FoodAppPresentationModel outerInstance)
            {
                this.outerInstance = outerInstance;
            }

            public virtual void handleServerEvent(ServerEvent e)
            {
                try
                {
                    outerInstance.mEKLConsumer.RefreshRequired = true;
                    outerInstance.mLSTConsumer.RefreshRequired = true;
                }
                catch (Exception ex)
                {
                    outerInstance.sellyapplet.handleException(ex);
                }
            }
        }
    
        /// <summary>
        /// createReceiver always builds an EKS-statistics receiver for the stored callback,
        /// whatever msgselector is passed.
        /// </summary>
        private class CallbackAnonymousInnerClassHelper : FoodAppServices.Callback
        {
            private readonly FoodAppPresentationModel outerInstance;

            private com.selriro.brarivan.cloud.receiver.EKSStatisticsObserver callback;

            public CallbackAnonymousInnerClassHelper(FoodAppPresentationModel outerInstance, com.selriro.brarivan.cloud.receiver.EKSStatisticsObserver callback)
            {
                this.outerInstance = outerInstance;
                this.callback = callback;
            }

            public virtual BroadcastReceiver createReceiver(string msgselector)
            {
                return new EKSStatisticsServiceBroadcastReceiver(outerInstance.sellyapplet, callback, true);
            }
        }
    
    
        private class CallbackAnonymousInnerClassHelper2 : FoodAppServices.Callback
        {
            private readonly FoodAppPresentationModel outerInstance;

            private ABOStatisticsObserver callback;

            public CallbackAnonymousInnerClassHelper2(FoodAppPresentationModel outerInstance, ABOStatisticsObserver callback)
            {
                this.outerInstance = outerInstance;
                this.callback = callback;
            }

            public virtual BroadcastReceiver createReceiver(string msgselector)
            {
                return new ABOStatisticsServiceBroadcastReceiver(outerInstance.sellyapplet, callback, true);
            }
        }
    
    
        /// <summary>
        /// Builds the LKD receiver with the shared article list model; reading ArticleListModel
        /// creates that model if needed.
        /// </summary>
        private class CallbackAnonymousInnerClassHelper3 : FoodAppServices.Callback
        {
            private readonly FoodAppPresentationModel outerInstance;

            private LKDObserver callback;

            public CallbackAnonymousInnerClassHelper3(FoodAppPresentationModel outerInstance, LKDObserver callback)
            {
                this.outerInstance = outerInstance;
                this.callback = callback;
            }

            public virtual BroadcastReceiver createReceiver(string msgselector)
            {
                return new LKDServiceBroadcastReceiver<BrarivanArticle, BrarivanArticle>(outerInstance.sellyapplet, callback, outerInstance.ArticleListModel, true);
            }
        }

        /// <summary>
        /// Observer registered by initLKDRefreshHandling. Any exception while starting the LKD
        /// query is reported to the app.
        /// </summary>
        private class DataConsumerObserverAnonymousInnerClassHelper : DataConsumerObserver<com.selriro.brarivan.cloud.beans.LIF>
        {
            private readonly FoodAppPresentationModel outerInstance;

            public DataConsumerObserverAnonymousInnerClassHelper(FoodAppPresentationModel outerInstance)
            {
                this.outerInstance = outerInstance;
            }

            public virtual void notifyDataSetChanged(J2CList<com.selriro.brarivan.cloud.beans.LIF> observedList)
            {
                try
                {
                    this.startLKDRefresh(observedList);
                }
                catch (Exception ex)
                {
                    outerInstance.sellyapplet.handleException(ex);
                }
            }

            /// <summary>
            /// Collects the ids of LIF entries whose LKDs are still null, without duplicates; ids
            /// 5, 7, 5 give the list "5", "7". If there is nothing to fetch, it records a
            /// successful LKD broadcast at once, which may sync the DB. Otherwise it starts the
            /// report service with those ids.
            /// </summary>
            private void startLKDRefresh(J2CList<com.selriro.brarivan.cloud.beans.LIF> observedList)
            {
                J2CVector<string> prefetch = new J2CVector<string>();
                foreach (com.selriro.brarivan.cloud.beans.LIF alif in observedList)
                {
                    if (alif.LKDs == null)
                    {
                        string ean = alif.id.toPlainString();
                        if (prefetch.IndexOf(ean) < 0)
                        {
                            prefetch.Add(ean);
                        }
                    }
                }
                if (prefetch.Count <= 0)
                {
                    outerInstance.setLKDServiceBroadcastReceived(true, true);
                }
                else 
                {
                    outerInstance.sellyapplet.Services.startReportService(new StartServiceCallbackAnonymousInnerClassHelper(this, prefetch));
                }
            }

            private class StartServiceCallbackAnonymousInnerClassHelper : StartServiceCallback
            {
                private J2CVector<string> prefetch;
                private DataConsumerObserverAnonymousInnerClassHelper outerInstance;
                
                public StartServiceCallbackAnonymousInnerClassHelper(DataConsumerObserverAnonymousInnerClassHelper outerInstance, J2CVector<string> prefetch)
                {
                    this.outerInstance = outerInstance;
                    this.prefetch = prefetch;
                }
                
                /// <summary>
                /// Fills the intent with the LKD query command, the id array, and the result
                /// message that the receiver from initLKDRefreshHandling listens for.
                /// </summary>
                public virtual void onStartService(Intent intent)
                {
                    intent.putExtra("report.service.cmd", ConvertX.ToString(ServerEventType4FoodAppConst.REPORT_SERVICE_QUERY_LKDS4LIF));
                    intent.putExtra("report.service.query.params", prefetch.ToArray());
                    intent.putExtra("report.service.result.msg", ReportService.REPORT_SERVICE_RESULT_MSG_4_REFRESH_LKD);
                }
            }
        }
    
        private class CallbackAnonymousInnerClassHelper4 : FoodAppServices.Callback
        {
            private readonly FoodAppPresentationModel outerInstance;

            private ABORefreshObserver callback;

            public CallbackAnonymousInnerClassHelper4(FoodAppPresentationModel outerInstance, ABORefreshObserver callback)
            {
                this.outerInstance = outerInstance;
                this.callback = callback;
            }

            public virtual BroadcastReceiver createReceiver(string msgselector)
            {
                return new ABORefreshServiceBroadcastReceiver(outerInstance.sellyapplet, callback);
            }
        }

        private class DataConsumerObserverAnonymousInnerClassHelper2 : DataConsumerObserver<com.selriro.brarivan.cloud.beans.LIF>
        {
            private readonly FoodAppPresentationModel outerInstance;

            public DataConsumerObserverAnonymousInnerClassHelper2(FoodAppPresentationModel outerInstance)
            {
                this.outerInstance = outerInstance;
            }

            public virtual void notifyDataSetChanged(J2CList<com.selriro.brarivan.cloud.beans.LIF> observedList)
            {
                try
                {
                    startABORefresh(observedList);
                }
                catch (Exception ex)
                {
                    outerInstance.sellyapplet.handleException(ex);
                }
            }

            /// <summary>
            /// Starts the order service on each change of the ELL list, regardless of the list's
            /// contents.
            /// </summary>
            private void startABORefresh(J2CList<com.selriro.brarivan.cloud.beans.LIF> observedList)
            {
                outerInstance.sellyapplet.Services.startOrderService(new StartServiceCallbackAnonymousInnerClassHelper2(this));
            }

            private class StartServiceCallbackAnonymousInnerClassHelper2 : StartServiceCallback
            {
                private DataConsumerObserverAnonymousInnerClassHelper2 outerInstance;

                public StartServiceCallbackAnonymousInnerClassHelper2(DataConsumerObserverAnonymousInnerClassHelper2 outerInstance)
                {
                    this.outerInstance = outerInstance;
                }

                /// <summary>
                /// Sets the ABO refresh command and the result message that the receiver from
                /// initABORefreshHandling matches.
                /// </summary>
                public virtual void onStartService(Intent intent)
                {
                    intent.putExtra("order.service.cmd", ConvertX.ToString(ServerEventType4FoodAppConst.ORDER_SERVICE_ABO_REFRESH));
                    intent.putExtra("order.query.result.msg", OrderService.ORDER_SERVICE_RESULT_MSG_4_REFRESH_ABO);
                }
            }
        }
	}
}
