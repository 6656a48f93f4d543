using System.Linq;

using weldedex.brarivan.transfer;

using com.selriro.brarivan.cloud.beans;

namespace com.selriro.brarivan.cloud.model
{
    public enum ServerEventType4FoodAppEnum
    {
        //Activity Resume--Backend data refresh   
        ACTIVITY_START_RESUME ,
        ACTIVITY_WST7SEARCH_RESUME,
        ACTIVITY_WST7SEARCHRESULT_RESUME ,
        ACTIVITY_WST7DETAIL_RESUME ,
        ACTIVITY_PRDDETAILCOMMON_RESUME,
        ACTIVITY_PRDDETAILINGREDIENTS_RESUME ,
        ACTIVITY_LIFRESULT_RESUME ,
        ACTIVITY_BSTRESULT_RESUME,
        ACTIVITY_BSPRESULT_RESUME ,
        ACTIVITY_EKLRESULT_RESUME ,
        ACTIVITY_EKL0RESULT_RESUME,
        ACTIVITY_EKPRESULT_RESUME,
        ACTIVITY_EKP0RESULT_RESUME,
        ACTIVITY_EKSDETAIL_RESUME,
        ACTIVITY_ABORESULT_RESUME,
        ACTIVITY_WST4WGRDETAIL_RESUME,
        ACTIVITY_DASHBOARD_RESUME,
        
        
        //RE-USABLE EVENTS -- APPEVENTCENTER   
        START_NEXT_ACTIVITY ,
        
        //RE-USABLE EVENTS -- DASHBOARD   
        CUSTOMER_SELLYORDER_LOGIN ,
        CUSTOMER_SELLYORDER_LOGOUT ,
        
        // left Brarivan Order service.    
        PRDX_SERVICE_WAKEUP ,
        // Start PrdxService PrdxQuery   
        PRDX_SERVICE_PRDX_QUERY ,
        // Start PrdxService clearMaxDBCache   
        PRDX_SERVICE_REMOVE_MAXDB_ENTRIES ,
        // Start OrderService PLBQuery   
        ORDER_SERVICE_PLB_QUERY ,
        // Start TaskActivity clearCache   
        ORDER_SERVICE_PLB_CLEAR_CACHE ,
        // Start OrderService ELL Refresh   
        ORDER_SERVICE_ELL_REFRESH ,
        // Start OrderService BST Refresh   
        ORDER_SERVICE_BST_REFRESH ,
        // Start OrderService WST7Search   
        ORDER_SERVICE_WST7_SEARCH ,
        // Start OrderService clearCache BSTONLY  
        ORDER_SERVICE_CLEAR_BSTCACHE ,
        // Start OrderService clearCache ELL ONLY   
        ORDER_SERVICE_CLEAR_ELLCACHE ,
        // Start OrderService ABO Refresh   
        ORDER_SERVICE_ABO_REFRESH ,
        // Start TaskActivity to clearCache of ABOs only   
        ORDER_SERVICE_CLEAR_ABOCACHE ,
        // Start TaskActivity to query ABO topReco, PrdAwards and PrdFis data of given PROD Entity    
        ORDER_SERVICE_QUERY_ABOS4PRD ,
        // Start TaskActivity to clear ABO topReco, PrdAwards and PrdFis data of given PROD Entity   
        ORDER_SERVICE_CLEAR_ABOS4PRD ,
        // Start PrinsService PRD Query  
        PRINS_SERVICE_PRD_QUERY ,
        
        // Left Brarivan Report   
        REPORT_SERVICE_WAKEUP ,
        // Start OrderService LKD SEARCH FOR LIFRESULT   
        REPORT_SERVICE_QUERY_LKDS4LIF ,
        // Start ReportService ESP/EKS Query   
        REPORT_SERVICE_QUERY_ESPS4WST ,
        // Start TaskActivity to clearCache from ESPs4WST4xxx activity resume   
        REPORT_SERVICE_CLEAR_ESPS4WST ,
        // Start ReportService EKS4STX Query   
        REPORT_SERVICE_QUERY_EKSSTATISTICS ,
        
        // Start TaskActivity to clearCache from Tasks4xxx activity resume   
        REPORT_SERVICE_CLEAR_EKSSTATISTICS ,
        REPORT_SERVICE_REFRESH_EKSSTATISTICS ,
        REPORT_SERVICE_REFRESH_ABOSTATISTICS ,
        // Start TaskActivity to set automatic credentials only   
        REPORT_SERVICE_SET_AUTO_CREDENTIALS ,
        REPORT_SERVICE_QUERY_ABOSTATISTICS ,
        // Start TaskActivity to clearCache from Tasks4xxx activity resume   
        REPORT_SERVICE_CLEAR_ABOSTATISTICS ,
        // Start OrderService EntityPeriod Query PERSj
        REPORT_SERVICE_QUERY_PERIOD_ENTITIES ,
        // push service information to OrderService derivates  
        ELL_REFRESH ,
        // push service information to OrderService derivates   
        BST_REFRESH ,
        // push service information to OrderService derivates   
        ELLBST_REFRESH_COMBINED ,
        // pull service related events for addNew ELEMENT access  
        ELL_SELECTED_FROMLIFRESULT ,
        // pull service related events for addNew ELEMENT access REFRESH  
        ELL_SELECTED_FROMLIFRESULT_AND_ELL_REFRESH ,
        // select LKD for LKD4ELL  
        LKD_SELECTED_FROMLIFRESULT ,
        // select LKD for LKD4ELL  
        LKD_SELECTED_FROMWST7DETAILS ,
        // select ELL for EKP4ELL  
        ELL_SELECTED_FROMEKLRESULT ,
        // select ELL for EKP4ELL  
        ELL_SELECTED_FROMEKLRESULT_AND_ELL_REFRESH ,
        // select LKD for LKD4ELL  
        LKD_SELECTED_FROMWST4WGRDETAILS ,
        // select LKD for EKP4ELL  
        LKD_SELECTED4EKL_FROMEKLRESULT ,
        // select LKD for LKD4EKP  
        LKD_SELECTED_FROMEKP4EKLDETAILS ,
        // select LKD for EKP0PRSEUPDATED  
        LKD_SELECTED_FROMEKP0PRSEUPDATED4EKL0DETAILS ,
        // select LKD for BSP 
        LKD_SELECTED_FROMBSP4BSTDETAILS ,
        // refresh ELL for EKP4ELL  
        ELL_SELECTED4EKL_FROMDASHBOARD ,
        // refresh ELL for EKP4ELL on ELL structure refresh  
        ELL_SELECTED4EKL_FROMDASHBOARD_AND_ELL_REFRESH ,
        // refresh ELL for LST4ELL  
        ELL_SELECTED4LST_FROMDASHBOARD ,
        // refresh ELL for LST4ELL on ELL structure refresh  
        ELL_SELECTED4LST_FROMDASHBOARD_AND_ELL_REFRESH ,
        ELL_SELECTED4BST_FROMDASHBOARD ,
        ELL_SELECTED4BST_FROMDASHBOARD_AND_ELL_REFRESH ,
        // select ELL for BSP4ELL on ELL structure refresh  
        ELL_SELECTED_FROMBSPRESULT_AND_ELL_REFRESH ,
        // refresh ELL for WGR4ELL  
        ELL_SELECTED_FROMWST4WGRDETAILS ,
        // refresh ELL for WGR4EL7  
        ELL_SELECTED_FROMWST7DETAILS ,
        // refresh ELL for EKP4EKL  
        ELL_SELECTED_FROMEKP4EKLDETAILS ,
        // refresh ELL for EKP4EKLParsed  
        ELL_SELECTED_FROMEKP0PRSEUPDATED4EKL0DETAILS ,
        // refresh ELL for BSP  
        ELL_SELECTED_FROMBSPRESULT ,
        // refresh ELL for DSH4BSP  
        ELL_SELECTED_FROMBSP4BSTDETAILS ,
        ELL_SELECTED_FROMDASHBOARD_4EKP0PRSEUPDATED ,
        // refresh LST for WST7 Detail view  
        LST_SELECTED_FROMWST4WGRDETAILS ,
        // pull LSTCFG WGR
        LST_REFRESH ,
        // pull LSTCFG WGR
        WGR_REFRESH ,
        // SELECT WGR from wgrel7
        WGR_SELECTED_FROMWST4WGRDETAILS ,
        // SEARCH WST4WGR from wgrel7
        WST4WGR_SEARCHED_FROMWST4WGRDETAILS ,
        // refresh WST4WGR
        WST4WGR_REFRESH ,
        WGR_SYNCHRONIZE_FROMWST4WGRDETAILS ,
        // EKL SYNCHRONIZATION BEHAVIOUR
        // EKL/EKP
        // from WST7DETAILS  
        EKL_SYNCHRONIZE_FROMWST7DETAILS ,
        // from EKP4EKLDETAILS  
        EKL_SYNCHRONIZE_FROMEKP4EKLDETAILS ,
        // from EKP0PRSEUPDATED4EKL0DETAILS
        EKL0_SYNCHRONIZE_FROMEKP0PRSEUPDATED4EKL0DETAILS ,
        // references from LGP   
        // select ELL for EKP4ELL  
        ELL_SELECTED_FROMLGP4LGBDETAILS ,
        // select EKP4ELL for EKP4ELL  
        LKD_SELECTED_FROMLGP4LGBDETAILS ,
        // initialize LGL active account languages  
        LGL_INITIALIZE ,
        // refresh LGL active account languages  
        LGL_REFRESH ,
        // dml LGP   
        LGP_DML ,
        // search LGP  for LGP4LGLDETAILS 
        LGP_SEARCHED_FROMLGP4LGBDETAILS ,
        // Refresh Editable EKL list 
        EKL_REFRESH,
        // Dml for the current EKL status
        EKL_DML,
        // Open EKL native screen to update results from EKP4ELL screen
        EKL_SELECTED4EKP,
        EKL_SELECTED4EKP_FROMWST7DETAILS,
        EKL_SELECTED_FROMEKP4EKLDETAILS,
        // Open EKL0 native screen to update results from EKP0PRSEUPDATED4EKL0 screen
        EKL0_SELECTED4EKP_FROMEKL0RESULT,
        EKL0_SELECTED4EKP_FROMDASHBOARD,
        EKL0_SELECTED4EKP_FROMWST7DETAILS,
        // Synchronization of EKL0 wigh WST
        EKL0_DML,
        EKL0_REFRESH,

        // refresh ABOLIST
        ABOLIST_REFRESH ,
        // selected ABO4xxx    
        ABO_SYNCHRONIZE_FROMPRD4ABODETAILS ,
        WST4MNCLIST_REFRESH ,
        // refresh BSPLIST  
        BSP4MNCLIST_REFRESH ,
        // refresh WSTLIST  
        WST4SearchLIST_REFRESH ,
        // refresh Brarivan report   
        BrarivanReportLIST_REFRESH ,
        // refresh Brarivan report 
        BrarivanReportHTML_REFRESH ,
        // BrandShop list refresh   
        BrandShopLIST_REFRESH ,
        // prd search 
        PRD7_SEARCH ,
        // EKP SYNCHRONIZATION BEHAVIOUR
        // refresh EPKLIST (USED FOR EKP0 and EKP venues)
        EKP_REFRESH ,
        // refresh WSTLIST in WST4* venues
        EKP_SELECTED4WSTDETAILS ,
        // Do EKP0 dml
        EKP0_DML ,
        // Do EKP dml
        EKP_DML ,
        // refresh WSTLIST in WST7DETAILS venue
        EKP0_SELECTED4WSTDETAILS ,
        // BST SYNCHRONIZATION BEHAVIOUR
        // refresh BST and BSP list at WST7DETAILS venue
        BST_SELECTED4BSP ,
        // submit bst 
        BST_SUBMIT ,
        // delete bst
        BST_DELETE ,
        // remark bst
        BST_REMARK ,
        // how long stay in cold store
        BST_LDATE ,
        // initial submit 
        BST_INIT_SUBMIT ,
        // refresh BSP at WST7DETAILS venue
        BSP_REFRESH ,
        // refresh BSP at WST7DETAILS venue
        BSP_DML_REFRESHBSTONLY ,
        // bsp submit bsp/bst 
        BSP_DML ,
        // bsp submit bspreport4quickorder 
        BSP_DML_QUICKORDER_PING ,
        // refresh WSTLIST at WST7DETAILS venue
        BSP_SELECTED4WSTDETAILS ,
        // synchronize bsp from bst4bsp
        BST_SYNCHRONIZE_FROMBSP4BSTDETAILS ,
        // Opens BST4 Activity after selection from BSP4xxx Details view
        BST_SELECTED_FROMBSP4BSTDETAILS ,
        // WST7 SEARCH BEHAVIOUR
        WST7_SEARCH ,
        WST7_SEARCH_0 ,
        WST7_SEARCH_RESULT_PAGING ,
        WST7_SELECTED ,
        WST7_R_PLB_INS ,
        // ABO related SYNCHRONIZATION BEHAVIOUR
        PRDABO_P_ABO_DML ,
        PRDABO_P_ABO_DML_ACKN ,
        ESP_DML_WITHINEKSDETAIL_FRAGMENT ,
        ESA_DML_WITHINEKSDETAIL_FRAGMENT ,
        BSP_RESULT_LIST_INITIALIZATION ,
        BSP_COLDSTORE_LIST_INITIALIZATION ,
        BSP_RESULT_SUBMIT_INITIALIZATION ,
        BST_RESULT_LKD_INITIALIZATION ,
        EKL_RESULT_INITIALIZATION ,
        EKL0_RESULT_INITIALIZATION ,
        EKP_RESULT_INITIALIZATION ,
        EKP0_RESULT_INITIALIZATION ,
        WST7_SEARCH_RESULT_INITIALIZATION ,
        WST7_SEARCH_INITIALIZATION ,
        PRD_DETAILCOMMON_INITIALIZATION ,
        PRD_DETAILINGREDIENTS_INITIALIZATION ,
        EKS_DETAIL_WSTROW_INITIALIZATION ,
        EKS_DETAIL_ESPROW_INITIALIZATION ,
        DASHBOARD_INITIALIZATION ,
        // PRDX BEHAVIOURS 
        BSP4MNC_PROTOCOL_COMPLETED ,
        PRDX_COMPLAIN_COMPLETED ,
        // EDITING EKLLIST BEHAVIOURS 
        EDITEKLLIST_REFRESH,
        EKL_SELECT4DEDICATED_SUPPLIER,
        
    }



    
}
