/*
 * Configures the client at startup from stored preferences: the HTTP connector's host, headers,
 * screen size and device identifiers. It then builds the presentation model and, in the main
 * process, sets up event handling, statistics observers, an alarm and a screen-scaled theme.
 * doLogin, doLoginGuest and auto-login all end in doLogin0, which sends one composite
 * logout-plus-login server event with a device diagnostics string. executeRequest gates every
 * request: without credentials it first runs a pre-access call whose PreAccessConsumer decides
 * whether to send the data request, trigger a login, or finish the event unsuccessfully, while
 * actual dispatch is deferred through invokeLater to executeRequest1. Progress-pane hiding and
 * loading-screen starts run in background runnables that share lock-protected one-element arrays
 * for timestamps and flags.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;



using com.selriro.brarivan.gui.helper;
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.model;
using com.selriro.brarivan.cloud.receiver;
using com.selriro.brarivan.cloud.service;
using com.selriro.brarivan.app.common;
using com.selriro.brarivan.app.model;
using com.selriro.brarivan.app.transfer;
using weldedex.brarivan.transfer;
using weldedex.brarivan.toolkit;
using com.selriro.brarivan.j2pcl.lang;
using com.selriro.brarivan.j2pcl.util;
using android.content;
using android.graphics;
using android.os;
using android.preference;
using android.util;
using android.view;
using android.widget;
using android.app;
using android.text;
using android.graphics.drawable;

namespace com.selriro.brarivan.cloud.app
{
/// <summary>
/// Subclasses supply process and thread ids, the distribution channel, random numbers, UI-thread
/// execution and optional statistics observers.
/// </summary>
public abstract class FoodApp : BrarivanApp<FoodAppPresentationModel>
{

    /// <summary>
    /// Computed once in adaptTheme() from the icon dimension; until then it stays 1.0, which
    /// selects the base theme.
    /// </summary>
    private float screenRatio = 1.0F;

    /// <summary>
    /// Written only by the Theme setter and read by fixIconDimensions, so icon sizes follow
    /// whichever scaled style is active.
    /// </summary>
    private float themeFactor = 1.0F;

    /// <summary>
    /// A one-element array serves both as the lock object and as the mutable holder for the time in
    /// ms of the last successful pre-access login; 0 makes PreProcessingRequired true.
    /// </summary>
    private readonly long[] lastPreprocessStmp = new long[1];

    /// <summary>
    /// Time in ms of the last server dispatch or credential clear, compared by
    /// SwitchToStartRecommended.
    /// </summary>
    private readonly long[] lastExecuteServerStmp = new long[1];



    /// <summary>
    /// Fallback order host when the pref_codebase_sellyorder_101 preference is absent, both in
    /// onCreate and in the OrderHost getter.
    /// </summary>
    public const string CODEBASE_ORDER = "https://srv4.orderhost.example:443";

   /// <summary>
   /// Returned by ReportHost and cached into the presentation model when the model has no report
   /// host yet.
   /// </summary>
   public const string CODEBASE_REPORT = "https://srv8.reporthost.example:443";

   /// <summary>
   /// Returned by PrinsHost and cached into the presentation model when the model has none.
   /// </summary>
   public const string CODEBASE_PRINS = "http://srv1.cataloghost.example:80";



    /// <summary>
    /// Its monitor also guards nextProgressOff, so the progress flag and the off deadline change
    /// together.
    /// </summary>
    private readonly bool[] currentProgressState = new bool[1];

    /// <summary>
    /// Time in ms before which ProgressOffTask must not hide the progress pane; every toggle pushes
    /// it forward.
    /// </summary>
    private readonly long[] nextProgressOff = new long[1];
  



    /// <summary>
    /// Read from AUTOLOGINSET in onCreate and overwritten by each doLogin call.
    /// </summary>
    private bool isAutoLogin;

    /// <summary>
    /// Returned by LoginUsr; doLogin stores it untrimmed while the persisted display preference is
    /// trimmed.
    /// </summary>
    private string usrLogin4Display;

    private FoodAppServices services;

    public abstract int getCurrentProcessID();

    public abstract int getCurrentThreadID();

    public abstract FoodAppDistributionChannel getMSDistributionChannel();

    public abstract int getNextRandom(int maxval);

  

  

    private ImageLoader imageLoader;

    /// <summary>
    /// Non-null while a ProgressOffTask is pending, so toggleProgress0 never starts a second one.
    /// </summary>
    private Runnable progressOffTask;

    /// <summary>
    /// Non-null while an AsyncStartTask is draining startVector; only that task clears it, under
    /// the startVector lock.
    /// </summary>
    private AsyncStartTask waitForStartTask;
  
    private const string LOGTAG = "FoodApp";

    private const int XML_PREFS = 2131034112;

    private const int DIMEN_ICON_SIZE = 2131427328;

    /// <summary>
    /// The three scaled styles map to themeFactor 1.0, 1.5 and 2.0 in the Theme setter; the tablet
    /// style is only produced by translateTheme4TabletMode.
    /// </summary>
    private const int STYLE_FOODAPPTHEME = 2131230726;

    private const int STYLE_FOODAPPTHEME_X15 = 2131230727;

    private const int STYLE_FOODAPPTHEME_X20 = 2131230728;

    private const int STYLE_FOODAPP_TABLET_THEME = 2131230729;

    public abstract void RunOnUIThread(Runnable[] runnables);

    /// <summary>
    /// base.onCreate runs first; if a presentation model already exists, the rest is skipped, so
    /// setup happens at most once per instance.
    /// </summary>
    public override void onCreate()
    {
        base.onCreate();
        if (presentationModel != null)
        {
            return ;
        }
        try
        {
            // With readAgain false, defaults from the XML are only written for keys that were
            // never set, so user choices survive.
            PreferenceManager.setDefaultValues(this, XML_PREFS, false);
            SharedPreferences prefs = PreferenceManager.getDefaultSharedPreferences(this);
            string codebase = prefs.getString("pref_codebase_sellyorder_101", CODEBASE_ORDER);
            string appname = FoodAppUtils.getAppNameByPID(this);
            // An empty or null process name counts as not the main process.
            bool mainApp = !TextUtils.isEmpty(appname) && appname.EndsWith(":BrarivanFoodCloudApp", StringComparison.Ordinal);
            // A changed host also resets ServletWriter.brarivanExecute, which doLogout resets as
            // well.
            if (!codebase.Equals(ServletWriter.defaultHost))
            {
                ServletWriter.defaultHost = codebase;
                ServletWriter.brarivanExecute = null;
            }
          
        
            // Must come before the PresentationModel accesses below, which read preferences
            // through the model.
            presentationModel = new FoodAppPresentationModel(this, mainApp);
            // Comparing against the literal keeps a missing preference at false instead of
            // throwing.
            isAutoLogin = "true".Equals(getPreference(AUTOLOGINSET));
            usrLogin4Display = getPreference("i.foodapp.login.4.display");
            PresentationModel.LimitedSearchOnly = prefs.getBoolean("pref_Search_WSTX4AS_C_ELLOnly", false);
            PresentationModel.PrinsSearchIncluded = prefs.getBoolean("pref_Search_PRD_PRINS_Too", true);
            PresentationModel.WST7SearchIncluded = prefs.getBoolean("pref_Search_WST7_Too", true);
            PresentationModel.WST7TabletMode = prefs.getBoolean("pref_WST7TabletMode", true);
            ServletWriter.userAgent = FoodAppConstant.WIN8USERAGENT;
            ServletWriter.defContentType = "application/json";
            ServletWriter.defAccept = "application/json";
            ServerConnector.jvm = SystemX.getProperty("java.vm.version");
            ServerConnector.ProgressHandler = this;
            // Only the main process copies the configured codebase into the model's order host.
            if (mainApp && !codebase.Equals(OrderHost))
            {
                OrderHost = codebase;
            }
            // Each optional step has its own try, so a failure here does not skip the identifier,
            // monitor or theme setup that follows.
            try
            {
                DisplayMetrics displayMetrics = Resources.DisplayMetrics;
                ServletWriter.appletScreenSize = "width=" + ConvertX.ToString(displayMetrics.widthPixels) + ",height=" + ConvertX.ToString(displayMetrics.heightPixels);
            }
            catch (Exception t)
            {
                handleException(t);
            }
            try
            {
                // Loaded only when either identifier is missing; doLogin0 repeats the same check
                // before each login.
                if (ServletWriter.ucid == null || ServletWriter.ucid64 == null)
                {
                    ServletWriter.ucid = getPreference(UCID);
                    ServletWriter.ucid64 = getPreference(UCID64);
                }
            }
            catch (Exception t)
            {
                handleException(t);
            }
            try
            {
                // The stored factor is the default when the preference string is absent;
                // adaptMonitorIntervalFactor keeps only 1, 2 or 4 (e.g. "3" becomes 1) and stores
                // it without refreshing the monitor service; a non-numeric string throws into the
                // catch.
                long factor = PresentationModel.getPrefLong("foodapp.monitor.refresh.factor", 1);
                adaptMonitorIntervalFactor(int.Parse(prefs.getString("pref_MonitorIntervalFactor_132", ConvertX.ToString(factor))), false);
            }
            catch (Exception t)
            {
                handleException(t);
            }
            // Unlike the next block, an empty process name also gets server event handling here.
            if (TextUtils.isEmpty(appname) || appname.EndsWith(":BrarivanFoodCloudApp", StringComparison.Ordinal))
            {
              
                PresentationModel.initServerEventHandling();
            }
            if (!TextUtils.isEmpty(appname) && appname.EndsWith(":BrarivanFoodCloudApp", StringComparison.Ordinal))
            {
              
                // The device UUID is generated once and persisted; if the generator yields null
                // nothing is stored and the next start tries again.
                string uuid = PresentationModel.getPrefString("foodapp.uuid.device", null);
                if (uuid == null)
                {
                    uuid = FoodAppUtils.UniquePseudoID;
                    if (uuid != null)
                    {
                        PresentationModel.putPrefString("foodapp.uuid.device", uuid);
                    }
                }
              
                // The casts only run when a subclass overrides the is...Observer method to return
                // true, so such a subclass must implement the matching observer interface.
                PresentationModel.initEKSStatisticsHandling(isEKSStatisticsObserver()?(EKSStatisticsObserver) this:null);
                PresentationModel.initABOStatisticsHandling(isABOStatisticsObserver()?(ABOStatisticsObserver) this:null);
                PresentationModel.initLKDRefreshHandling(new LKDObserverI2N(this));
              
                setAlarm();
            }
            else if (Services.MonitorServiceProcess)
            {
              
                // Monitor-service processes still get statistics handling, but with no observer
                // attached.
                PresentationModel.initEKSStatisticsHandling(null);
                PresentationModel.initABOStatisticsHandling(null);
            }
            if (mainApp)
            {
                adaptTheme();
            }
        }
        catch (Exception t)
        {
            handleException(t);
        }
    }

    /// <summary>
    /// Forwards LKD change notifications to the EKP0 search model and routes any exception to the
    /// parent's handleException.
    /// </summary>
    private class LKDObserverI2N : LKDObserver
    {
        public LKDObserverI2N(FoodApp parent)
        {
            InitBlock(parent);
        }
        private void  InitBlock(FoodApp parent)
        {
            this.parent = parent;
        }
        private FoodApp parent;

        public virtual void  onNotifyLKDChanged()
        {
            try
            {
                parent.PresentationModel.EKP0SearchModel.notifyDataHasChanged();
            }
         
            catch (Exception t)
            {
                parent.handleException(t);
            }
        }
    }

    private class ABORefreshObserverI2N : ABORefreshObserver
    {
        public ABORefreshObserverI2N(FoodApp parent)
        {
            InitBlock(parent);
        }
        private void  InitBlock(FoodApp parent)
        {
            this.parent = parent;
        }
        private FoodApp parent;

        public virtual void  onNotifyABOChanged()
        {
            try
            {
            }


            catch (Exception t)
            {
                parent.handleException(t);
            }
        }
    }

    protected FoodApp()
    {
    }

    /// <summary>
    /// A stored user override of 100, 150 or 200 wins; any other value, including the default 0,
    /// falls back to the ratio, e.g. override 0 and ratio 1.7 select the X15 style.
    /// </summary>
    private  void  adaptTheme()
    {
        float iconSize = Resources.getDimension(DIMEN_ICON_SIZE);
        screenRatio = FoodAppUtils.calculateScreenRatio(this, iconSize, 17.0F);
        long usrOverwriteAppThemeOption = PresentationModel.getPrefLong("i.foodapp.app.theme.usr", 0);
        switch ((int) usrOverwriteAppThemeOption)
        {
            case 100 :
            case 150 :
            case 200 :
                adaptTheme((int) usrOverwriteAppThemeOption);
                return ;

            default : 
                break;
            
        }
        adaptTheme(screenRatio);
    }

    /// <summary>
    /// Without a current activity the call is dropped. On success it continues to the pending next
    /// intent or the dashboard; on failure it opens LoginActivity2 with no history.
    /// </summary>
    public override void  onUsrAccess(bool loginState, bool exceeded, string usr, string footnote, string baseline)
    {
        Activity currActivity = (Activity) CurrentActivity;
        if (currActivity == null)
        {
            return ;
        }
        Intent loginIntent;
        if (loginState)
        {
            Intent next = NextIntent;
            if (next == null)
            {
                next = new Intent(currActivity, typeof(DashboardActivity));
                next.addFlags(Intent.FLAG_ACTIVITY_CLEAR_TOP);
            }
            UserCredentials credentials = UserCredentials;
            if (credentials != null)
            {
                // The report credentials reuse the same user and password with ReportHost;
                // preferences and the monitor service are only updated when these differ from the
                // model's current report credentials.
                UserCredentials pandaCred = new UserCredentials(credentials.usr, credentials.pwd, true, ReportHost);
                if (!pandaCred.Equals(PresentationModel.ReportCredentials))
                {
                  
                    putPreference(ReportService.AUTOLOGINSET4REPORT, "true");
                    putPreference(ReportService.AUTOLOGINUSR4REPORT, !TextUtils.isEmpty(credentials.usr)?credentials.usr:"");
                    putPreference(ReportService.AUTOLOGINPWD4REPORT, !TextUtils.isEmpty(credentials.pwd)?credentials.pwd:"");
                    putPreference(ReportService.AUTOLOGINHOST4REPORT, ReportHost);
                    PresentationModel.ReportCredentials = pandaCred;
                    Services.refreshMonitorService4Report(pandaCred);
                }
            }
            // UUID-Login
            if (credentials != null)
            {
                // User and password are kept for UUID login only when a device UUID exists and
                // UUID login was enabled, which doLoginGuest does and doLogin undoes.
                if (presentationModel.getPrefString("foodapp.uuid.device", null) != null && "true".Equals(presentationModel.getPrefString("i.foodapp.uuid.login.enabled", null)))
                {
                  
                    putPreference("i.foodapp.uuid.login.usr", !TextUtils.isEmpty(credentials.usr)?credentials.usr:"");
                    putPreference("i.foodapp.uuid.login.pwd", !TextUtils.isEmpty(credentials.pwd)?credentials.pwd:"");
                }
            }
            string srcClassName = currActivity.ComponentName.ClassName;
            string dstClassName = next.resolveActivity(PackageManager).ClassName;
            // When the next intent targets the activity class already shown, CLEAR_TOP brings the
            // existing instance forward instead of stacking a duplicate.
            if (!TextUtils.isEmpty(srcClassName) && !TextUtils.isEmpty(dstClassName) && srcClassName.Equals(dstClassName))
            {
                next.addFlags(Intent.FLAG_ACTIVITY_CLEAR_TOP);
            }
            next.putExtra("activity.resume.refresh", false);
            // The same intent is passed both as the switch-to and the peek intent of the loading
            // screen.
            startLoadingScreen(currActivity, next, false, next);
          
        }
        else
        {
            loginIntent = new Intent(currActivity, typeof(LoginActivity2));
            loginIntent.addFlags(Intent.FLAG_ACTIVITY_NO_HISTORY | Intent.FLAG_ACTIVITY_CLEAR_TOP);
            // Tells the login screen whether the server reported too many trials.
            loginIntent.putExtra("activity.login2.login.trials.exceeded", exceeded);
            startLoadingScreen(currActivity, loginIntent, false, loginIntent);
        }
    }

    /// <summary>
    /// Created lazily on first access with the application context and a placeholder image address;
    /// there is no locking around the creation.
    /// </summary>
    public virtual ImageLoader ImageLoader
    {
        get
        {
            if (imageLoader == null)
            {
                imageLoader = new ImageLoader(ApplicationContext, "https://home.orderhost.example/images/apps/css/Platzhalter_Artikelsuche.png");
            }
            return imageLoader;
        }
    }

    public override bool AutoLoginChecked
    {
        get
        {
            return true;
        }
    }

    public override string LoginUsr
    {
        get
        {
            return usrLogin4Display;
        }
    }

    /// <summary>
    /// Builds a diagnostics string with three CRLF-separated lines of semicolon-separated fields:
    /// VM/OS data and UUID, app name, version and channel, then counters, DB status and theme
    /// values. Zero counters become empty fields. It then clears the credentials and sends one
    /// event that logs out, sends the environment and logs in.
    /// </summary>
    private void  doLogin0(string usr, string pwd, bool encrypted)
    {
        string strCPU = null;
        string uuid = presentationModel.getPrefString("foodapp.uuid.device", null);
        bool uuidLoginEnabled = uuid != null && "true".Equals(presentationModel.getPrefString("i.foodapp.uuid.login.enabled", null));
        string uuidLoginUsr = presentationModel.getPrefString("i.foodapp.uuid.login.usr", null);
        string uuidLoginPwd = presentationModel.getPrefString("i.foodapp.uuid.login.pwd", null);
        string appname = FoodAppUtils.getAppNameByPID(this);
        int appvercode = FoodAppUtils.getVersionCode(this);
        string appvername = FoodAppUtils.getVersionName(this);
        string distributionChannel = ConvertX.ToString(FoodAppUtils.getDistributionChannel(this));
        long submittedBarcodeScanResultCount = presentationModel.getPrefLong("i.device.submitted.bst.count", 0);
        long wstprseDisplayCount = presentationModel.getPrefLong("i.foodapp.ekp0.show.wstprse.count", 0);
        string statsprddb = presentationModel.PRDXDBStatisticsStatusMsg;
        android.util.DisplayMetrics displayMetrics = Resources.DisplayMetrics;
        android.graphics.Point screenDim = new android.graphics.Point(displayMetrics.widthPixels, displayMetrics.heightPixels);
        // If building the string fails, strCPU stays null and the login is still sent.
        try
        {
            strCPU = SystemX.getProperty("java.vendor") + "; " + SystemX.getProperty("java.vendor.url") + "; " + SystemX.getProperty("java.version") + "; " + SystemX.getProperty("java.vm.version") + "; " + SystemX.getProperty("os.arch") + "; " + SystemX.getProperty("os.name") + "; " + SystemX.getProperty("os.version") + "; " + (uuid != null?uuid:"") + ";\r\n" + (appname != null?appname:"") + "; " + ConvertX.ToString(appvercode) + "; " + (appvername != null?appvername:"") + "; " + (distributionChannel != null?distributionChannel:"") + ";\r\n" + (submittedBarcodeScanResultCount != 0?"i.device.submitted.bst.count=" + ConvertX.ToString(submittedBarcodeScanResultCount):"") + "; " + (wstprseDisplayCount != 0?"i.foodapp.ekp0.show.wstprse.count=" + ConvertX.ToString(wstprseDisplayCount):"") + "; " + (statsprddb != null?statsprddb:"") + ";\r\nthemeFactor: " + ConvertX.ToString(themeFactor) + "; screenRatio: " + ConvertX.ToString(screenRatio) + "; screen: " + ConvertX.ToString(screenDim) + "; tabletMode: " + ConvertX.ToString(presentationModel.isWST7TabletMode(System.Math.Max(screenDim.x, screenDim.y))) + "; ";
        }
        catch (Exception t)
        {
            handleException(t);
        }
        string eventProperty = "BAT4BSK_SET_BAT_T_ORDER";
        if (ServletWriter.ucid == null || ServletWriter.ucid64 == null)
        {
            ServletWriter.ucid = getPreference(UCID);
            ServletWriter.ucid64 = getPreference(UCID64);
        }
        // This zeroes LastPreprocessStmp and stamps LastExecuteServerStmp before the new login
        // goes out.
        clearUserCredentials();
      
        // LOGOUT comes first in the same event. The password property is named ENCRYPTEDPWD or
        // PASSWORD depending on encrypted, and the three UUID fields are null unless UUID login is
        // enabled.
        executeRequest(new DefaultServerEvent(new Property[]{new Property("CUSTOMER_SELLYORDER", "LOGOUT"), new Property("ENVIRONMENT", "ENV_PRELOAD4CTX", new string[]{"1", "", "", "", "", "100", strCPU, "", ServletWriter.ucid}), new Property("E_BSK_TV", eventProperty), new Property("SORTIMENT", "PSW_SWITCH", true), new Property("CUSTOMER_SELLYORDER", "LOGIN", new Property[]{new Property("CUSTOMER_SELLYORDER", "USERNAME", usr), new Property("CUSTOMER_SELLYORDER", encrypted?"ENCRYPTEDPWD":"PASSWORD", pwd), new Property("CUSTOMER_SELLYORDER", "UUID_SERIAL", uuidLoginEnabled?uuid:null), new Property("CUSTOMER_SELLYORDER", "UUID_USR", uuidLoginEnabled?uuidLoginUsr:null), new Property("CUSTOMER_SELLYORDER", "UUID_PWD", uuidLoginEnabled?uuidLoginPwd:null)}), new Property("_WSTXX", "WSTXROW_E_BSK_TV_PING")}
                                , ServerEventType4FoodAppConst.CUSTOMER_SELLYORDER_LOGIN));
    }

    /// <summary>
    /// Returns false without sending anything when the stored auto-login data is unusable; the
    /// stored password is always sent as encrypted.
    /// </summary>
    private bool doAutoLogin()
    {
        if (!canAutoLogin())
        {
            return false;
        }
        string usr = getPreference(AUTOLOGINUSR);
        string pwd = getPreference(AUTOLOGINPWD);
        doLogin0(usr, pwd, true);
        return true;
    }

    public bool canAutoLogin()
    {
        // Locks on the AUTOLOGINSET key object so concurrent checks are serialized.
        lock (AUTOLOGINSET)
        {
            return _canAutoLogin();
        }
    }

    /// <summary>
    /// All three conditions are required: the flag must be exactly "true", and user or password
    /// that are null or only whitespace count as missing.
    /// </summary>
    private bool _canAutoLogin()
    {
        if (!"true".Equals(getPreference(AUTOLOGINSET)))
        {
            return false;
        }
        string usr = getPreference(AUTOLOGINUSR);
        string pwd = getPreference(AUTOLOGINPWD);
        if (usr == null || usr.Trim().Length <= 0)
        {
            return false;
        }
        if (pwd == null || pwd.Trim().Length <= 0)
        {
            return false;
        }
        return true;
    }

    public override void  doLogin(string usr, string pwd, bool autoLogin)
    {
        // A password given here is sent as plain PASSWORD, not ENCRYPTEDPWD.
        doLogin(usr, pwd, autoLogin, false);
    }

    /// <summary>
    /// Resets the model and clears the UUID-login and guest flags, so a named login neither uses
    /// nor keeps guest state; the display name is persisted trimmed and shown by name.
    /// </summary>
    public  void  doLogin(string usr, string pwd, bool autoLogin, bool encrypted)
    {
        presentationModel.reset();
        removePreference("i.foodapp.uuid.login.enabled");
        putPreference("i.foodapp.login.4.display", !TextUtils.isEmpty(usr)?usr.Trim():"");
        putPreference("i.foodapp.per.name.display.enabled", "true");
        removePreference("i.foodapp.login.guest.access");
        removePreference("i.foodapp.per.name.display.previous");
        isAutoLogin = autoLogin;
        usrLogin4Display = usr;
        doLogin0(usr, pwd, encrypted);
    }

    /// <summary>
    /// Enables UUID login and hides the personal name, then logs in with null user and password, so
    /// only the UUID fields, when a device UUID exists, identify the device.
    /// </summary>
    public override void  doLoginGuest()
    {
        presentationModel.reset();
        putPreference("i.foodapp.uuid.login.enabled", "true");
        putPreference("i.foodapp.per.name.display.enabled", "false");
        putPreference("i.foodapp.login.guest.access", "true");
        removePreference("i.foodapp.per.name.display.previous");
        doLogin0(null, null, false);
    }

    /// <summary>
    /// The local session is dropped before the logout event is sent. Removing the stored auto-login
    /// password makes canAutoLogin return false until a new password is stored.
    /// </summary>
    public override void  doLogout()
    {
        clearUserCredentials();
        ServletWriter.sessionId = null;
        ServletWriter.brarivanExecute = null;
        try
        {
            removePreference("i.foodapp.uuid.login.enabled");
            removePreference("i.foodapp.per.name.display.previous");
            if (getPreference(AUTOLOGINPWD) != null)
            {
                removePreference(AUTOLOGINPWD);
            }
            executeRequest(new DefaultServerEvent((new Property[]{new Property("CUSTOMER_SELLYORDER", "LOGOUT")})
                    , ServerEventType4FoodAppConst.CUSTOMER_SELLYORDER_LOGOUT));
        }

        catch (Exception t)
        {
            handleException(t);
        }
    }

    /// <summary>
    /// Requests go through pre-access only when no credentials are held. START_NEXT_ACTIVITY never
    /// reaches the server and is handled as successful access. With NullCredentialsEnabled and no
    /// possible auto-login, requests are sent without logging in.
    /// </summary>
    public override void  executeRequest(ServerEvent aServerEvent, bool showprogress)
    {
        bool preprocess = UserCredentials == null;
        bool startnext = aServerEvent.EventType == ServerEventType4FoodAppConst.START_NEXT_ACTIVITY;
        if (preprocess)
        {
            if (PresentationModel.NullCredentialsEnabled && !canAutoLogin())
            {
                if (startnext)
                {
                    onUsrAccess(true, false, null, null, null);
                    return ;
                }
                executeRequest0(aServerEvent, showprogress);
                return ;
            }
            // The consumer is passed as data consumer, RPC listener and event, so it is called
            // with the response or with exactly the failure callback that decides the follow-up.
            PreAccessConsumer handler = new PreAccessConsumer(this, aServerEvent, showprogress);
            try
            {
                LastExecuteServerStmp = DateTimeHelperClass.CurrentUnixTimeMillis();

                ServerConnector.executeRequest(this, null, null, (new IfDataConsumer[]{handler})
                    
                    , handler, showprogress, handler);
              
            }
            catch (Exception t)
            {
                handleException(t);
            }
        }
        else
        {
            if (startnext)
            {
                onUsrAccess(true, false, null, null, null);
                return ;
            }
            executeRequest0(aServerEvent, showprogress);
        }
    }

    /// <summary>
    /// Classifies the event once: login and logout are not regular data events, a shop-list refresh
    /// counts as regular only when auto-login is possible, and every other type is regular.
    /// </summary>
    private class PreAccessConsumer : DataConsumer, RPCListener, ServerEvent
    {
        private readonly FoodApp parent;
        internal readonly ServerEvent serverEvent;
        internal readonly bool showProgress;
        internal readonly bool isRegularDataEvent;

        internal PreAccessConsumer(FoodApp parent, ServerEvent aServerEvent, bool showprogress)
        {
            this.parent = parent;
            serverEvent = aServerEvent;
            showProgress = showprogress;
            switch (((ServerEventType4FoodApp) serverEvent.EventType).enumValue())
            {
                case ServerEventType4FoodAppEnum.CUSTOMER_SELLYORDER_LOGIN:
                case ServerEventType4FoodAppEnum.CUSTOMER_SELLYORDER_LOGOUT:
                    isRegularDataEvent = false;
                    break;

                case ServerEventType4FoodAppEnum.BrandShopLIST_REFRESH:
                    isRegularDataEvent = parent.canAutoLogin();
                    break;

                default:
                    isRegularDataEvent = true;
                    break;
            }
            fieldDefaultResponseProperties = new Property[]{new Property("CUSTOMER_SELLYORDER", TypeHelper.TYPEOF_B_N, "LOGGED_ON"), new Property("CUSTOMER_SELLYORDER", TypeHelper.TYPEOF_B_N, "MAXTRIALS_EXCEEDED")};
            // executeResponse reads index 0, which matches the position of LOGGED_ON in the
            // defaults.
            fieldResponseProperties = new Property[fieldDefaultResponseProperties.Length];
        }

        /// <summary>
        /// A null or false LOGGED_ON counts as not logged on; only a true value stamps
        /// LastPreprocessStmp and lets the data request through.
        /// </summary>
        public override void  executeResponse()
        {
            try
            {
                bool? loggedOn = (bool?) fieldResponseProperties[0].Value;
                bool isLoggedOn = loggedOn.HasValue && loggedOn.Value;
                if (isLoggedOn)
                {
                    parent.LastPreprocessStmp = DateTimeHelperClass.CurrentUnixTimeMillis();
                }
                sendNextRequest(!isLoggedOn, false);
            }
            catch (Exception t)
            {
                parent.handleException(t);
            }
        }

        /// <summary>
        /// When the original event was not dispatched, it is marked finished with success false.
        /// </summary>
        internal void  sendNextRequest(bool skipDataRequest, bool skipLoginRequest)
        {
            if (!sendNextRequest0(skipDataRequest, skipLoginRequest) && serverEvent != null)
            {
                serverEvent.finished(parent, false);
            }
        }

        /// <summary>
        /// A regular event is sent only if the data request is not skipped; when it is skipped and
        /// login is allowed, auto-login is tried and then the current credentials. A login or
        /// logout event is skipped only when login is skipped. Example: a regular event after
        /// LOGGED_ON false, with no auto-login data and no credentials, sends a bare login event if
        /// its type requires login, and returns false.
        /// </summary>
        private bool sendNextRequest0(bool skipDataRequest, bool skipLoginRequest)
        {
            bool loginSent = false;
            bool dataSent = false;
            try
            {
                bool skip;
                if (isRegularDataEvent)
                {
                    skip = skipDataRequest;
                    if (skip && !skipLoginRequest)
                    {
                        if (!parent.doAutoLogin())
                        {
                            UserCredentials credentials = parent.UserCredentials;
                            if (credentials != null)
                            {
                                parent.doLogin0(credentials.usr, credentials.pwd, credentials.encryptedpwd);
                                loginSent = true;
                            }
                        }
                        else
                        {
                            loginSent = true;
                        }
                    }
                }
                else
                {
                    skip = skipLoginRequest;
                }
                if (!skip)
                {
                    parent.executeRequest0(serverEvent, showProgress);
                    dataSent = true;
                }
                if (skip && !loginSent && !skipLoginRequest && isRegularDataEvent && ((ServerEventType4FoodApp) serverEvent.EventType).LoginRequiredEvent)
                {
                    parent.executeRequest0(new DefaultServerEvent(null, ServerEventType4FoodAppConst.CUSTOMER_SELLYORDER_LOGIN), showProgress);
                }
            }
            catch (Exception t)
            {
                parent.handleException(t);
            }
            // Reports only whether the original event was dispatched, not whether a login was
            // sent.
            return dataSent;
        }

        /// <summary>
        /// A session loss still allows a login attempt, while network failures below skip both
        /// requests because the server could not be reached.
        /// </summary>
        public void  onSessionInvalidated(RPCEvent rpcevent)
        {
            if (rpcevent.RpcException != null)
            {
                parent.handleEvent(rpcevent.RpcException);
            }
            sendNextRequest(true, false);
        }

        public void  onNetworkException(RPCEvent rpcevent)
        {
            sendNextRequest(true, true);
            parent.onNetworkException(rpcevent);
        }

        public void  onBackendException(RPCEvent rpcevent)
        {
            sendNextRequest(true, false);
            parent.onBackendException(rpcevent);
        }

        public void  onNoNetworkAvailable(RPCEvent rpcevent)
        {
            sendNextRequest(true, true);
            parent.onNoNetworkAvailable(rpcevent);
        }

        /// <summary>
        /// The ServerEvent members return null, false or an already completed null task, and
        /// finished does nothing.
        /// </summary>
        public ServerEventType EventType
        {
            get
            {
                return null;
            }
        }

        public Property[] RequestProperties
        {
            get
            {
                return null;
            }
        }

        public void  finished(RPCInvoker ainvoker, bool success)
        {
        }

        public Task<ServerEvent> wait(RPCInvoker ainvoker, long timeoutinmills)
        {
            return Task.FromResult<ServerEvent>(null);
        }

        public bool Success
        {
            get
            {
                return false;
            }
        }

        public bool IsFinished
        {
            get
            {
                return false;
            }
        }
    }

    /// <summary>
    /// True when the last successful pre-access is older than EXECUTE_REQUEST_PRE_PROCESS_DELAY; a
    /// stamp of 0 always makes it true.
    /// </summary>
    private bool PreProcessingRequired
    {
        get
        {
            lock (lastPreprocessStmp)
            {
                return lastPreprocessStmp[0] < DateTimeHelperClass.CurrentUnixTimeMillis() - FoodAppConstant.EXECUTE_REQUEST_PRE_PROCESS_DELAY;
            }
        }
    }

    private long LastPreprocessStmp
    {
        set
        {
            lock (lastPreprocessStmp)
            {
                lastPreprocessStmp[0] = value;
            }
        }
    }

    /// <summary>
    /// True when nothing was dispatched for longer than EXECUTE_REQUEST_MAX_DELAY ms.
    /// </summary>
    public virtual bool SwitchToStartRecommended
    {
        get
        {
            lock (lastExecuteServerStmp)
            {
                return lastExecuteServerStmp[0] < DateTimeHelperClass.CurrentUnixTimeMillis() - FoodAppConstant.EXECUTE_REQUEST_MAX_DELAY;
            }
        }
    }

    private long LastExecuteServerStmp
    {
        set
        {
            lock (lastExecuteServerStmp)
            {
                lastExecuteServerStmp[0] = value;
            }
        }
    }

    public override BrarivanActivity CurrentActivity
    {
        set
        {
            base.CurrentActivity = value;
        }
    }

    /// <summary>
    /// Showing sets the state at once; the activity is told the current state and the off deadline
    /// moves to now plus 111 ms plus the activity's delay. Hiding only schedules a ProgressOffTask,
    /// which clears the state later. Example: hide at 1000 with delay 200 keeps the pane until at
    /// least 1311.
    /// </summary>
    private void  toggleProgress0(bool showProgress, BrarivanActivity currentActivity)
    {
        try
        {
            lock (currentProgressState)
            {
                if (showProgress)
                {
                    ProgressState = true;
                }
                if (currentActivity != null)
                {
                    currentActivity.onProgressPaneToggle(ProgressState);
                }
                setNextProgressStmp(currentActivity != null?currentActivity.getProgressOffDelay():0);
                if (showProgress)
                {
                    return ;
                }
                if (!ProgressState)
                {
                    return ;
                }
                if (progressOffTask == null)
                {
                    progressOffTask = new ProgressOffTask(this);
                    executeThread(progressOffTask);
                }
            }
        }

        catch (Exception t)
        {
            handleException(t);
        }
    }

    /// <summary>
    /// Deferred through invokeLater, so the activity that is current when the runnable executes
    /// gets the update.
    /// </summary>
    public override void  toggleProgress(bool showProgress)
    {
        invokeLater(new RunnableI2N3(this, showProgress));
    }

    private class RunnableI2N3 : Runnable
    {
        public RunnableI2N3(FoodApp parent, bool showProgress)
        {
            InitBlock(parent, showProgress);
        }
        private void  InitBlock(FoodApp parent, bool showProgress)
        {
            this.parent = parent;
            this.showProgress = showProgress;
        }
        private FoodApp parent;
        private bool showProgress;

        public virtual void  run()
        {
            parent.toggleProgress0(showProgress, parent.CurrentActivity);
        }
    }

    public override void  invokeLater(Runnable runnable)
    {
        base.invokeLater(runnable);
    }

    public virtual int fixIconDimensions(int size)
    {
        return fixIconDimensions(size, themeFactor);
    }

    /// <summary>
    /// Without a theme resource the size is unchanged; otherwise it is scaled and rounded half up,
    /// e.g. 24 at 1.5 gives 36 and 25 at 1.5 gives 38.
    /// </summary>
    public virtual int fixIconDimensions(int size, float afactor)
    {
        if (ThemeResId <= 0)
        {
            return size;
        }
        return (int) (size * afactor + 0.5F);
    }

    /// <summary>
    /// Clears the cached swipeable button width before storing and applying the override, so widths
    /// are recomputed for the new scale.
    /// </summary>
    public virtual void  adaptThemeByUserSetting(int prefValue)
    {
        PresentationModel.clearDefaultSwipeableButtonWidth();
        PresentationModel.putPrefLong("i.foodapp.app.theme.usr", prefValue);
        adaptTheme(prefValue);
    }

    /// <summary>
    /// Applies the requested style. When the request equals what the screen ratio alone would
    /// select, the stored override is removed so later starts follow the ratio again. Example:
    /// ratio 1.6 with 150 removes it. Values other than 150 and 200 select the base style.
    /// </summary>
    private void  adaptTheme(int prefValue)
    {
        switch (prefValue)
        {
            default:
                if (screenRatio < 1.5F)
                {
                    PresentationModel.removePref("i.foodapp.app.theme.usr");
                }
              
                Theme = STYLE_FOODAPPTHEME;
                break;

            case 150:
                if (screenRatio >= 1.5F && screenRatio < 2.0F)
                {
                    PresentationModel.removePref("i.foodapp.app.theme.usr");
                }
              
                Theme = STYLE_FOODAPPTHEME_X15;
                break;

            case 200:
                if (screenRatio >= 2.0F)
                {
                    PresentationModel.removePref("i.foodapp.app.theme.usr");
                }
              
                Theme = STYLE_FOODAPPTHEME_X20;
                break;
        }
      
    }

    /// <summary>
    /// Acts only when no theme is set yet; it records "100", "150" or "200" under pref_apptheme_64
    /// and commits synchronously.
    /// </summary>
    private void  adaptTheme(float ratio)
    {

        if (ThemeResId != 0)
        {
            return ;
        }
        SharedPreferences.Editor editor = PreferenceManager.getDefaultSharedPreferences(this).edit();
        if (ratio >= 2.0F)
        {
            Theme = STYLE_FOODAPPTHEME_X20;
            editor.putString("pref_apptheme_64", "200");
        }
        else if (ratio >= 1.5F)
        {
            Theme = STYLE_FOODAPPTHEME_X15;
            editor.putString("pref_apptheme_64", "150");
        }
        else
        {
            Theme = STYLE_FOODAPPTHEME;
            editor.putString("pref_apptheme_64", "100");
        }
      
        editor.commit();
    }

    /// <summary>
    /// The base setter runs first; ids other than the three scaled styles, such as the tablet
    /// style, leave themeFactor unchanged.
    /// </summary>
    public override int Theme
    {
        set
        {
            base.Theme = value;
            switch (value)
            {
                case STYLE_FOODAPPTHEME :
                    themeFactor = 1.0F;
                    return ;

                case STYLE_FOODAPPTHEME_X15 :
                    themeFactor = 1.5F;
                    return ;

                case STYLE_FOODAPPTHEME_X20 :
                    themeFactor = 2.0F;
                    return ;
            }
        }
    }

    /// <summary>
    /// Created lazily on first access.
    /// </summary>
    public virtual FoodAppServices Services
    {
        get
        {
            if (services == null)
            {
                services = new FoodAppServices(this);
            }
            return services;
        }
    }

    /// <summary>
    /// Every handled exception zeroes LastPreprocessStmp, so PreProcessingRequired becomes true
    /// afterwards.
    /// </summary>
    public override void  handleException(Exception exception)
    {
        LastPreprocessStmp = 0;
        base.handleException(exception);
    }

    /// <summary>
    /// Credentials and the pre-access stamp are cleared under the same lock, so readers of the
    /// stamp never see one without the other; the execute stamp is then set to now.
    /// </summary>
    public override void  clearUserCredentials()
    {
        lock (lastPreprocessStmp)
        {
            LastPreprocessStmp = 0;
            base.clearUserCredentials();
        }
        LastExecuteServerStmp = DateTimeHelperClass.CurrentUnixTimeMillis();
    }

    /// <summary>
    /// The default is cached into the model on first read, so later reads return the model value.
    /// </summary>
    public override string PrinsHost
    {
        get
        {
            if (PresentationModel.PrinsHost != null)
            {
                return PresentationModel.PrinsHost;
            }
            PresentationModel.PrinsHost = CODEBASE_PRINS;
            return CODEBASE_PRINS;
        }
        set
        {
            PresentationModel.PrinsHost = value;
        }
    }

    public override string ReportHost
    {
        get
        {
            if (PresentationModel.ReportHost != null)
            {
                return PresentationModel.ReportHost;
            }
            PresentationModel.ReportHost = CODEBASE_REPORT;
            return CODEBASE_REPORT;
        }
        set
        {
            PresentationModel.ReportHost = value;
        }
    }

    /// <summary>
    /// Falls back to the stored codebase preference, then to CODEBASE_ORDER, and caches the result
    /// in the model.
    /// </summary>
    public override string OrderHost
    {
        get
        {
            if (PresentationModel.OrderHost != null)
            {
                return PresentationModel.OrderHost;
            }
          
            string orderHost = PreferenceManager.getDefaultSharedPreferences(this).getString("pref_codebase_sellyorder_101", CODEBASE_ORDER);
            PresentationModel.OrderHost = orderHost;
            return orderHost;
        }
        set
        {
            PresentationModel.OrderHost = value;
        }
    }

    public override UserCredentials UserCredentials
    {
        get
        {
            return base.UserCredentials;
        }
    }

    public virtual void  showReportCopyright()
    {
        if (!Services.PrimaryProcess)
        {
            return ;
        }
        try
        {
            invokeLater(new RunnableI2N2(this));
        }
        catch (Exception t)
        {
            handleException(t);
        }
    }

    private class RunnableI2N2 : Runnable
    {
        public RunnableI2N2(FoodApp parent)
        {
            InitBlock(parent);
        }
        private void  InitBlock(FoodApp parent)
        {
            this.parent = parent;
        }
        private FoodApp parent;

        public virtual void  run()
        {
            if (!parent.PresentationModel.ReportCopyRightShown && parent.PresentationModel.ReportCopyRight != null)
            {
                parent.PresentationModel.ReportCopyRightShown = true;
                Toast.makeText(parent, parent.PresentationModel.ReportCopyRight, Toast.LENGTH_LONG, null).show();
            }
        }
    }

    public virtual void  showPrinsCopyright()
    {
        if (!Services.PrimaryProcess)
        {
            return ;
        }
        try
        {
            invokeLater(new RunnableI2N1(this));
        }
        catch (Exception t)
        {
            handleException(t);
        }
    }

    private class RunnableI2N1 : Runnable
    {
        public RunnableI2N1(FoodApp parent)
        {
            InitBlock(parent);
        }
        private void  InitBlock(FoodApp parent)
        {
            this.parent = parent;
        }
        private FoodApp parent;

        public virtual void  run()
        {
            if (!parent.PresentationModel.PrinsCopyRightShown && parent.PresentationModel.PrinsCopyRight != null)
            {
                parent.PresentationModel.PrinsCopyRightShown = true;
                Toast.makeText(parent, parent.PresentationModel.PrinsCopyRight, Toast.LENGTH_LONG, null).show();
            }
        }
    }

    public override void  setNextIntent4Start(Activity activity, Intent next, bool finishCaller)
    {
        base.setNextIntent4Start(activity, next, finishCaller);
    }

    public Intent getNextIntent()
    {
        return base.NextIntent;
    }

    /// <summary>
    /// Holds the arguments of one startLoadingScreen call until AsyncStartTask processes it.
    /// </summary>
    private class StartTask
    {
        public StartTask(FoodApp parent, Activity activity, Intent switchToIntent, bool finishCaller, Intent peekNextIntent)
    {
        InitBlock(parent);
            this.activity = activity;
            this.switchToIntent = switchToIntent;
            this.finishCaller = finishCaller;
            this.peekNextIntent = peekNextIntent;
        }
        private void  InitBlock(FoodApp parent)
        {
            this.parent = parent;
        }
        private FoodApp parent;
        internal Activity activity;
        internal Intent switchToIntent;
        internal bool finishCaller;
        internal Intent peekNextIntent;
    }

    /// <summary>
    /// Queue of pending loading-screen starts; its monitor also guards waitForStartTask and is
    /// pulsed on every addition.
    /// </summary>
    private readonly J2CVector<StartTask> startVector = new J2CVector<StartTask>();

    /// <summary>
    /// Time in ms of the last loading-screen start, used to space starts apart.
    /// </summary>
    private  readonly long[] lastStart = new long[1];

    /// <summary>
    /// Enqueues the start and wakes any waiting drainer. Because waitForStartTask is checked and
    /// cleared under this same lock, a new drainer starts only after the previous one found the
    /// queue empty and left its loop.
    /// </summary>
    public virtual void  startLoadingScreen(Activity activity, Intent switchToIntent, bool finishCaller, Intent peekNextIntent)
    {
        lock (startVector)
        {
            startVector.Add(new StartTask(this, activity, switchToIntent, finishCaller, peekNextIntent));
            System.Threading.Monitor.PulseAll(startVector);
            if (waitForStartTask != null)
            {
                return ;
            }
            waitForStartTask = new AsyncStartTask(this);
            executeThread(waitForStartTask);
        }
    }

    /// <summary>
    /// The switch-to and peek intents travel as extras of the LoadingActivity intent; the caller is
    /// finished only when asked and when it is not itself a LoadingActivity.
    /// </summary>
    private void  startLoadingScreen0(Activity activity, Intent switchToIntent, bool finishCaller, Intent peekNextIntent)
    {
        try
        {

            Intent loadingIntent = new Intent(activity, typeof(LoadingActivity));
            if (switchToIntent != null)
            {
                loadingIntent.putExtra("activity.loading.switch.to.intent", switchToIntent);
            }
            if (peekNextIntent != null)
            {
                loadingIntent.putExtra("activity.loading.peek.next.intent", peekNextIntent);
            }
          
            activity.startActivity(loadingIntent);
            if (finishCaller && !(activity is LoadingActivity))
            {
                activity.finish();
            }
        }
        
        catch (Exception t)
        {
          
            handleException(t);
        }
    }

    /// <summary>
    /// Takes all queued starts as a batch and runs them one after another, each at least 666 ms
    /// after the previous start. Example: last start at 10000 and now 10200 means a 466 ms sleep.
    /// It loops while new tasks arrived during the batch.
    /// </summary>
    private class AsyncStartTask : Runnable
    {
        public AsyncStartTask(FoodApp parent)
        {
            InitBlock(parent);
        }
        private void  InitBlock(FoodApp parent)
        {
            this.parent = parent;
        }
        private FoodApp parent;

        public virtual void  run()
        {
            bool more;
            do 
            {
                J2CVector<StartTask> startvector = new J2CVector<StartTask>();
                more = false;
                lock (parent.startVector)
                {
                    if (parent.startVector.Count == 0)
                    {
                        try
                        {
                            // Monitor.Wait releases the lock, so startLoadingScreen can enqueue
                            // and pulse while this thread waits.
                            System.Threading.Monitor.Wait(parent.startVector);
                        }
                        catch (Exception e)
                        {
                            parent.handleException(e);
                        }
                    }
                    // The queue is copied and emptied under the lock, so starts run outside it and
                    // new calls are not blocked by the sleeps.
                    startvector.AddRange(parent.startVector);
                    parent.startVector.Clear();
                }
                
                foreach (StartTask task in startvector)
                {
                    long nextStart;
                    long currentStmp = DateTimeHelperClass.CurrentUnixTimeMillis();
                    lock (parent.lastStart)
                    {
                        nextStart = parent.lastStart[0] + 666;
                    }
                    if (nextStart > currentStmp)
                    {
                        try
                        {
                            Thread.sleep(nextStart - currentStmp);
                        }

                        catch (InterruptedException e)
                        {
                            parent.handleException(e);
                        }
                    }
                    parent.startLoadingScreen0(task.activity, task.switchToIntent, task.finishCaller, task.peekNextIntent);
                    lock (parent.lastStart)
                    {
                        parent.lastStart[0] = DateTimeHelperClass.CurrentUnixTimeMillis();
                    }
                }
                // The emptiness check and the clearing of waitForStartTask share the lock with
                // enqueueing, so no task is left without a drainer.
                lock (parent.startVector)
                {
                    more = parent.startVector.Count > 0;
                    if (!more)
                    {
                        parent.waitForStartTask = null;
                    }
                }
            }
            while (more);
        }
    }

    /// <summary>
    /// Every dispatch is deferred through invokeLater to executeRequest1.
    /// </summary>
    private  void  executeRequest0(ServerEvent aServerEvent, bool showprogress)
    {
        invokeLater(new RunnableI2N0(this, showprogress, aServerEvent));
    }

    private class RunnableI2N0 : Runnable
    {
        public RunnableI2N0(FoodApp parent, bool showprogress, ServerEvent serverEvent)
        {
            InitBlock(parent, showprogress, serverEvent);
        }
        private void  InitBlock(FoodApp parent, bool showprogress, ServerEvent serverEvent)
        {
            this.parent = parent;
            this.showprogress = showprogress;
            this.serverEvent = serverEvent;
        }
        private FoodApp parent;
        private bool showprogress;
        private ServerEvent serverEvent;

        public virtual void  run()
        {
            parent.executeRequest1(serverEvent, showprogress);
        }
    }

    /// <summary>
    /// No-data events are answered locally by running their consumers' executeResponse, with no
    /// server call and no timestamp update.
    /// </summary>
    private void  executeRequest1(ServerEvent aServerEvent, bool showprogress)
    {
        try
        {
            if (PresentationModel.isNoDataServerEvent((ServerEventType4FoodApp) aServerEvent.EventType))
            {
                IfDataConsumer[] consumers = PresentationModel.getDataConsumer4Event(aServerEvent);
                if (consumers != null)
                {
                    foreach (IfDataConsumer i in consumers)
                    {
                        i.executeResponse();
                    }
                }
                return ;
            }
            LastExecuteServerStmp = DateTimeHelperClass.CurrentUnixTimeMillis();
            base.executeRequest(aServerEvent, showprogress);
        }
      
        catch (Exception t)
        {
            handleException(t);
        }
    }

    public override bool ProgressState
    {
        get
        {
            lock (currentProgressState)
            {
                return currentProgressState[0];
            }
        }
        set
        {
            lock (currentProgressState)
            {
                currentProgressState[0] = value;
            }
        }
    }

    /// <summary>
    /// Guarded by the same lock as the progress flag so ProgressOffTask reads a consistent
    /// deadline.
    /// </summary>
    private void  setNextProgressStmp(long dynamicdelay)
    {
        lock (currentProgressState)
        {
            nextProgressOff[0] = DateTimeHelperClass.CurrentUnixTimeMillis() + 111 + dynamicdelay;
        }
    }

    /// <summary>
    /// Sleeps until the deadline read at loop start. If no toggle moved the deadline meanwhile, it
    /// clears the flag and itself and calls toggleProgress(false), which sends the false state to
    /// the activity without scheduling another task. If the deadline moved, it sleeps again; e.g. a
    /// read of 1311 moved to 1500 means another pass until 1500.
    /// </summary>
    internal class ProgressOffTask : Runnable
    {
        private FoodApp enclosingInstance;
        
        
        public ProgressOffTask(FoodApp foodApp)
        {
			InitBlock(foodApp);
        }
        private void  InitBlock(FoodApp parent)
        {
            this.enclosingInstance = parent;
        }
        
        public virtual void  run()
        {
            bool caretakenow = true;
            do 
            {
                long currentStmp = DateTimeHelperClass.CurrentUnixTimeMillis();
                long nextOffCurrent;
                lock (enclosingInstance.currentProgressState)
                {
                    nextOffCurrent = enclosingInstance.nextProgressOff[0];
                }
            
                try
                {
                    long delay = nextOffCurrent - currentStmp;
                    if (delay > 0)
                    {
                        Thread.sleep(delay);
                    }
                }

                catch (Exception)
                {
                }
            
                lock (enclosingInstance.currentProgressState)
                {
                    // The assignment records whether the deadline is unchanged; it ends the loop
                    // only in that case.
                    if (caretakenow = nextOffCurrent == enclosingInstance.nextProgressOff[0])
                    {
                        enclosingInstance.ProgressState = false;
                        enclosingInstance.progressOffTask = null;
                        enclosingInstance.toggleProgress(false);
                    }
                }
            }
            while (!caretakenow);
        }
    }

    /// <summary>
    /// The primary process gets 12 threads; every other process reports -1.
    /// </summary>
    protected internal override int FixedThreadPoolSize
    {
        get
        {
            if (Services.PrimaryProcess)
            {
                return 12;
            }
            else
            {
                return - 1;
            }
        }
    }

    public override string AppName
    {
        get
        {
            return FoodAppUtils.getAppNameByPID(this);
        }
    }

    public override string VersionName
    {
        get
        {
            return FoodAppUtils.getVersionName(this);
        }
    }

    public override int VersionCode
    {
        get
        {
            return FoodAppUtils.getVersionCode(this);
        }
    }

    /// <summary>
    /// Clearing credentials after the base handling makes the next request go through pre-access
    /// again.
    /// </summary>
    public override void  onSessionInvalidated(RPCEvent rpcevent)
    {
        base.onSessionInvalidated(rpcevent);
        clearUserCredentials();
    }

    /// <summary>
    /// Steps one size down from the current style, with the base style mapping to the tablet style
    /// and unknown ids to the base style.
    /// </summary>
    public virtual int translateTheme4TabletMode()
    {
        switch (ThemeResId)
        {
            case STYLE_FOODAPPTHEME_X20:
                return STYLE_FOODAPPTHEME_X15;

            case STYLE_FOODAPPTHEME_X15:
                return STYLE_FOODAPPTHEME;

            case STYLE_FOODAPPTHEME:
                return STYLE_FOODAPP_TABLET_THEME;

            default:
                return STYLE_FOODAPPTHEME;

        }
    }

 
   
    public virtual float ThemeFactor
    {
        get
        {
            return themeFactor;
        }
    }

    public virtual float ScreenRatio
    {
        get
        {
            return screenRatio;
        }
    }
  

 

    /// <summary>
    /// Uses the same thresholds as adaptTheme(float) but only reports the style without applying
    /// it.
    /// </summary>
    public virtual int ThemeResId4ScreenRatio
    {
        get
        {
            if (screenRatio >= 2.0F)
            {
                return STYLE_FOODAPPTHEME_X20;
            }
            if (screenRatio >= 1.5F)
            {
                return STYLE_FOODAPPTHEME_X15;
            }
            return STYLE_FOODAPPTHEME;
        }
    }

    /// <summary>
    /// Same thresholds as ThemeResId4ScreenRatio, giving the factor that style would set.
    /// </summary>
    public virtual float ThemeFactor4ScreenRatio
    {
        get
        {
            if (screenRatio >= 2.0F)
            {
                return 2.0F;
            }
            if (screenRatio >= 1.5F)
            {
                return 1.5F;
            }
            return 1.0F;
        }
    }

    /// <summary>
    /// Null or empty input is ignored; a non-numeric string throws into the catch and nothing is
    /// stored.
    /// </summary>
    public override void  setRecommendedVersionCode(string versionCode)
    {
        if (versionCode == null)
        {
            return ;
        }
        if (TextUtils.isEmpty(versionCode))
        {
            return ;
        }
        try
        {
            presentationModel.putPrefLong("i.foodapp.version.code.recommended", long.Parse(versionCode));
        }
      
        catch (Exception t)
        {
            handleException(t);
        }
    }

    /// <summary>
    /// Returns the stored value, 131 when unset, and 0 only when reading fails.
    /// </summary>
    public virtual long getRecommendedVersionCode()
    {
        try
        {
            return presentationModel.getPrefLong("i.foodapp.version.code.recommended", 131);
        }
      
        catch (Exception t)
        {
            handleException(t);
        }
        return 0;
    }

    /// <summary>
    /// Only 1, 2 and 4 are kept and any other value becomes 1; the monitor service is refreshed
    /// only when requested.
    /// </summary>
    public virtual void  adaptMonitorIntervalFactor(int prefValue, bool refreshmonitorservice)
    {
        int factor;
        switch (prefValue)
        {
            case 1:
                factor = prefValue;
                break;

            case 2:
                factor = prefValue;
                break;

            case 4:
                factor = prefValue;
                break;

            default:
                factor = 1;
                break;

        }
        presentationModel.putPrefLong("foodapp.monitor.refresh.factor", factor);
        if (!refreshmonitorservice)
        {
            return ;
        }
        try
        {
            Services.refreshMonitorServiceAfterConnectivityChange();
        }
        catch (Exception t)
        {
            handleException(t);
        }
    }

    public override void  disableHttpHeader(string p)
    {
        PresentationModel.disableHttpHeader(p);
    }

    public override bool isHttpHeaderDisabled(string p)
    {
        return PresentationModel.isHttpHeaderDisabled(p);
    }

    /// <summary>
    /// onCreate calls this in the main process to register this instance with AlarmReceiver;
    /// subclasses may override it.
    /// </summary>
    protected virtual void  setAlarm()
    {
        AlarmReceiver.Alarm = this;
    }

    /// <summary>
    /// Returning false makes onCreate pass a null EKS observer; a subclass overriding this must
    /// also implement EKSStatisticsObserver.
    /// </summary>
    protected virtual bool isEKSStatisticsObserver()
    {
        return false;
    }

    /// <summary>
    /// Returning false makes onCreate pass a null ABO observer; a subclass overriding this must
    /// also implement ABOStatisticsObserver.
    /// </summary>
    protected virtual bool isABOStatisticsObserver()
    {
        return false;
    }
}
}
