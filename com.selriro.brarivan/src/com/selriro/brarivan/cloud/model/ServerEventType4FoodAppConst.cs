/*
 * Defines a fixed set of ServerEventType4FoodApp values, each built once from the
 * ServerEventType4FoodAppEnum member of the same name and held in a public static readonly field.
 * Most fields use the single-argument constructor. A few near the top also pass a boolean, true
 * for most of them and false for a handful. After the fields, a private array collects every one
 * of those instances, and EventValues hands that array out. Callers either read a named field to
 * refer to one event or go through EventValues to visit all of them. Nothing here has instance
 * state or methods; all the work happens once, when the type is first initialized.
 */
namespace com.selriro.brarivan.cloud.model {
    /// <summary>
    /// Every member is static and there is no static constructor, so the runtime runs the field
    /// initializers in the order they appear in the source, at some point before the first static
    /// field is read. That order matters because _eventValues, declared last, reads the fields
    /// above it. A field declared below the array would still be null at the moment the array is
    /// filled. Because the class is sealed, no subclass can add further event values; new ones have
    /// to be declared here and added to the array by hand.
    /// </summary>
    public sealed class ServerEventType4FoodAppConst {

        /** 
         *\\en Service that is started for internal activity resuming/wake up processing \\cn 
         */
        public static readonly ServerEventType4FoodApp ACTIVITY_START_RESUME = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.ACTIVITY_START_RESUME, false);

        /// <summary>
        /// Unlike ACTIVITY_START_RESUME just above, this passes true as the second constructor
        /// argument. Most of the ACTIVITY_*_RESUME fields that follow pass true as well. What the
        /// flag controls lives in ServerEventType4FoodApp, not here.
        /// </summary>
        public static readonly ServerEventType4FoodApp ACTIVITY_WST7SEARCH_RESUME = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.ACTIVITY_WST7SEARCH_RESUME, true);

        public static readonly ServerEventType4FoodApp ACTIVITY_WST7SEARCHRESULT_RESUME = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.ACTIVITY_WST7SEARCHRESULT_RESUME, true);

        /// <summary>
        /// Like every field in this class, this is one object made once at type initialization. Any
        /// code that reads ACTIVITY_WST7DETAIL_RESUME gets that same reference.
        /// </summary>
        public static readonly ServerEventType4FoodApp ACTIVITY_WST7DETAIL_RESUME = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.ACTIVITY_WST7DETAIL_RESUME, true);

        public static readonly ServerEventType4FoodApp ACTIVITY_PRDDETAILCOMMON_RESUME = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.ACTIVITY_PRDDETAILCOMMON_RESUME, true);

        public static readonly ServerEventType4FoodApp ACTIVITY_PRDDETAILINGREDIENTS_RESUME = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.ACTIVITY_PRDDETAILINGREDIENTS_RESUME, true);

        /// <summary>
        /// Each ACTIVITY_*_RESUME field wraps its own enum member. Resume values for different
        /// screens are therefore distinct objects, even though they are built the same way.
        /// </summary>
        public static readonly ServerEventType4FoodApp ACTIVITY_LIFRESULT_RESUME = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.ACTIVITY_LIFRESULT_RESUME, true);

        public static readonly ServerEventType4FoodApp ACTIVITY_BSTRESULT_RESUME = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.ACTIVITY_BSTRESULT_RESUME, true);

        public static readonly ServerEventType4FoodApp ACTIVITY_BSPRESULT_RESUME = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.ACTIVITY_BSPRESULT_RESUME, true);

        public static readonly ServerEventType4FoodApp ACTIVITY_EKLRESULT_RESUME = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.ACTIVITY_EKLRESULT_RESUME, true);

        /// <summary>
        /// ACTIVITY_EKL0RESULT_RESUME and ACTIVITY_EKLRESULT_RESUME above are separate values with
        /// separate enum members. The same holds for the EKP and EKP0 pair below, so handling one
        /// of a pair does not cover the other.
        /// </summary>
        public static readonly ServerEventType4FoodApp ACTIVITY_EKL0RESULT_RESUME = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.ACTIVITY_EKL0RESULT_RESUME, true);

        public static readonly ServerEventType4FoodApp ACTIVITY_EKPRESULT_RESUME = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.ACTIVITY_EKPRESULT_RESUME, true);

        public static readonly ServerEventType4FoodApp ACTIVITY_EKP0RESULT_RESUME = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.ACTIVITY_EKP0RESULT_RESUME, true);
        
        /// <summary>
        /// Still the two-argument form with true, like the other result and detail resume values in
        /// this run.
        /// </summary>
        public static readonly ServerEventType4FoodApp ACTIVITY_EKSDETAIL_RESUME = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.ACTIVITY_EKSDETAIL_RESUME, true);

        public static readonly ServerEventType4FoodApp ACTIVITY_ABORESULT_RESUME = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.ACTIVITY_ABORESULT_RESUME, true);

        public static readonly ServerEventType4FoodApp ACTIVITY_WST4WGRDETAIL_RESUME = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.ACTIVITY_WST4WGRDETAIL_RESUME, true);

        /// <summary>
        /// This and ACTIVITY_START_RESUME are the only ACTIVITY_*_RESUME fields that pass false.
        /// Among resume values, only these two differ in that argument; every other one passes
        /// true.
        /// </summary>
        public static readonly ServerEventType4FoodApp ACTIVITY_DASHBOARD_RESUME = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.ACTIVITY_DASHBOARD_RESUME, false);


        /// <summary>
        /// Although it lacks the ACTIVITY_ prefix, this is built with the two-argument form and
        /// passes true. The two CUSTOMER_SELLYORDER_* fields after it use the same form but pass
        /// false.
        /// </summary>
        public static readonly ServerEventType4FoodApp START_NEXT_ACTIVITY = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.START_NEXT_ACTIVITY, true);

        /**
             *\\en Service that is started for Brarivan

             *\\cn

             */
        public static readonly ServerEventType4FoodApp CUSTOMER_SELLYORDER_LOGIN = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.CUSTOMER_SELLYORDER_LOGIN, false);

        /**
             *\\en Service that is started for Brarivan

             *\\cn

             */
        public static readonly ServerEventType4FoodApp CUSTOMER_SELLYORDER_LOGOUT = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.CUSTOMER_SELLYORDER_LOGOUT, false);

        /// <summary>
        /// From here to the end of the field list, every value uses the one-argument constructor.
        /// Whatever the boolean holds for these fields is therefore set inside
        /// ServerEventType4FoodApp, not chosen here.
        /// </summary>
        public static readonly ServerEventType4FoodApp PRDX_SERVICE_WAKEUP = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.PRDX_SERVICE_WAKEUP);

        /// <summary>
        /// PRDX_SERVICE_WAKEUP and PRDX_SERVICE_PRDX_QUERY are two distinct values. Code that
        /// reacts to one is not triggered by the other.
        /// </summary>
        public static readonly ServerEventType4FoodApp PRDX_SERVICE_PRDX_QUERY = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.PRDX_SERVICE_PRDX_QUERY);

        /*\\en Service that is started for removal of prd and ell entries in MAX DB \\cn */
        public static readonly ServerEventType4FoodApp PRDX_SERVICE_REMOVE_MAXDB_ENTRIES = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.PRDX_SERVICE_REMOVE_MAXDB_ENTRIES);

        /// <summary>
        /// This QUERY value is paired with ORDER_SERVICE_PLB_CLEAR_CACHE below. The two are
        /// separate enum members, so a query and a cache clear are raised independently.
        /// </summary>
        public static readonly ServerEventType4FoodApp ORDER_SERVICE_PLB_QUERY = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.ORDER_SERVICE_PLB_QUERY);

        public static readonly ServerEventType4FoodApp ORDER_SERVICE_PLB_CLEAR_CACHE = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.ORDER_SERVICE_PLB_CLEAR_CACHE);

        /// <summary>
        /// This is a different value from ELL_REFRESH further down. They wrap different enum
        /// members and are different objects, so the name prefix decides which one a caller
        /// receives.
        /// </summary>
        public static readonly ServerEventType4FoodApp ORDER_SERVICE_ELL_REFRESH = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.ORDER_SERVICE_ELL_REFRESH);

        public static readonly ServerEventType4FoodApp ORDER_SERVICE_BST_REFRESH = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.ORDER_SERVICE_BST_REFRESH);

        /// <summary>
        /// This is distinct from the plain WST7_SEARCH value declared later. Both wrap different
        /// enum members.
        /// </summary>
        public static readonly ServerEventType4FoodApp ORDER_SERVICE_WST7_SEARCH = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.ORDER_SERVICE_WST7_SEARCH);

        /// <summary>
        /// ORDER_SERVICE_CLEAR_BSTCACHE and ORDER_SERVICE_CLEAR_ELLCACHE are separate values.
        /// Clearing one cache is its own event, not a shared clear.
        /// </summary>
        public static readonly ServerEventType4FoodApp ORDER_SERVICE_CLEAR_BSTCACHE = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.ORDER_SERVICE_CLEAR_BSTCACHE);

        public static readonly ServerEventType4FoodApp ORDER_SERVICE_CLEAR_ELLCACHE = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.ORDER_SERVICE_CLEAR_ELLCACHE);

        /// <summary>
        /// ORDER_SERVICE_ABO_REFRESH and ORDER_SERVICE_CLEAR_ABOCACHE continue the
        /// refresh-and-clear pairing seen for other caches in this group.
        /// </summary>
        public static readonly ServerEventType4FoodApp ORDER_SERVICE_ABO_REFRESH = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.ORDER_SERVICE_ABO_REFRESH);

        public static readonly ServerEventType4FoodApp ORDER_SERVICE_CLEAR_ABOCACHE = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.ORDER_SERVICE_CLEAR_ABOCACHE);
        
        /// <summary>
        /// ORDER_SERVICE_QUERY_ABOS4PRD and ORDER_SERVICE_CLEAR_ABOS4PRD below form another query
        /// and clear pair of independent values.
        /// </summary>
        public static readonly ServerEventType4FoodApp ORDER_SERVICE_QUERY_ABOS4PRD = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.ORDER_SERVICE_QUERY_ABOS4PRD);
        
        public static readonly ServerEventType4FoodApp ORDER_SERVICE_CLEAR_ABOS4PRD = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.ORDER_SERVICE_CLEAR_ABOS4PRD);

        public static readonly ServerEventType4FoodApp PRINS_SERVICE_PRD_QUERY = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.PRINS_SERVICE_PRD_QUERY);

        /// <summary>
        /// REPORT_SERVICE_WAKEUP is a separate value from PRDX_SERVICE_WAKEUP. The two share no
        /// instance or enum member.
        /// </summary>
        public static readonly ServerEventType4FoodApp REPORT_SERVICE_WAKEUP = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.REPORT_SERVICE_WAKEUP);

        public static readonly ServerEventType4FoodApp REPORT_SERVICE_QUERY_LKDS4LIF = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.REPORT_SERVICE_QUERY_LKDS4LIF);

        /// <summary>
        /// REPORT_SERVICE_QUERY_ESPS4WST is paired with REPORT_SERVICE_CLEAR_ESPS4WST right after
        /// it. These are two distinct values.
        /// </summary>
        public static readonly ServerEventType4FoodApp REPORT_SERVICE_QUERY_ESPS4WST = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.REPORT_SERVICE_QUERY_ESPS4WST);

        public static readonly ServerEventType4FoodApp REPORT_SERVICE_CLEAR_ESPS4WST = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.REPORT_SERVICE_CLEAR_ESPS4WST);
        
        /*\\en Service that is started for querying all Outdated .../report/enquiryfiles4eks/:mkbhdid query results that are placed in max_db for appropriate exp reporting \\cn */
        public static readonly ServerEventType4FoodApp REPORT_SERVICE_QUERY_EKSSTATISTICS = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.REPORT_SERVICE_QUERY_EKSSTATISTICS);

        /*\\en Service that is started for removal of EKS statistic result entries in max DB - after being sent to the client \\cn */
        public static readonly ServerEventType4FoodApp REPORT_SERVICE_CLEAR_EKSSTATISTICS = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.REPORT_SERVICE_CLEAR_EKSSTATISTICS);

        /**\\en Service that is started for querying all Outdated .../report/statistics/eks/:mkbhdid query results that are placed in max_db for appropriate exp reporting \\cn */
        public static readonly ServerEventType4FoodApp REPORT_SERVICE_REFRESH_EKSSTATISTICS = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.REPORT_SERVICE_REFRESH_EKSSTATISTICS);

        /// <summary>
        /// REPORT_SERVICE_REFRESH_ABOSTATISTICS mirrors REPORT_SERVICE_REFRESH_EKSSTATISTICS above,
        /// but wraps its own enum member.
        /// </summary>
        public static readonly ServerEventType4FoodApp REPORT_SERVICE_REFRESH_ABOSTATISTICS = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.REPORT_SERVICE_REFRESH_ABOSTATISTICS);

        /// <summary>
        /// This sits between the ABOSTATISTICS refresh and query values but does not belong to that
        /// pair. It is an independent value.
        /// </summary>
        public static readonly ServerEventType4FoodApp REPORT_SERVICE_SET_AUTO_CREDENTIALS = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.REPORT_SERVICE_SET_AUTO_CREDENTIALS);

        /// <summary>
        /// REPORT_SERVICE_QUERY_ABOSTATISTICS is paired with the clear value below, matching the
        /// query, clear and refresh set declared above for EKSSTATISTICS.
        /// </summary>
        public static readonly ServerEventType4FoodApp REPORT_SERVICE_QUERY_ABOSTATISTICS = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.REPORT_SERVICE_QUERY_ABOSTATISTICS);

        /*\\en Service that is started for removal of ABO statistic result entries in max DB - after being sent to the client \\cn */
        public static readonly ServerEventType4FoodApp REPORT_SERVICE_CLEAR_ABOSTATISTICS = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.REPORT_SERVICE_CLEAR_ABOSTATISTICS);

        /// <summary>
        /// This ELL_REFRESH has no prefix and is not the same object as ORDER_SERVICE_ELL_REFRESH.
        /// </summary>
        public static readonly ServerEventType4FoodApp ELL_REFRESH = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.ELL_REFRESH);

        public static readonly ServerEventType4FoodApp BST_REFRESH = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.BST_REFRESH);

        /// <summary>
        /// ELLBST_REFRESH_COMBINED is a value of its own. Raising it is a different event from
        /// raising ELL_REFRESH and BST_REFRESH one after the other, and code matching on either
        /// single value does not see it.
        /// </summary>
        public static readonly ServerEventType4FoodApp ELLBST_REFRESH_COMBINED = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.ELLBST_REFRESH_COMBINED);

        public static readonly ServerEventType4FoodApp ELL_SELECTED_FROMLIFRESULT = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.ELL_SELECTED_FROMLIFRESULT);

        /// <summary>
        /// Each *_AND_ELL_REFRESH field is a separate value from its plain counterpart, here
        /// ELL_SELECTED_FROMLIFRESULT. Code has to handle both members to cover both cases.
        /// </summary>
        public static readonly ServerEventType4FoodApp ELL_SELECTED_FROMLIFRESULT_AND_ELL_REFRESH = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.ELL_SELECTED_FROMLIFRESULT_AND_ELL_REFRESH);

        public static readonly ServerEventType4FoodApp LKD_SELECTED_FROMLIFRESULT = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.LKD_SELECTED_FROMLIFRESULT);

        /// <summary>
        /// LKD_SELECTED_FROMWST7DETAILS and LKD_SELECTED_FROMLIFRESULT differ only in their source
        /// suffix, yet they are different values.
        /// </summary>
        public static readonly ServerEventType4FoodApp LKD_SELECTED_FROMWST7DETAILS = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.LKD_SELECTED_FROMWST7DETAILS);

        public static readonly ServerEventType4FoodApp ELL_SELECTED_FROMEKLRESULT = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.ELL_SELECTED_FROMEKLRESULT);

        public static readonly ServerEventType4FoodApp ELL_SELECTED_FROMEKLRESULT_AND_ELL_REFRESH = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.ELL_SELECTED_FROMEKLRESULT_AND_ELL_REFRESH);

        public static readonly ServerEventType4FoodApp LKD_SELECTED_FROMWST4WGRDETAILS = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.LKD_SELECTED_FROMWST4WGRDETAILS);

        /// <summary>
        /// LKD_SELECTED4EKL_FROMEKLRESULT follows the same naming scheme as the other LKD_SELECTED*
        /// values but wraps its own member.
        /// </summary>
        public static readonly ServerEventType4FoodApp LKD_SELECTED4EKL_FROMEKLRESULT = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.LKD_SELECTED4EKL_FROMEKLRESULT);

        public static readonly ServerEventType4FoodApp LKD_SELECTED_FROMEKP4EKLDETAILS = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.LKD_SELECTED_FROMEKP4EKLDETAILS);

        /// <summary>
        /// In _eventValues this value comes after LKD_SELECTED_FROMBSP4BSTDETAILS, although it is
        /// declared before it here. A position in EventValues does not follow the order of these
        /// declarations.
        /// </summary>
        public static readonly ServerEventType4FoodApp LKD_SELECTED_FROMEKP0PRSEUPDATED4EKL0DETAILS = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.LKD_SELECTED_FROMEKP0PRSEUPDATED4EKL0DETAILS);

        public static readonly ServerEventType4FoodApp LKD_SELECTED_FROMBSP4BSTDETAILS = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.LKD_SELECTED_FROMBSP4BSTDETAILS);

        /// <summary>
        /// The dashboard ELL selections come in pairs for EKL, LST and BST. Each has a plain value
        /// and an *_AND_ELL_REFRESH value, six distinct objects in all.
        /// </summary>
        public static readonly ServerEventType4FoodApp ELL_SELECTED4EKL_FROMDASHBOARD = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.ELL_SELECTED4EKL_FROMDASHBOARD);

        public static readonly ServerEventType4FoodApp ELL_SELECTED4EKL_FROMDASHBOARD_AND_ELL_REFRESH = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.ELL_SELECTED4EKL_FROMDASHBOARD_AND_ELL_REFRESH);

        public static readonly ServerEventType4FoodApp ELL_SELECTED4LST_FROMDASHBOARD = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.ELL_SELECTED4LST_FROMDASHBOARD);

        public static readonly ServerEventType4FoodApp ELL_SELECTED4LST_FROMDASHBOARD_AND_ELL_REFRESH = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.ELL_SELECTED4LST_FROMDASHBOARD_AND_ELL_REFRESH);

        public static readonly ServerEventType4FoodApp ELL_SELECTED4BST_FROMDASHBOARD = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.ELL_SELECTED4BST_FROMDASHBOARD);

        public static readonly ServerEventType4FoodApp ELL_SELECTED4BST_FROMDASHBOARD_AND_ELL_REFRESH = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.ELL_SELECTED4BST_FROMDASHBOARD_AND_ELL_REFRESH);

        /// <summary>
        /// Here the *_AND_ELL_REFRESH value is declared before its plain counterpart
        /// ELL_SELECTED_FROMBSPRESULT, which appears at the end of this run.
        /// </summary>
        public static readonly ServerEventType4FoodApp ELL_SELECTED_FROMBSPRESULT_AND_ELL_REFRESH = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.ELL_SELECTED_FROMBSPRESULT_AND_ELL_REFRESH);

        public static readonly ServerEventType4FoodApp ELL_SELECTED_FROMWST4WGRDETAILS = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.ELL_SELECTED_FROMWST4WGRDETAILS);

        public static readonly ServerEventType4FoodApp ELL_SELECTED_FROMWST7DETAILS = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.ELL_SELECTED_FROMWST7DETAILS);

        public static readonly ServerEventType4FoodApp ELL_SELECTED_FROMEKP4EKLDETAILS = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.ELL_SELECTED_FROMEKP4EKLDETAILS);

        public static readonly ServerEventType4FoodApp ELL_SELECTED_FROMBSP4BSTDETAILS = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.ELL_SELECTED_FROMBSP4BSTDETAILS);

        public static readonly ServerEventType4FoodApp ELL_SELECTED_FROMBSPRESULT = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.ELL_SELECTED_FROMBSPRESULT);
        
        public static readonly ServerEventType4FoodApp ELL_SELECTED_FROMEKP0PRSEUPDATED4EKL0DETAILS = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.ELL_SELECTED_FROMEKP0PRSEUPDATED4EKL0DETAILS);

        /// <summary>
        /// ELL_SELECTED_FROMDASHBOARD_4EKP0PRSEUPDATED places its source before the 4 part, unlike
        /// ELL_SELECTED4EKL_FROMDASHBOARD. Both naming patterns stand as written and are matched by
        /// exact enum member.
        /// </summary>
        public static readonly ServerEventType4FoodApp ELL_SELECTED_FROMDASHBOARD_4EKP0PRSEUPDATED = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.ELL_SELECTED_FROMDASHBOARD_4EKP0PRSEUPDATED);


        /// <summary>
        /// LST_SELECTED_FROMWST4WGRDETAILS and LST_REFRESH are independent values, like the WGR and
        /// WST4WGR pairs that follow.
        /// </summary>
        public static readonly ServerEventType4FoodApp LST_SELECTED_FROMWST4WGRDETAILS = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.LST_SELECTED_FROMWST4WGRDETAILS);

        public static readonly ServerEventType4FoodApp LST_REFRESH = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.LST_REFRESH);

        public static readonly ServerEventType4FoodApp WGR_REFRESH = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.WGR_REFRESH);

        public static readonly ServerEventType4FoodApp WGR_SELECTED_FROMWST4WGRDETAILS = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.WGR_SELECTED_FROMWST4WGRDETAILS);

        /// <summary>
        /// WST4WGR_SEARCHED_FROMWST4WGRDETAILS and WST4WGR_REFRESH are two distinct values. A
        /// search and a refresh are not merged.
        /// </summary>
        public static readonly ServerEventType4FoodApp WST4WGR_SEARCHED_FROMWST4WGRDETAILS = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.WST4WGR_SEARCHED_FROMWST4WGRDETAILS);

        public static readonly ServerEventType4FoodApp WST4WGR_REFRESH = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.WST4WGR_REFRESH);
        
        /// <summary>
        /// The *_SYNCHRONIZE_* values start here. Each is tied to its own source detail by its enum
        /// member.
        /// </summary>
        public static readonly ServerEventType4FoodApp WGR_SYNCHRONIZE_FROMWST4WGRDETAILS = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.WGR_SYNCHRONIZE_FROMWST4WGRDETAILS);

        public static readonly ServerEventType4FoodApp EKL_SYNCHRONIZE_FROMWST7DETAILS = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.EKL_SYNCHRONIZE_FROMWST7DETAILS);

        public static readonly ServerEventType4FoodApp EKL_SYNCHRONIZE_FROMEKP4EKLDETAILS = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.EKL_SYNCHRONIZE_FROMEKP4EKLDETAILS);

        /// <summary>
        /// EKL0_SYNCHRONIZE_FROMEKP0PRSEUPDATED4EKL0DETAILS is separate from the EKL synchronize
        /// values above it.
        /// </summary>
        public static readonly ServerEventType4FoodApp EKL0_SYNCHRONIZE_FROMEKP0PRSEUPDATED4EKL0DETAILS = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.EKL0_SYNCHRONIZE_FROMEKP0PRSEUPDATED4EKL0DETAILS);

        /// <summary>
        /// The LGP4LGB and LGL values from here through LGP_DML are placed near the end of
        /// _eventValues rather than at this point. Their EventValues positions do not line up with
        /// this section.
        /// </summary>
        public static readonly ServerEventType4FoodApp ELL_SELECTED_FROMLGP4LGBDETAILS = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.ELL_SELECTED_FROMLGP4LGBDETAILS);

        public static readonly ServerEventType4FoodApp LKD_SELECTED_FROMLGP4LGBDETAILS = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.LKD_SELECTED_FROMLGP4LGBDETAILS);

        public static readonly ServerEventType4FoodApp LGL_INITIALIZE = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.LGL_INITIALIZE);

        public static readonly ServerEventType4FoodApp LGL_REFRESH = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.LGL_REFRESH);

        public static readonly ServerEventType4FoodApp LGP_SEARCHED_FROMLGP4LGBDETAILS = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.LGP_SEARCHED_FROMLGP4LGBDETAILS);

        /// <summary>
        /// LGP_DML, EKL_DML and the other *_DML values are each their own member. No shared DML
        /// value covers them.
        /// </summary>
        public static readonly ServerEventType4FoodApp LGP_DML = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.LGP_DML);

        public static readonly ServerEventType4FoodApp EKL_REFRESH = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.EKL_REFRESH);

        public static readonly ServerEventType4FoodApp EKL_DML = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.EKL_DML);

        /// <summary>
        /// EKL_SELECTED4EKP and EKL_SELECTED4EKP_FROMWST7DETAILS are separate values. The one
        /// without a source suffix is its own case, not a catch-all for the others.
        /// </summary>
        public static readonly ServerEventType4FoodApp EKL_SELECTED4EKP = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.EKL_SELECTED4EKP);

        public static readonly ServerEventType4FoodApp EKL_SELECTED4EKP_FROMWST7DETAILS = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.EKL_SELECTED4EKP_FROMWST7DETAILS);

        public static readonly ServerEventType4FoodApp EKL_SELECTED_FROMEKP4EKLDETAILS = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.EKL_SELECTED_FROMEKP4EKLDETAILS);
        
        /// <summary>
        /// The EKL0_SELECTED4EKP_* values differ only by source and are each a separate member.
        /// </summary>
        public static readonly ServerEventType4FoodApp EKL0_SELECTED4EKP_FROMEKL0RESULT = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.EKL0_SELECTED4EKP_FROMEKL0RESULT);

        public static readonly ServerEventType4FoodApp EKL0_SELECTED4EKP_FROMDASHBOARD = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.EKL0_SELECTED4EKP_FROMDASHBOARD);

        public static readonly ServerEventType4FoodApp EKL0_SELECTED4EKP_FROMWST7DETAILS = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.EKL0_SELECTED4EKP_FROMWST7DETAILS);

        public static readonly ServerEventType4FoodApp EKL0_DML = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.EKL0_DML);

        /// <summary>
        /// EKL0_REFRESH is distinct from EKL_REFRESH above.
        /// </summary>
        public static readonly ServerEventType4FoodApp EKL0_REFRESH = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.EKL0_REFRESH);

        public static readonly ServerEventType4FoodApp ABOLIST_REFRESH = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.ABOLIST_REFRESH);

        /// <summary>
        /// ABO_SYNCHRONIZE_FROMPRD4ABODETAILS follows the same *_SYNCHRONIZE_FROM* pattern as the
        /// WGR, EKL and BST forms.
        /// </summary>
        public static readonly ServerEventType4FoodApp ABO_SYNCHRONIZE_FROMPRD4ABODETAILS = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.ABO_SYNCHRONIZE_FROMPRD4ABODETAILS);
        
        public static readonly ServerEventType4FoodApp WST4MNCLIST_REFRESH = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.WST4MNCLIST_REFRESH);

        public static readonly ServerEventType4FoodApp BSP4MNCLIST_REFRESH = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.BSP4MNCLIST_REFRESH);

        /// <summary>
        /// The three names below keep their mixed-case spelling. Code that looks them up by enum
        /// member name has to match that spelling exactly.
        /// </summary>
        public static readonly ServerEventType4FoodApp WST4SearchLIST_REFRESH = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.WST4SearchLIST_REFRESH);
        public static readonly ServerEventType4FoodApp BrarivanReportLIST_REFRESH = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.BrarivanReportLIST_REFRESH);
        /// <summary>
        /// BrarivanReportHTML_REFRESH is separate from BrarivanReportLIST_REFRESH. In _eventValues
        /// it sits near the end, not next to the LIST value.
        /// </summary>
        public static readonly ServerEventType4FoodApp BrarivanReportHTML_REFRESH = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.BrarivanReportHTML_REFRESH);
        public static readonly ServerEventType4FoodApp BrandShopLIST_REFRESH = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.BrandShopLIST_REFRESH);

        /// <summary>
        /// EDITEKLLIST_REFRESH is declared among the list refresh values but appears after
        /// PRDX_COMPLAIN_COMPLETED in _eventValues.
        /// </summary>
        public static readonly ServerEventType4FoodApp EDITEKLLIST_REFRESH = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.EDITEKLLIST_REFRESH);

        
        public static readonly ServerEventType4FoodApp EKP_REFRESH = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.EKP_REFRESH);

        public static readonly ServerEventType4FoodApp EKP_SELECTED4WSTDETAILS = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.EKP_SELECTED4WSTDETAILS);

        /// <summary>
        /// EKP0_DML is declared before EKP_DML. In _eventValues, however, EKP_DML comes right after
        /// EKL_DML.
        /// </summary>
        public static readonly ServerEventType4FoodApp EKP0_DML = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.EKP0_DML);

        public static readonly ServerEventType4FoodApp EKP_DML = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.EKP_DML);
        
        /// <summary>
        /// EKP0_SELECTED4WSTDETAILS pairs with EKP_SELECTED4WSTDETAILS above as two distinct
        /// values.
        /// </summary>
        public static readonly ServerEventType4FoodApp EKP0_SELECTED4WSTDETAILS = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.EKP0_SELECTED4WSTDETAILS);

        /// <summary>
        /// The BST_* values from here through BST_INIT_SUBMIT are independent members.
        /// BST_INIT_SUBMIT is a separate value from BST_SUBMIT.
        /// </summary>
        public static readonly ServerEventType4FoodApp BST_SELECTED4BSP = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.BST_SELECTED4BSP);

        public static readonly ServerEventType4FoodApp BST_SUBMIT = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.BST_SUBMIT);

        public static readonly ServerEventType4FoodApp BST_DELETE = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.BST_DELETE);

        public static readonly ServerEventType4FoodApp BST_REMARK = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.BST_REMARK);

        /// <summary>
        /// In _eventValues, BST_LDATE comes after BST_INIT_SUBMIT, the reverse of the order
        /// declared here.
        /// </summary>
        public static readonly ServerEventType4FoodApp BST_LDATE = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.BST_LDATE);

        public static readonly ServerEventType4FoodApp BST_INIT_SUBMIT = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.BST_INIT_SUBMIT);

        public static readonly ServerEventType4FoodApp BSP_REFRESH = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.BSP_REFRESH);

        /// <summary>
        /// BSP_DML_REFRESHBSTONLY, BSP_DML and BSP_DML_QUICKORDER_PING are three different values.
        /// Code handling BSP_DML does not receive the other two.
        /// </summary>
        public static readonly ServerEventType4FoodApp BSP_DML_REFRESHBSTONLY = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.BSP_DML_REFRESHBSTONLY);

        public static readonly ServerEventType4FoodApp BSP_DML = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.BSP_DML);

        public static readonly ServerEventType4FoodApp BSP_DML_QUICKORDER_PING = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.BSP_DML_QUICKORDER_PING);

        public static readonly ServerEventType4FoodApp BSP_SELECTED4WSTDETAILS = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.BSP_SELECTED4WSTDETAILS);

        /// <summary>
        /// BST_SYNCHRONIZE_FROMBSP4BSTDETAILS and the next value are listed at the very end of
        /// _eventValues, just before PRD7_SEARCH.
        /// </summary>
        public static readonly ServerEventType4FoodApp BST_SYNCHRONIZE_FROMBSP4BSTDETAILS = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.BST_SYNCHRONIZE_FROMBSP4BSTDETAILS);

        public static readonly ServerEventType4FoodApp BST_SELECTED_FROMBSP4BSTDETAILS = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.BST_SELECTED_FROMBSP4BSTDETAILS);

        public static readonly ServerEventType4FoodApp WST7_SEARCH = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.WST7_SEARCH);

        /// <summary>
        /// WST7_SEARCH_0 is a separate value from WST7_SEARCH, not an alias for it.
        /// </summary>
        public static readonly ServerEventType4FoodApp WST7_SEARCH_0 = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.WST7_SEARCH_0);

        /// <summary>
        /// PRD7_SEARCH is declared between the WST7 search values but is the last element of
        /// _eventValues.
        /// </summary>
        public static readonly ServerEventType4FoodApp PRD7_SEARCH = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.PRD7_SEARCH);

        /// <summary>
        /// WST7_SEARCH_RESULT_PAGING is distinct from WST7_SEARCH_RESULT_INITIALIZATION further
        /// down.
        /// </summary>
        public static readonly ServerEventType4FoodApp WST7_SEARCH_RESULT_PAGING = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.WST7_SEARCH_RESULT_PAGING);

        public static readonly ServerEventType4FoodApp WST7_SELECTED = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.WST7_SELECTED);

        public static readonly ServerEventType4FoodApp WST7_R_PLB_INS = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.WST7_R_PLB_INS);

        public static readonly ServerEventType4FoodApp PRDABO_P_ABO_DML = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.PRDABO_P_ABO_DML);

        /// <summary>
        /// PRDABO_P_ABO_DML_ACKN is its own value. It is not the same as PRDABO_P_ABO_DML above,
        /// even though the names share a prefix.
        /// </summary>
        public static readonly ServerEventType4FoodApp PRDABO_P_ABO_DML_ACKN = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.PRDABO_P_ABO_DML_ACKN);

        /// <summary>
        /// ESP_DML_WITHINEKSDETAIL_FRAGMENT and ESA_DML_WITHINEKSDETAIL_FRAGMENT differ by one
        /// letter but wrap different enum members.
        /// </summary>
        public static readonly ServerEventType4FoodApp ESP_DML_WITHINEKSDETAIL_FRAGMENT = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.ESP_DML_WITHINEKSDETAIL_FRAGMENT);

        public static readonly ServerEventType4FoodApp ESA_DML_WITHINEKSDETAIL_FRAGMENT = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.ESA_DML_WITHINEKSDETAIL_FRAGMENT);


        /// <summary>
        /// The *_INITIALIZATION values through DASHBOARD_INITIALIZATION are each their own member.
        /// Their order in _eventValues matches the order here.
        /// </summary>
        public static readonly ServerEventType4FoodApp BSP_RESULT_LIST_INITIALIZATION = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.BSP_RESULT_LIST_INITIALIZATION);
        public static readonly ServerEventType4FoodApp BSP_COLDSTORE_LIST_INITIALIZATION = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.BSP_COLDSTORE_LIST_INITIALIZATION);
        public static readonly ServerEventType4FoodApp BSP_RESULT_SUBMIT_INITIALIZATION = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.BSP_RESULT_SUBMIT_INITIALIZATION);
        public static readonly ServerEventType4FoodApp BST_RESULT_LKD_INITIALIZATION = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.BST_RESULT_LKD_INITIALIZATION);
        public static readonly ServerEventType4FoodApp EKL_RESULT_INITIALIZATION = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.EKL_RESULT_INITIALIZATION);
        public static readonly ServerEventType4FoodApp EKL0_RESULT_INITIALIZATION = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.EKL0_RESULT_INITIALIZATION);
        public static readonly ServerEventType4FoodApp EKP_RESULT_INITIALIZATION = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.EKP_RESULT_INITIALIZATION);
        public static readonly ServerEventType4FoodApp EKP0_RESULT_INITIALIZATION = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.EKP0_RESULT_INITIALIZATION);
        public static readonly ServerEventType4FoodApp WST7_SEARCH_RESULT_INITIALIZATION = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.WST7_SEARCH_RESULT_INITIALIZATION);
        public static readonly ServerEventType4FoodApp WST7_SEARCH_INITIALIZATION = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.WST7_SEARCH_INITIALIZATION);
        public static readonly ServerEventType4FoodApp PRD_DETAILCOMMON_INITIALIZATION = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.PRD_DETAILCOMMON_INITIALIZATION);
        public static readonly ServerEventType4FoodApp PRD_DETAILINGREDIENTS_INITIALIZATION = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.PRD_DETAILINGREDIENTS_INITIALIZATION);
        public static readonly ServerEventType4FoodApp EKS_DETAIL_WSTROW_INITIALIZATION = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.EKS_DETAIL_WSTROW_INITIALIZATION);
        public static readonly ServerEventType4FoodApp EKS_DETAIL_ESPROW_INITIALIZATION = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.EKS_DETAIL_ESPROW_INITIALIZATION);
        /// <summary>
        /// DASHBOARD_INITIALIZATION is distinct from ACTIVITY_DASHBOARD_RESUME at the top.
        /// </summary>
        public static readonly ServerEventType4FoodApp DASHBOARD_INITIALIZATION = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.DASHBOARD_INITIALIZATION);

        /** \\en Service that is started for protocol completion on Backend side \\cn */
        public static readonly ServerEventType4FoodApp BSP4MNC_PROTOCOL_COMPLETED = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.BSP4MNC_PROTOCOL_COMPLETED);

        /** \\en Service that is started for prdx complaint uploads \\cn */
        public static readonly ServerEventType4FoodApp PRDX_COMPLAIN_COMPLETED = new ServerEventType4FoodApp(ServerEventType4FoodAppEnum.PRDX_COMPLAIN_COMPLETED);

        /// <summary>
        /// This initializer runs after every field above has been assigned, because static
        /// initializers run in source order. That is why it must stay below all the field
        /// declarations. Each field declared in this class is listed here once. The order is not
        /// the declaration order: for example, EKP_DML follows EKL_DML, and the LG* values,
        /// BrarivanReportHTML_REFRESH and PRD7_SEARCH come at the end. A new field does not show up
        /// in EventValues until it is added to this list as well.
        /// </summary>
        private static readonly ServerEventType4FoodApp[] _eventValues = new ServerEventType4FoodApp[] {
            ACTIVITY_START_RESUME
                    ,ACTIVITY_WST7SEARCH_RESUME
                    ,ACTIVITY_WST7SEARCHRESULT_RESUME
                    ,ACTIVITY_WST7DETAIL_RESUME
                    ,ACTIVITY_PRDDETAILCOMMON_RESUME
                    ,ACTIVITY_PRDDETAILINGREDIENTS_RESUME
                    ,ACTIVITY_LIFRESULT_RESUME
                    ,ACTIVITY_BSTRESULT_RESUME
                    ,ACTIVITY_BSPRESULT_RESUME
                    ,ACTIVITY_EKLRESULT_RESUME
                    ,ACTIVITY_EKL0RESULT_RESUME
                    ,ACTIVITY_EKPRESULT_RESUME
                    ,ACTIVITY_EKP0RESULT_RESUME
                    ,ACTIVITY_EKSDETAIL_RESUME
                    ,ACTIVITY_ABORESULT_RESUME
                    ,ACTIVITY_WST4WGRDETAIL_RESUME
                    ,ACTIVITY_DASHBOARD_RESUME
                    ,START_NEXT_ACTIVITY
                    ,CUSTOMER_SELLYORDER_LOGIN
                    ,CUSTOMER_SELLYORDER_LOGOUT
                    ,PRDX_SERVICE_WAKEUP
                    ,PRDX_SERVICE_PRDX_QUERY
                    ,PRDX_SERVICE_REMOVE_MAXDB_ENTRIES
                    ,ORDER_SERVICE_PLB_QUERY
                    ,ORDER_SERVICE_PLB_CLEAR_CACHE
                    ,ORDER_SERVICE_ELL_REFRESH
                    ,ORDER_SERVICE_BST_REFRESH
                    ,ORDER_SERVICE_WST7_SEARCH
                    ,ORDER_SERVICE_CLEAR_BSTCACHE
                    ,ORDER_SERVICE_CLEAR_ELLCACHE
                    ,ORDER_SERVICE_ABO_REFRESH
                    ,ORDER_SERVICE_CLEAR_ABOCACHE
                    ,ORDER_SERVICE_QUERY_ABOS4PRD
                    ,ORDER_SERVICE_CLEAR_ABOS4PRD
                    ,PRINS_SERVICE_PRD_QUERY
                    ,REPORT_SERVICE_WAKEUP
                    ,REPORT_SERVICE_QUERY_LKDS4LIF
                    ,REPORT_SERVICE_QUERY_ESPS4WST
                    ,REPORT_SERVICE_CLEAR_ESPS4WST
                    ,REPORT_SERVICE_QUERY_EKSSTATISTICS
                    ,REPORT_SERVICE_CLEAR_EKSSTATISTICS
                    ,REPORT_SERVICE_REFRESH_EKSSTATISTICS
                    ,REPORT_SERVICE_REFRESH_ABOSTATISTICS
                    ,REPORT_SERVICE_SET_AUTO_CREDENTIALS
                    ,REPORT_SERVICE_QUERY_ABOSTATISTICS
                    ,REPORT_SERVICE_CLEAR_ABOSTATISTICS
                    ,ELL_REFRESH
                    ,BST_REFRESH
                    ,ELLBST_REFRESH_COMBINED
                    ,ELL_SELECTED_FROMLIFRESULT
                    ,ELL_SELECTED_FROMLIFRESULT_AND_ELL_REFRESH
                    ,LKD_SELECTED_FROMLIFRESULT
                    ,LKD_SELECTED_FROMWST7DETAILS
                    ,ELL_SELECTED_FROMEKLRESULT
                    ,ELL_SELECTED_FROMEKLRESULT_AND_ELL_REFRESH
                    ,LKD_SELECTED_FROMWST4WGRDETAILS
                    ,LKD_SELECTED4EKL_FROMEKLRESULT
                    ,LKD_SELECTED_FROMEKP4EKLDETAILS
                    ,LKD_SELECTED_FROMBSP4BSTDETAILS
                    ,LKD_SELECTED_FROMEKP0PRSEUPDATED4EKL0DETAILS
                    ,ELL_SELECTED4EKL_FROMDASHBOARD
                    ,ELL_SELECTED4EKL_FROMDASHBOARD_AND_ELL_REFRESH
                    ,ELL_SELECTED4LST_FROMDASHBOARD
                    ,ELL_SELECTED4LST_FROMDASHBOARD_AND_ELL_REFRESH
                    ,ELL_SELECTED4BST_FROMDASHBOARD
                    ,ELL_SELECTED4BST_FROMDASHBOARD_AND_ELL_REFRESH
                    ,ELL_SELECTED_FROMBSPRESULT_AND_ELL_REFRESH
                    ,ELL_SELECTED_FROMWST4WGRDETAILS
                    ,ELL_SELECTED_FROMWST7DETAILS
                    ,ELL_SELECTED_FROMDASHBOARD_4EKP0PRSEUPDATED
                    ,ELL_SELECTED_FROMEKP0PRSEUPDATED4EKL0DETAILS
                    ,ELL_SELECTED_FROMEKP4EKLDETAILS
                    ,ELL_SELECTED_FROMBSP4BSTDETAILS
                    ,ELL_SELECTED_FROMBSPRESULT
                    ,LST_SELECTED_FROMWST4WGRDETAILS
                    ,LST_REFRESH
                    ,WGR_REFRESH
                    ,WGR_SELECTED_FROMWST4WGRDETAILS
                    ,WST4WGR_SEARCHED_FROMWST4WGRDETAILS
                    ,WST4WGR_REFRESH
                    ,WGR_SYNCHRONIZE_FROMWST4WGRDETAILS
                    ,EKL_SYNCHRONIZE_FROMWST7DETAILS
                    ,EKL_SYNCHRONIZE_FROMEKP4EKLDETAILS
                    ,EKL0_SYNCHRONIZE_FROMEKP0PRSEUPDATED4EKL0DETAILS
                    ,EKL_REFRESH
                    ,EKL_DML
                    ,EKP_DML
                    ,EKL_SELECTED4EKP
                    ,EKL_SELECTED4EKP_FROMWST7DETAILS
                    ,EKL_SELECTED_FROMEKP4EKLDETAILS
                    ,EKL0_SELECTED4EKP_FROMEKL0RESULT
                    ,EKL0_SELECTED4EKP_FROMDASHBOARD
                    ,EKL0_SELECTED4EKP_FROMWST7DETAILS
                    ,EKL0_DML
                    ,EKL0_REFRESH
                    ,ABOLIST_REFRESH
                    ,ABO_SYNCHRONIZE_FROMPRD4ABODETAILS
                    ,WST4MNCLIST_REFRESH
                    ,WST4SearchLIST_REFRESH
                    ,BrarivanReportLIST_REFRESH
                    ,BSP4MNCLIST_REFRESH
                    ,EKP_REFRESH
                    ,EKP_SELECTED4WSTDETAILS
                    ,EKP0_DML
                    ,EKP0_SELECTED4WSTDETAILS
                    ,BST_SELECTED4BSP
                    ,BST_SUBMIT
                    ,BST_DELETE
                    ,BST_REMARK
                    ,BST_INIT_SUBMIT
                    ,BST_LDATE
                    ,BSP_REFRESH
                    ,BSP_DML_REFRESHBSTONLY
                    ,BSP_DML
                    ,BSP_DML_QUICKORDER_PING
                    ,BSP_SELECTED4WSTDETAILS
                    ,WST7_SEARCH
                    ,WST7_SEARCH_0
                    ,WST7_SEARCH_RESULT_PAGING
                    ,WST7_SELECTED
                    ,WST7_R_PLB_INS
                    ,PRDABO_P_ABO_DML
                    ,PRDABO_P_ABO_DML_ACKN
                    ,ESP_DML_WITHINEKSDETAIL_FRAGMENT
                    ,ESA_DML_WITHINEKSDETAIL_FRAGMENT
                    ,BSP_RESULT_LIST_INITIALIZATION
                    ,BSP_COLDSTORE_LIST_INITIALIZATION
                    ,BSP_RESULT_SUBMIT_INITIALIZATION
                    ,BST_RESULT_LKD_INITIALIZATION
                    ,EKL_RESULT_INITIALIZATION
                    ,EKL0_RESULT_INITIALIZATION
                    ,EKP_RESULT_INITIALIZATION
                    ,EKP0_RESULT_INITIALIZATION
                    ,WST7_SEARCH_RESULT_INITIALIZATION
                    ,WST7_SEARCH_INITIALIZATION
                    ,PRD_DETAILCOMMON_INITIALIZATION
                    ,PRD_DETAILINGREDIENTS_INITIALIZATION
                    ,EKS_DETAIL_WSTROW_INITIALIZATION
                    ,EKS_DETAIL_ESPROW_INITIALIZATION
                    ,DASHBOARD_INITIALIZATION
                    ,BSP4MNC_PROTOCOL_COMPLETED
                    ,PRDX_COMPLAIN_COMPLETED
                    ,EDITEKLLIST_REFRESH
                    ,ELL_SELECTED_FROMLGP4LGBDETAILS
                    ,LKD_SELECTED_FROMLGP4LGBDETAILS
                    ,LGL_INITIALIZE
                    ,LGL_REFRESH
                    ,LGP_SEARCHED_FROMLGP4LGBDETAILS
                    ,LGP_DML
                    ,BrarivanReportHTML_REFRESH
                    ,BrandShopLIST_REFRESH
                    ,BST_SYNCHRONIZE_FROMBSP4BSTDETAILS
                    ,BST_SELECTED_FROMBSP4BSTDETAILS
                    ,PRD7_SEARCH
        };


        /// <summary>
        /// Exposes _eventValues so callers can go through every value defined in this class, in the
        /// array's own order rather than the declaration order.
        /// </summary>
        public static ServerEventType4FoodApp[] EventValues {
            get {
                // Returns the shared array itself, not a copy. Every caller gets the same array
                // object, and an element written through it by one caller is seen by all others.
                return _eventValues;
            }
        }

    }

}
