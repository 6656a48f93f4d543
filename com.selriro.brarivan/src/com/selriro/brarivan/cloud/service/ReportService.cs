/*
 * Handles report commands delivered as intents: onHandleIntent reads the command, host and
 * credentials extras, switches the servlet host or clears cached data when they change, and
 * dispatches to a query, clear or refresh routine. Each query routine answers from the
 * presentation model or from SharedPreferences when it can; otherwise it runs server consumers
 * through executeQueryWithRelogin, which puts a login consumer and re-login properties in front of
 * them. Callbacks share single-element arrays with the routine that started them: rcloggedon
 * carries the login result, and dowait, passed to setExecutionStatus, is checked before a bounded
 * Monitor.Wait on mutex. Results and errors go back as broadcasts on the action named by each
 * intent, and statistics changes also update a tile notification.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using android.content;
using android.os;
using android.graphics;
using android.support.v4.app;
using com.selriro.brarivan.j2pcl.lang;
using com.selriro.brarivan.j2pcl.math;
using com.selriro.brarivan.j2pcl.util;
using com.selriro.brarivan.toolkit.com.selriro.brarivan.j2pcl.text;
using weldedex.brarivan.toolkit;
using weldedex.brarivan.transfer;
using com.selriro.brarivan.app.model;
using com.selriro.brarivan.cloud.model;
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.lists;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.consumer;

namespace com.selriro.brarivan.cloud.service
{
    /// <summary>
    /// Abstract, so it runs only through a subclass. One instance keeps resultMsgAction between
    /// intents, and onHandleIntent overwrites it at the start of each intent before the command is
    /// checked.
    /// </summary>
    public abstract class ReportService : Service<FoodAppPresentationModel, FoodApp>
    {


        //intent.extra REPORT_SERVICE_CMD keys               
        public static readonly string AUTOLOGINSET4REPORT = "autologin.enabled.4.report.service";
        public static readonly string AUTOLOGINUSR4REPORT = "autologin.usr.4.report.service";
        public static readonly string AUTOLOGINPWD4REPORT = "autologin.pwd.4.report.service";
        public static readonly string AUTOLOGINHOST4REPORT = "autologin.host.4.report.service";
        /// <summary>
        /// Intent extra naming the command. Its value must be a name accepted by
        /// ServerEventType4FoodApp.valueOf; a missing value raises an exception that reaches the
        /// catch in onHandleIntent and is broadcast as an error.
        /// </summary>
        public const string REPORT_SERVICE_CMD = "report.service.cmd";
        public const string REPORT_SERVICE_QUERY_PARAMS = "report.service.query.params";
        /// <summary>
        /// When this extra is absent, brarivanApp.ReportHost is used instead.
        /// </summary>
        public const string REPORT_SERVICE_HOST = "report.service.host";
        /// <summary>
        /// String array extra read as the user name at index 0 and the password at index 1; a
        /// shorter array throws inside onHandleIntent, and the error is broadcast.
        /// </summary>
        public const string REPORT_SERVICE_CREDENTIALS = "report.service.credentials";
        public const string REPORT_SERVICE_PREFS = "report.service.prefs";
        /// <summary>
        /// Boolean extra; when true, an EKS statistics query that reaches the server also uploads
        /// up to two cached screenshot files afterwards.
        /// </summary>
        public const string REPORT_SERVICE_SEND_FILE_DRAW_CACHE = "report.service.send.file.draw.cache";

        /// <summary>
        /// Extra keys of the outgoing result broadcast, filled by sendBroadcast: footnote, baseline
        /// and info are set only when non-null, while iserror is always set.
        /// </summary>
        public const string REPORT_SERVICE_FOOTNOTE = "report.service.result.footnote";
        public const string REPORT_SERVICE_BASELINE = "report.service.result.baseline";
        /// <summary>
        /// Serves both as the intent extra naming the broadcast action and as the default action
        /// when an intent names none.
        /// </summary>
        public const string REPORT_SERVICE_RESULT_MSG = "report.service.result.msg";
        public static readonly String REPORT_SERVICE_RESULT_MSG_4_REFRESH_EKSSTATISTICS = "report.service.result.msg.4.refresh.eks.statistics";
        public static readonly String REPORT_SERVICE_RESULT_MSG_4_REFRESH_ABOSTATISTICS = "report.service.result.msg.4.refresh.abo.statistics";
        public static readonly String REPORT_SERVICE_RESULT_MSG_4_REFRESH_LKD = "report.service.result.msg.4.refresh.lkd";
        public const string REPORT_SERVICE_RESULT = "report.service.result";
        public const string REPORT_SERVICE_RESULT_INFO = "report.service.result.info";
        public const string REPORT_SERVICE_RESULT_ISERROR = "report.service.result.iserror";
        public const string REPORT_SERVICE_RESULT_EXCEPTION = "report.service.result.exception";

        // preferences
        // key for preference NEXT_REFRESH_STMP
        public const string NEXT_REFRESH_EKSSTATISTICS_STMP = "report.service.next.refresh.eks.statistics.stmp";
        // key for preference NEXT_REFRESH_ABOSTATISTICS_STMP
        public const string NEXT_REFRESH_ABOSTATISTICS_STMP = "report.service.next.refresh.abo.statistics.stmp";

        //the following data are put into SharedPreferences Localprefs when eks statistics are queried via network                   
        private const string PERSISTENT_EKS_STATISTICS_PREFIX = "report.service.persistent.eks.statistics";
        //the following data are put into SharedPreferences Localprefs when abo statistics are queried via network                   
        private const string PERSISTENT_ABO_STATISTICS_PREFIX = "report.service.persistent.abo.statistics";
        /// <summary>
        /// Preference key holding the millisecond stamp of the last promoted products query, which
        /// throttles that query outside the monitor path.
        /// </summary>
        private const string PERSISTENT_ABO_PROMOTED_UPDATE_STMP = "report.service.persistent.abo.promoted.update.stmp";

        public const string LOG_TAG = "ReportService";

        public ReportService(FoodApp aFoodApp) : base(aFoodApp, "ReportService")
        { }

        /// <summary>
        /// Runs once for each incoming intent. Any exception thrown on the way, including one for a
        /// missing command, lands in the catch and is broadcast through handleException.
        /// </summary>
        protected internal override void onHandleIntent(Intent intent)
        {
            try
            {
                base.onHandleIntent(intent, REPORT_SERVICE_PREFS);
                string cmd = intent.getStringExtra(REPORT_SERVICE_CMD);
                string rmsgaction = intent.getStringExtra(REPORT_SERVICE_RESULT_MSG);
                string host = intent.getStringExtra(REPORT_SERVICE_HOST);
                string[] credentials = intent.getStringArrayExtra(REPORT_SERVICE_CREDENTIALS);

                Boolean relogin = false;
                // The broadcast action is stored before the command is checked, so even the error
                // broadcast for a bad command uses the caller's action.
                ResultMsgAction = rmsgaction != null ? rmsgaction : REPORT_SERVICE_RESULT_MSG;
                string reportHost = host != null ? host : brarivanApp.ReportHost;
                // ServletWriter.brarivanExecute is dropped whenever the host changes, so nothing
                // prepared for the old host is reused; an unchanged host leaves both fields as
                // they are.
                if (!reportHost.Equals(ServletWriter.defaultHost))
                {
                    ServletWriter.defaultHost = reportHost;
                    ServletWriter.brarivanExecute = null;
                }

                // Credentials are stored for reportHost. relogin is true only when the stored
                // credentials compare unequal to the previous ones, so resending the same user and
                // password keeps the caches.
                if (credentials != null)
                {
                    UserCredentials old = brarivanApp.UserCredentials;
                    brarivanApp.setUserCredentials(credentials[0], credentials[1], true, reportHost);
                    relogin = !brarivanApp.UserCredentials.Equals(old);
                }

                // All three caches are cleared, so later queries cannot answer from data fetched
                // under the previous credentials.
                if (relogin)
                {
                    // reset offline reporting cache data
                    clearCache(true, true, true);
                }

                // The exception is thrown rather than returned so the caller gets an error
                // broadcast; the host and credential changes above have already taken effect.
                if (cmd == null) throw new System.Exception("No command!");

                ServerEventType4FoodAppEnum ecmd = ServerEventType4FoodApp.valueOf(cmd);
                // Any enum value without a case here falls to the default branch and is reported
                // as unsupported.
                switch (ecmd)
                {
                    case ServerEventType4FoodAppEnum.REPORT_SERVICE_QUERY_LKDS4LIF:
                        {
                            doQueryLKDs4LIF(intent.getStringArrayExtra(REPORT_SERVICE_QUERY_PARAMS));
                        }
                        break;

                    case ServerEventType4FoodAppEnum.REPORT_SERVICE_QUERY_ESPS4WST:
                        {
                            doQueryESPs4WST(intent.getStringArrayExtra(REPORT_SERVICE_QUERY_PARAMS));
                        }
                        break;

                    case ServerEventType4FoodAppEnum.REPORT_SERVICE_CLEAR_ESPS4WST:
                        {
                            doClearESPs4WST(intent.getStringArrayExtra(REPORT_SERVICE_QUERY_PARAMS));
                        }
                        break;

                    case ServerEventType4FoodAppEnum.REPORT_SERVICE_QUERY_EKSSTATISTICS:
                        {
                            doQueryEKSStatistics(intent.getBooleanExtra(REPORT_SERVICE_SEND_FILE_DRAW_CACHE, false), false, false);
                        }
                        break;

                    case ServerEventType4FoodAppEnum.REPORT_SERVICE_CLEAR_EKSSTATISTICS:
                        {
                            clearCache(false, true, false);
                        }
                        break;

                    case ServerEventType4FoodAppEnum.REPORT_SERVICE_REFRESH_EKSSTATISTICS:
                        {
                            // Stale in-memory statistics are dropped before the query. For
                            // example, with BeanStmp at T and delay D, at time T + D + 1 the model
                            // is reset to the dummy, so doQueryEKSStatistics skips its cache
                            // shortcut. Fresher statistics are still answered from memory. The
                            // query runs with ii0Aktl and monitorservice both true.
                            EKSStatistics prestats = brarivanApp.PresentationModel.EKSStatistics;
                            EKSStatistics pstats = prestats;
                            if (pstats != FoodAppConstant.EKSStatisticDummy && pstats.BeanStmp + FoodAppConstant.REFRESH_EKSSTATISTICS_DELAY < DateTimeHelperClass.CurrentUnixTimeMillis())
                            {
                                clearCache(false, true, false);
                            }
                            doQueryEKSStatistics(intent.getBooleanExtra(REPORT_SERVICE_SEND_FILE_DRAW_CACHE, false), true, true);
                        }
                        break;


                    case ServerEventType4FoodAppEnum.REPORT_SERVICE_REFRESH_ABOSTATISTICS:
                        {
                            // Uses the same staleness rule as the EKS refresh, with
                            // REFRESH_ABOSTATISTICS_DELAY. monitorservice is true, so the query
                            // also applies the alarm interval throttle and runs the promoted
                            // products query whenever the login succeeded.
                            var prestats = brarivanApp.PresentationModel.ABOStatistics;
                            var pstats = prestats;
                            if (pstats != FoodAppConstant.ABOStatisticDummy && pstats.BeanStmp + FoodAppConstant.REFRESH_ABOSTATISTICS_DELAY < DateTimeHelperClass.CurrentUnixTimeMillis())
                            {
                                clearCache(false, false, true);
                            }
                            doQueryABOStatistics(true);
                        }
                        break;

                    case ServerEventType4FoodAppEnum.REPORT_SERVICE_CLEAR_ABOSTATISTICS:
                        {
                            clearCache(false, false, true);
                        }
                        break;

                    case ServerEventType4FoodAppEnum.REPORT_SERVICE_QUERY_ABOSTATISTICS:
                        {
                            doQueryABOStatistics(false);
                        }
                        break;

                    case ServerEventType4FoodAppEnum.REPORT_SERVICE_QUERY_PERIOD_ENTITIES:
                        {
                            // The parcelable extra is cast to ReportQUERY. A null extra is allowed
                            // and sends only the login properties.
                            doQueryPERIODEntities((ReportQUERY)intent.getParcelableExtra(REPORT_SERVICE_QUERY_PARAMS));
                        }
                        break;
                    // Does nothing beyond the host and credential handling that already ran above.
                    case ServerEventType4FoodAppEnum.REPORT_SERVICE_WAKEUP:
                        {
                            //noop
                        }
                        break;
                    default: handleException(new System.Exception("Unsupported command: " + cmd)); break;
                }
            }
            catch (System.Exception exception)
            {
                handleException(exception);
            }
        }

        /// <summary>
        /// Each flag resets one cache: the LIF search list, or the EKS or ABO statistics, which are
        /// replaced by their dummy instances; the query methods treat these dummies as nothing
        /// cached.
        /// </summary>
        private void clearCache(bool lifmodel, bool ekscache, bool abocache)
        {
            if (lifmodel)
            {
                brarivanApp.PresentationModel.ELLSearchModel.clear(); // clear for query                                  
            }
            if (ekscache)
            {
                brarivanApp.PresentationModel.EKSStatistics = FoodAppConstant.EKSStatisticDummy;
            }
            if (abocache)
            {
                brarivanApp.PresentationModel.ABOStatistics = FoodAppConstant.ABOStatisticDummy;
            }
        }

        string resultMsgAction;

        /// <summary>
        /// Falls back to REPORT_SERVICE_RESULT_MSG while no action has been set.
        /// </summary>
        private string ResultMsgAction
        {
            get
            {
                if (resultMsgAction == null)
                {
                    return REPORT_SERVICE_RESULT_MSG;
                }
                else
                {
                    return resultMsgAction;
                }
            }
            set
            {
                resultMsgAction = value;
            }
        }

        private void sendBroadcast(string baseline, string msg, bool iserror, System.Exception exc, Parcelable[] objs)
        {
            Intent intent = new Intent();
            intent.Action = ResultMsgAction;
            string footnote = brarivanApp.PresentationModel.ReportCopyRight;
            if (footnote != null) intent.putExtra(REPORT_SERVICE_FOOTNOTE, footnote);
            if (baseline != null) intent.putExtra(REPORT_SERVICE_BASELINE, baseline);
            if (msg != null) intent.putExtra(REPORT_SERVICE_RESULT_INFO, msg);
            intent.putExtra(REPORT_SERVICE_RESULT_ISERROR, iserror);
            if (exc != null) intent.putExtra(REPORT_SERVICE_RESULT_EXCEPTION, exc);
            if (objs != null) intent.putExtra(REPORT_SERVICE_RESULT, objs);
            sendBroadcast(intent);
        }

        /// <summary>
        /// Passes the exception to the app handler, then broadcasts its text as an error with the
        /// exception attached. It returns normally, so callers continue after it.
        /// </summary>
        public override void handleException(System.Exception exception)
        {
            brarivanApp.handleException(exception);
            sendBroadcast(null, ConvertX.ToString(exception), true, exception, null);
        }

        /// <summary>
        /// Answers from cache when every requested LIF is fresh. Otherwise one LKDConsumer per
        /// missing LIF runs after the login consumer, and only the last one holds the callback. For
        /// example, with three missing ids, consumers 0 and 1 get null and consumer 2 reports the
        /// combined result.
        /// </summary>
        private void doQueryLKDs4LIF(string[] lifIds)
        {
            // Shared with the callback; it stays true until setExecutionStatus(dowait, false) is
            // called, and the wait at the end is skipped if that already happened.
            bool[] dowait = new bool[] { true };
            if (lifIds == null || lifIds.Length == 0) { handleException(new System.Exception("No given lifs for lkd query.")); return; }

            ELLSearchModel lifModel = brarivanApp.PresentationModel.ELLSearchModel;
            J2CVector<LIF> toBeSearched = new J2CVector<LIF>(), cachedVector = new J2CVector<LIF>();
            checkLIFModel(lifIds, lifModel, toBeSearched, cachedVector);
            // Both lists are empty only when every id was null, because each non-null id lands in
            // one of them.
            if (toBeSearched.Count <= 0 && cachedVector.Count <= 0) { handleException(new System.Exception("no lifs to be found.")); return; }
            if (toBeSearched.Count <= 0)
            {
                // Nothing is queried, so no login happens and only the cached entries are
                // broadcast.
                sendBroadcast(null, "using cache: " + ConvertX.ToString(cachedVector.Count) + " lifs.", false, null, cachedVector.ToArray());
                setExecutionStatus(dowait, false);
                return;
            }

            // Filled by the login consumer from LOGGED_ON and REGISTERED. If that response does
            // not set it, it stays false and the callback reports a login failure.
            bool[] rcloggedon = new bool[1];
            LKDConsumer[] consumer = new LKDConsumer[toBeSearched.Count];
            LKDConsumer.Callback callback = new LKDConsumerCallbackI2N(this, dowait, toBeSearched, cachedVector, lifModel, rcloggedon);
            for (int i = 0; i < consumer.Length; i++)
            {
                consumer[i] = new LKDConsumer(brarivanApp, toBeSearched[i], i < consumer.Length - 1 ? null : callback);
            }
            executeQueryWithRelogin(consumer, null, dowait, true, rcloggedon);
            // The flag is read under mutex. If it is still set, the thread waits on mutex for at
            // most WAIT_FOR_SERVICE_DELAY milliseconds, so a consumer that never answers holds the
            // intent only that long.
            lock (mutex)
            {
                if (dowait[0])
                {
                    Monitor.Wait(mutex, TimeSpan.FromMilliseconds(WAIT_FOR_SERVICE_DELAY));
                }
            }
        }

        /// <summary>
        /// Callback of the last LKDConsumer; it holds the lists and flags of one doQueryLKDs4LIF
        /// call.
        /// </summary>
        private sealed class LKDConsumerCallbackI2N : LKDConsumer.Callback
        {
            private readonly ReportService outerInstance;
            internal readonly bool[] dowait;
            internal readonly J2CVector<LIF> toBeSearched;
            internal readonly J2CVector<LIF> cachedVector;
            internal readonly ELLSearchModel lifModel;
            internal readonly bool[] rcloggedon;
            internal LKDConsumerCallbackI2N(ReportService outerInstance, bool[] dowait, J2CVector<LIF> toBeSearched, J2CVector<LIF> cachedVector, ELLSearchModel lifModel, bool[] rcloggedon)
            {
                this.outerInstance = outerInstance;
                this.dowait = dowait;
                this.toBeSearched = toBeSearched;
                this.cachedVector = cachedVector;
                this.lifModel = lifModel;
                this.rcloggedon = rcloggedon;
            }

            /// <summary>
            /// The early return on a failed login still runs the finally block, so dowait is
            /// released on every path.
            /// </summary>
            public void onConsumerExecuted()
            {
                try
                {
                    lock (rcloggedon)
                    {
                        if (!rcloggedon[0])
                        {
                            outerInstance.sendBroadcast(null, "failed to login", true, null, null);
                            return;
                        }
                    }

                    // The looked-up LIF objects are added to the shared search model so later
                    // queries can serve them from cache. The response lists looked-up entries
                    // before cached ones.
                    lifModel.addAll(toBeSearched, null, null);
                    J2CVector<LIF> response = new J2CVector<LIF>();
                    response.AddRange(toBeSearched);
                    response.AddRange(cachedVector);
                    outerInstance.sendBroadcast(null, "lookedup lifs: " + ConvertX.ToString(toBeSearched.Count) + "; cached lifs: " + ConvertX.ToString(cachedVector.Count), false, null, response.ToArray());
                }
                catch (System.Exception exception)
                {
                    outerInstance.handleException(exception);
                }
                finally
                {
                    outerInstance.setExecutionStatus(dowait, false);
                }
            }
        }

        /// <summary>
        /// Splits the non-null ids. A model entry at most LIF_CACHE_DELAY old goes to cachedVector;
        /// anything else becomes a new LIF in toBeSearched, which IndexOf keeps free of duplicates.
        /// A repeated id that is cached is added to cachedVector once per occurrence.
        /// </summary>
        private void checkLIFModel(string[] @params, ELLSearchModel lifModel, J2CVector<LIF> toBeSearched, J2CVector<LIF> cachedVector)
        {
            for (int i = 0; i < @params.Length; i++)
            {
                if (@params[i] != null)
                {
                    LIF searchLIF = LIF.instance(FoodAppUtils.makeId(@params[i]), brarivanApp.PresentationModel.ELLSearchModel.List);
                    LIF cachedLIF;
                    // With LIF_CACHE_DELAY = D, an entry stamped exactly at now - D still counts
                    // as cached, while one stamped a millisecond earlier is searched again.
                    if ((cachedLIF = lifModel.getItem(searchLIF)) != null && cachedLIF.BeanStmp >= DateTimeHelperClass.CurrentUnixTimeMillis() - FoodAppConstant.LIF_CACHE_DELAY)
                    {
                        cachedVector.Add(cachedLIF);
                    }
                    else
                    {
                        if (toBeSearched.IndexOf(searchLIF) < 0) toBeSearched.Add(searchLIF);
                    }
                }
            }
            // Expired entries are then removed from the model. The loop runs backwards so each
            // removal leaves the indexes still to visit unchanged. Fresh LIFs from the server are
            // added later by the callback.
            for (int i = lifModel.size() - 1; i >= 0; i--)
            {
                if (lifModel.getItem(i).BeanStmp < DateTimeHelperClass.CurrentUnixTimeMillis() - FoodAppConstant.LIF_CACHE_DELAY) lifModel.List.remove(i);
            }
        }


        /// <summary>
        /// Tries these sources in order: in-memory statistics, statistics restored from preferences
        /// (subject to the monitor delay when monitorservice is true), an offline fallback when
        /// credentials or network are missing, and finally a server query. Only the server path
        /// goes on to acknowledge alarms through doESASetQuit and to upload cached screenshots.
        /// </summary>
        private void doQueryEKSStatistics(Boolean tryToSendCacheDrawFile, bool ii0Aktl, bool monitorservice)
        {
            bool[] dowait = new bool[] { true };
            bool[] rcloggedon = new bool[1];

            UserCredentials uc = brarivanApp.UserCredentials;
            // Credentials count as missing when the user name or the host is empty; the password
            // is not checked.
            Boolean weHaveNoCredentials = uc == null || string.IsNullOrEmpty(uc.usr) || string.IsNullOrEmpty(uc.host);
            // A non-dummy model answers at once, even on a refresh; the refresh case has already
            // cleared the model when it was stale.
            if (brarivanApp.PresentationModel.EKSStatistics != FoodAppConstant.EKSStatisticDummy)
            {
                sendBroadcast(null, "using cache eksstatistics", false, null, new Parcelable[] { brarivanApp.PresentationModel.EKSStatistics });
                setExecutionStatus(dowait, false);
                return;
            }

            // Statistics saved by the callback of an earlier query replace the model, so an
            // offline call can still return the last server result. When instanceFromPreferences
            // returns null, the model keeps its dummy.
            SharedPreferences localprefs = getSharedPreferences(FoodAppConstant.EKS_STATISTICS_PREF_KEY, 0);
            EKSStatistics oldprefseksstats = EKSStatistics.instanceFromPreferences(localprefs, PERSISTENT_EKS_STATISTICS_PREFIX);
            if (oldprefseksstats != null)
            {
                brarivanApp.PresentationModel.EKSStatistics = oldprefseksstats;
            }

            // Restored statistics younger than ALARMMGR_INTERVAL_TIMEOUT times the refresh factor
            // preference are returned without a query. For example, with a factor of 3 and a stamp
            // of T, the next server query happens only after T + 3 × the interval. Without
            // monitorservice this check is skipped, and restored data are refreshed from the
            // server when online.
            if (monitorservice)
            {
                EKSStatistics currentstats;
                if ((currentstats = brarivanApp.PresentationModel.EKSStatistics) != FoodAppConstant.EKSStatisticDummy)
                {
                    long prefrfakt = brarivanApp.getPreference("foodapp.monitor.refresh.factor", 1L);
                    long delay = FoodAppConstant.ALARMMGR_INTERVAL_TIMEOUT * prefrfakt;
                    if (currentstats.BeanStmp + delay > DateTimeHelperClass.CurrentUnixTimeMillis())
                    {
                        sendBroadcast(null, "delay refresh eksstatistics until " + DateFormat.getDateTimeInstance().format(new DateTimeMillis(currentstats.BeanStmp + delay).getDateTime()), false, null, new Parcelable[] { brarivanApp.PresentationModel.EKSStatistics });
                        setExecutionStatus(dowait, false);
                        return; // nop: cache timeout not reached for query                    
                    }
                }
            }

            // Offline, the statistics are broadcast without an error flag, even when they are
            // still the dummy.
            if (weHaveNoCredentials || !brarivanApp.NetworkConnected)
            {
                sendBroadcast(null, "using offline eksstatistics", false, null, new Parcelable[] { brarivanApp.PresentationModel.EKSStatistics });
                setExecutionStatus(dowait, false);
                return;
            }

            // The callback fills this list with the entries from both alarm checks, and resetAlarm
            // records whether any entry was found.
            J2CVector<WSTPRSEUpdated> resetAlarmList = new J2CVector<WSTPRSEUpdated>();
            bool[] resetAlarm = new bool[1];
            executeQueryWithRelogin(new EKSStatisticsConsumerI2N(this, brarivanApp, new EKSStatisticsConsumerCallBackI2N(this, resetAlarm, resetAlarmList, oldprefseksstats, dowait, localprefs, rcloggedon), ii0Aktl), null, dowait, true, rcloggedon);

            lock (mutex)
            {
                if (dowait[0])
                {
                    Monitor.Wait(mutex, TimeSpan.FromMilliseconds(WAIT_FOR_SERVICE_DELAY));
                }
            }
            // Read after the wait. If the wait timed out before the callback ran, resetAlarm is
            // still false and no alarms are acknowledged.
            try
            {
                bool reset;
                lock (resetAlarm)
                {
                    reset = resetAlarm[0];
                }
                if (reset)
                {
                    doESASetQuit(resetAlarmList);
                }
            }
            catch (System.Exception exception)
            {
                handleException(exception);
            }
            // Runs even when the query failed or timed out. A failure here is reported separately
            // and does not change the statistics broadcast already sent.
            try
            {
                if (tryToSendCacheDrawFile)
                {
                    doSendCacheDrawFile();
                }
            }
            catch (System.Exception exception)
            {
                handleException(exception);
            }
        }

        /// <summary>
        /// Adds the ii0Aktl switch to the first response property before the base consumer builds
        /// its request.
        /// </summary>
        private sealed class EKSStatisticsConsumerI2N : EKSStatisticsConsumer
        {
            private readonly ReportService outerInstance;
            internal readonly bool ii0Aktl;
            internal EKSStatisticsConsumerI2N(ReportService outerInstance, FoodApp brarivanApp, EKSStatisticsConsumer.Callback callback, bool ii0Aktl) : base(brarivanApp, callback)
            {
                this.outerInstance = outerInstance;
                this.ii0Aktl = ii0Aktl;
            }

            public override Property[] getResponseProperties(bool datarequestahead)
            {
                // Slot 0 receives a one-element array holding either the marker string or null. It
                // is rewritten on every call, so the value always follows this instance's flag.
                fieldDefaultResponseProperties[0].Value = new string[] {ii0Aktl ? "ii0Aktl" : null};
                return base.getResponseProperties(datarequestahead);
            }
        }

        /// <summary>
        /// Receives the server statistics and compares them with oldprefseksstats, the snapshot
        /// read from preferences before the query, to decide whether the tile shows an update.
        /// </summary>
        private sealed class EKSStatisticsConsumerCallBackI2N : EKSStatisticsConsumer.Callback
        {
            private readonly ReportService outerInstance;
            internal readonly bool[] resetAlarm;
            internal readonly J2CVector<WSTPRSEUpdated> resetAlarmList;
            internal readonly EKSStatistics oldprefseksstats;
            internal readonly bool[] dowait;
            internal readonly SharedPreferences localprefs;
            internal readonly bool[] rcloggedon;
            internal EKSStatisticsConsumerCallBackI2N(ReportService outerInstance, bool[] resetAlarm, J2CVector<WSTPRSEUpdated> resetAlarmList, EKSStatistics oldprefseksstats, bool[] dowait, SharedPreferences localprefs, bool[] rcloggedon)
            {
                this.outerInstance = outerInstance;
                this.resetAlarm = resetAlarm;
                this.resetAlarmList = resetAlarmList;
                this.oldprefseksstats = oldprefseksstats;
                this.dowait = dowait;
                this.localprefs = localprefs;
                this.rcloggedon = rcloggedon;
            }

            /// <summary>
            /// Always lets the consumer proceed.
            /// </summary>
            public bool onConsumerPreExecution()
            {
                return true;
            }

            public void onConsumerPostExecution(EKSStatistics aeksstats)
            {
                try
                {
                    lock (rcloggedon)
                    {
                        if (!rcloggedon[0])
                        {
                            outerInstance.sendBroadcast(null, "failed to login", true, null, null);
                            return;
                        }
                    }

                    // A null server result keeps the statistics already in the model, which may be
                    // the ones restored from preferences.
                    if (aeksstats != null)
                    {
                        outerInstance.brarivanApp.PresentationModel.EKSStatistics = aeksstats;
                    }
                    EKSStatistics newprefseksstats = outerInstance.brarivanApp.PresentationModel.EKSStatistics;
                    // Only real statistics are persisted and notified; with the dummy, just the
                    // broadcast below is sent. Both alarm checks run on every real result, not
                    // only when it changed.
                    if (newprefseksstats != FoodAppConstant.EKSStatisticDummy)
                    {
                        newprefseksstats.putPreferences(localprefs, PERSISTENT_EKS_STATISTICS_PREFIX);
                        if (!newprefseksstats.Equals(oldprefseksstats))
                        {
                            outerInstance.sendNotificationUpdated(newprefseksstats);
                        }
                        outerInstance.sendNotificationAlarmBelow(newprefseksstats, resetAlarmList);
                        outerInstance.sendNotificationAlarmAbove(newprefseksstats, resetAlarmList);
                        lock (resetAlarm)
                        {
                            resetAlarm[0] = resetAlarmList.Count > 0;
                        }
                    }
                    outerInstance.sendBroadcast(null, "eks statistic read from server", false, null, new Parcelable[] { newprefseksstats });
                }
                catch (System.Exception exception)
                {
                    outerInstance.handleException(exception);
                }
                finally
                {
                    outerInstance.setExecutionStatus(dowait, false);
                }
            }
        }

        /// <summary>
        /// Wraps tile building so a failure is reported without stopping the callback that called
        /// it.
        /// </summary>
        private void sendNotificationUpdated(EKSStatistics serverstats)
        {
            try
            {
                sendNotification0(serverstats);
            }
            catch (System.Exception exception)
            {
                handleException(exception);
            }
        }

        /// <summary>
        /// ABO counterpart of the wrapper above, with the same error handling.
        /// </summary>
        private void sendNotificationUpdated(ABOStatistics serverstats)
        {
            try
            {
                sendNotification0(serverstats);
            }
            catch (System.Exception exception)
            {
                handleException(exception);
            }
        }

        /// <summary>
        /// Asks the statistics for the entries below their limit. The returned count decides
        /// whether a notification is shown, while every collected entry is added to resetAlarmList
        /// even when the count is zero.
        /// </summary>
        private void sendNotificationAlarmBelow(EKSStatistics serverstats, J2CList<WSTPRSEUpdated> resetAlarmList)
        {
            try
            {
                J2CList<WSTPRSEUpdated> resultModel = new J2CArrayList<WSTPRSEUpdated>();
                int count;
                if ((count = serverstats.getBelowLimitCount(resultModel)) > 0)
                {
                    sendNotification1(serverstats, 1638, count, resultModel);
                }
                resetAlarmList.AddRange(resultModel);
            }
            catch (System.Exception exception)
            {
                handleException(exception);
            }
        }

        /// <summary>
        /// Mirror of the below-limit check, using getAboveLimitCount and mode 1639.
        /// </summary>
        private void sendNotificationAlarmAbove(EKSStatistics serverstats, J2CList<WSTPRSEUpdated> resetAlarmList)
        {
            try
            {
                J2CList<WSTPRSEUpdated> resultModel = new J2CArrayList<WSTPRSEUpdated>();
                int count;
                if ((count = serverstats.getAboveLimitCount(resultModel)) > 0)
                {
                    sendNotification1(serverstats, 1639, count, resultModel);
                }
                resetAlarmList.AddRange(resultModel);
            }
            catch (System.Exception exception)
            {
                handleException(exception);
            }
        }

        /// <summary>
        /// Builds the tile text. The message is singular for exactly one watched article; otherwise
        /// it is the plural text with the count, where a negative count shows as 0. The title shows
        /// the updated count only when it is positive. For example, watched 4 and updated 2 give
        /// the plural message with 4 and the update header followed by ': 2'.
        /// </summary>
        private void sendNotification0(EKSStatistics serverstats)
        {
            var title = "";
            var message = "";


            if (serverstats.watchedArticleCount == 1)
            {
                message = Resources.getString("dashboard_price_is_being_watched");
            }
            else
            {
                string count = serverstats.watchedArticleCount >= 0 ? ConvertX.ToString(serverstats.watchedArticleCount) : "0";
                message = Resources.getString("dashboard_prices_are_being_watched").Replace("{0}", count);
            }

            if (serverstats.updatedArticleCount <= 0)
            {
                title = Resources.getString("dashboard_header_no_wstprse_updates");
            }
            else
            {
                title = Resources.getString("dashboard_header_wstprse_updates") + ": " + serverstats.updatedArticleCount;
            }

            try
            {
                // Counts are clamped to zero for the tile; alert is false and the mode value is
                // 1365.
                updateTile(title, message, Math.Max(serverstats.updatedArticleCount, 0), Math.Max(serverstats.watchedArticleCount, 0), serverstats.BeanStmp, false, 1365, "ic_stat_ping_notification_price", "ic_launcher");
            }
            catch (System.Exception exception)
            {
                handleException(exception);
            }
        }

        /// <summary>
        /// Forwards all tile values to the platform's tile notification handler; both the update
        /// tile and the alarm tile go through here.
        /// </summary>
        private void updateTile(string title, string msg, int updcount, int watchedcount, long stmp, bool alert, int alarmmode, string smallimg, string largeimg)
        {
            brarivanApp.DeferredPlatformHandler.getTileNotification().handleUpdates4Report(title, msg, updcount, watchedcount, stmp, alert, alarmmode, smallimg, largeimg);
        }

        /// <summary>
        /// Builds an alarm tile from the first entry of resultlist. Its price difference gets a
        /// leading '+' when positive, is left empty when exactly zero, and is formatted as is
        /// otherwise. For example, PrseDiff 2.5 with count 3 puts '+', the formatted 2.5 and '%'
        /// into {1} of the plural title.
        /// </summary>
        private void sendNotification1(EKSStatistics serverstats, int alarmode, int count, J2CList<WSTPRSEUpdated> resultlist)
        {
            if (resultlist == null || resultlist.Count <= 0) return;
            string message;
            var title = "";
            double? bdPrseDiff = resultlist[0].PrseDiff;
            string prefix = (bdPrseDiff > 0) ? "+" : "";
            string diffStr = bdPrseDiff == 0 ? "" : prefix + FoodAppConstant.doubleFormat5.format(bdPrseDiff) + "%";

            // Only the two modes passed by the alarm methods have titles; any other mode returns
            // without a tile.
            switch (alarmode)
            {
                case 1638:
                    title = Resources.getString(count > 1 ? "dashboard_articles_below_limit" : "dashboard_article_below_limit").Replace("{0}", ConvertX.ToString(count)).Replace("{1}", diffStr);
                    break;
                case 1639:
                    title = Resources.getString(count > 1 ? "dashboard_articles_above_limit" : "dashboard_article_above_limit").Replace("{0}", ConvertX.ToString(count)).Replace("{1}", diffStr);
                    break;
                default:
                    return;
            }
            var back = FoodAppUtils.makeLabel(resultlist[0].bstNr, " - ", resultlist[0].wstName);
            // The message key depends on the count: one entry, two entries, or more than two. {1}
            // receives count - 1, the number of entries beyond the one named in {0}; for example,
            // count 3 gives '2'.
            var key = count > 2 ? "dashboard_articles_limit_msg_2" : (count > 1 ? "dashboard_articles_limit_msg" : "dashboard_article_limit_msg");
            message = Resources.getString(key).Replace("{1}", ConvertX.ToString(count - 1)).Replace("{0}", back);

            try
            {
                // alert is true here, and the mode passed in is forwarded as the alarm mode.
                updateTile(title, message, Math.Max(serverstats.updatedArticleCount, 0), Math.Max(serverstats.watchedArticleCount, 0), serverstats.BeanStmp, true, alarmode, "ic_stat_ping_notification_price02", "ic_launcher");
            }
            catch (System.Exception exception)
            {
                handleException(exception);
            }
        }

        /// <summary>
        /// True on weekdays from 8:00 through 19:59 local time. For example, Friday 19:59 gives
        /// true, while Friday 20:00 and any time on Saturday give false.
        /// </summary>
        private bool OfficeTime
        {
            get
            {
                DateTime adate = new DateTimeMillis().getDateTime().ToLocalTime();
                if (adate.DayOfWeek == DayOfWeek.Saturday) return false;
                if (adate.DayOfWeek == DayOfWeek.Sunday) return false;
                if (adate.Hour < 8) return false;
                if (adate.Hour >= 20) return false;
                return true;
            }
        }

        /// <summary>
        /// Write-only; hands the builder on to LargeIcon11.
        /// </summary>
        private NotificationCompat.Builder LargeIcon
        {
            set
            {
                LargeIcon11 = value;
            }
        }

        /// <summary>
        /// Loads the bitmap of a drawable given by a fixed resource id and sets it as the builder's
        /// large icon.
        /// </summary>
        private NotificationCompat.Builder LargeIcon11
        {
            set
            {
                Bitmap bmLargeIcon = Resources.getDrawable(2130837597).Bitmap;
                value.LargeIcon = bmLargeIcon;
            }
        }

        /// <summary>
        /// Single-consumer form; wraps the consumer in a one-element array.
        /// </summary>
        protected internal virtual void executeQueryWithRelogin(DataConsumer consumer, Property[] requests, bool[] dowait, bool retryOk, bool[] rcloggedon)
        {
            executeQueryWithRelogin(new DataConsumer[] {consumer}, requests, dowait, retryOk, rcloggedon);
        }

        /// <summary>
        /// Builds the batch for one server request. LoginConsumerI2N0 comes first, followed by the
        /// given consumers in order. The property list starts with the environment property and a
        /// RE_LOGIN property carrying the stored user name and encrypted password, and any extra
        /// request properties are appended after these.
        /// </summary>
        protected internal virtual void executeQueryWithRelogin(DataConsumer[] consumer, Property[] requests, bool[] dowait, bool retryOk, bool[] rcloggedon)
        {
            J2CVector<DataConsumer> consumers = new J2CVector<DataConsumer>();
            consumers.Add(new LoginConsumerI2N0(this, rcloggedon));
            for (int i = 0; i < consumer.Length; i++) consumers.Add(consumer[i]);

            UserCredentials uc = brarivanApp.UserCredentials;
            // Thrown before anything is sent. The exception propagates to the catch in
            // onHandleIntent, and the caller never reaches its wait.
            if (uc == null) { throw new System.Exception("missing user credentials"); }

            Property[] properties = new Property[] { SetEnvironmentProperty, new Property("CUSTOMER_SELLYREPORT", "RE_LOGIN", new Property[]{
                new Property("CUSTOMER_SELLYREPORT", "USERNAME", uc.usr),
                new Property("CUSTOMER_SELLYREPORT", "ENCRYPTEDPWD", uc.pwd)})};

            if (requests != null && requests.Length > 0)
            {
                J2CVector<Property> @params = new J2CVector<Property>();
                @params.addAll(properties); // order of properties is relevant when data are sent to the server                  
                @params.addAll(requests);
                properties = @params.ToArray();
            }
            executeQuery(consumers.ToArray(), properties, dowait, retryOk);
        }

        /// <summary>
        /// Base for consumers that request the five login fields. fieldResponseProperties gets the
        /// same length to receive the values in this order, and LoginConsumerI2N0 reads them by
        /// index.
        /// </summary>
        private abstract class LoginConsumer : DataConsumer
        {
            private readonly ReportService outerInstance;
            internal LoginConsumer(ReportService outerInstance)
            {
                this.outerInstance = outerInstance;
                fieldDefaultResponseProperties = new Property[] {
                    new Property("CUSTOMER_SELLYREPORT", TypeHelper.TYPEOF_S, "USERNAME"),
                    new Property("ENVIRONMENT", TypeHelper.TYPEOF_S, "ENV_MODULEFOOTNOTE"),
                    new Property("ENVIRONMENT", TypeHelper.TYPEOF_S, "ENV_BASELINE"),
                    new Property("CUSTOMER_SELLYREPORT", TypeHelper.TYPEOF_B_N, "LOGGED_ON"),
                    new Property("CUSTOMER_SELLYREPORT", TypeHelper.TYPEOF_B_N, "REGISTERED")};
                fieldResponseProperties = new Property[fieldDefaultResponseProperties.Length];
            }
        }

        private sealed class LoginConsumerI2N0 : LoginConsumer
        {
            private readonly ReportService outerInstance;
            internal readonly bool[] rcloggedon;
            internal LoginConsumerI2N0(ReportService outerInstance, bool[] rcloggedon) : base(outerInstance)
            {
                this.outerInstance = outerInstance;
                this.rcloggedon = rcloggedon;
            }

            /// <summary>
            /// Reads the five login fields by position. Logged on means both LOGGED_ON and
            /// REGISTERED are true. A null in either makes .Value throw, which leaves the flag at
            /// its previous value (false for a fresh array) and broadcasts the error.
            /// </summary>
            public override void executeResponse()
            {
                try
                {
                    string username = (string)fieldResponseProperties[0].Value;
                    string copyrightnote = (string)fieldResponseProperties[1].Value;
                    string baseline = (string)fieldResponseProperties[2].Value;
                    bool? loggedon = (bool?)fieldResponseProperties[3].Value;
                    bool? registered = (bool?)fieldResponseProperties[4].Value;

                    lock (rcloggedon)
                    {
                        rcloggedon[0] = loggedon.Value && registered.Value;
                    }

                    // Only a non-null footnote replaces the stored one, and sendBroadcast attaches
                    // it to every later broadcast.
                    if (copyrightnote != null)
                    {
                        outerInstance.brarivanApp.PresentationModel.ReportCopyRight = copyrightnote;
                    }
                }
                catch (System.Exception exception)
                {
                    outerInstance.handleException(exception);
                }
            }
        }

        /// <summary>
        /// Follows the same flow as the LIF query, keyed by wst id strings. Cached ESP entries are
        /// reused, each missing id gets an ESPConsumer4WST, and all consumers write into the shared
        /// resultModel, which the last consumer's callback broadcasts.
        /// </summary>
        private void doQueryESPs4WST(string[] wstIds)
        {
            bool[] dowait = new bool[] { true };
            if (wstIds == null || wstIds.Length == 0) { handleException(new System.Exception("No given wsts for esp query.")); return; }

            ESPSearchModel espModel = brarivanApp.PresentationModel.ESPSearchModel;
            J2CList<ESP> resultModel = new J2CArrayList<ESP>();
            J2CVector<string> toBeSearched = new J2CVector<string>();
            J2CVector<ESP> cachedVector = new J2CVector<ESP>();
            checkESPModel(wstIds, espModel, toBeSearched, cachedVector);
            // Both lists are empty only when every id was null.
            if (toBeSearched.Count <= 0 && cachedVector.Count <= 0) { handleException(new System.Exception("no esps to be found.")); return; }

            if (toBeSearched.Count <= 0)
            {
                sendBroadcast(null, "using cache: " + ConvertX.ToString(cachedVector.Count) + " esps.", false, null, cachedVector.ToArray());
                setExecutionStatus(dowait, false);
                return;
            }

            bool[] rcloggedon = new bool[1];
            ESPConsumer4WST[] consumer = new ESPConsumer4WST[toBeSearched.Count];
            ESPConsumer4WST.Callback callback = new ESPConsumer4WSTCallbackI2N(this, cachedVector, espModel, rcloggedon, dowait, resultModel);
            for (int i = 0; i < consumer.Length; i++)
            {
                consumer[i] = new ESPConsumer4WST(brarivanApp, toBeSearched[i], resultModel, i < consumer.Length - 1 ? null : callback);
            }
            executeQueryWithRelogin(consumer, null, dowait, true, rcloggedon);
            lock (mutex)
            {
                if (dowait[0])
                {
                    Monitor.Wait(mutex, TimeSpan.FromMilliseconds(WAIT_FOR_SERVICE_DELAY));
                }
            }
        }

        private sealed class ESPConsumer4WSTCallbackI2N : ESPConsumer4WST.Callback
        {
            private readonly ReportService outerInstance;
            internal readonly J2CVector<ESP> cachedVector;
            internal readonly ESPSearchModel espModel;
            internal readonly bool[] rcloggedon;
            internal readonly bool[] dowait;
            internal readonly J2CList<ESP> resultModel;
            internal ESPConsumer4WSTCallbackI2N(ReportService outerInstance, J2CVector<ESP> cachedVector, ESPSearchModel espModel, bool[] rcloggedon, bool[] dowait, J2CList<ESP> resultModel)
            {
                this.outerInstance = outerInstance;
                this.cachedVector = cachedVector;
                this.espModel = espModel;
                this.rcloggedon = rcloggedon;
                this.dowait = dowait;
                this.resultModel = resultModel;
            }

            public bool onConsumerPreExecution()
            {
                return true;
            }

            /// <summary>
            /// Adds everything collected in resultModel to the ESP model, then broadcasts looked-up
            /// entries before cached ones. dowait is released in finally on every path.
            /// </summary>
            public void onConsumerPostExecution()
            {
                try
                {
                    lock (rcloggedon)
                    {
                        if (!rcloggedon[0])
                        {
                            outerInstance.sendBroadcast(null, "failed to login", true, null, null);
                            return;
                        }
                    }

                    espModel.addAll(resultModel, null, null);
                    J2CVector<ESP> response = new J2CVector<ESP>();
                    response.AddRange(resultModel);
                    response.AddRange(cachedVector);
                    outerInstance.sendBroadcast(null, "lookedup esps: " + ConvertX.ToString(resultModel.Count) + "; cached esps: " + ConvertX.ToString(cachedVector.Count), false, null, response.ToArray());
                }
                catch (System.Exception exception)
                {
                    outerInstance.handleException(exception);
                }
                finally
                {
                    outerInstance.setExecutionStatus(dowait, false);
                }
            }
        }

        /// <summary>
        /// Unlike the LIF check, there is no age limit. Any ESP whose wstId plain string equals the
        /// id counts as cached, and every matching entry is added, so one id can yield several. Ids
        /// with no match are queued once each.
        /// </summary>
        private void checkESPModel(string[] @params, ESPSearchModel espModel, J2CVector<string> toBeSearched, J2CVector<ESP> cachedVector)
        {
            for (int i = 0; i < @params.Length; i++)
            {
                if (@params[i] != null)
                {
                    bool found = false;
                    foreach (ESP item in espModel.List)
                    {
                        if (@params[i].Equals(item.wstId.toPlainString()))
                        {
                            cachedVector.Add(item);
                            found = true;
                        }
                    }
                    if (!found && toBeSearched.IndexOf(@params[i]) < 0) toBeSearched.Add(@params[i]);
                }
            }
        }

        /// <summary>
        /// Removes every ESP whose wstId matches any given id. The scan runs backwards so RemoveAt
        /// does not skip the next entry. Null ids are ignored, and nothing is broadcast on success.
        /// </summary>
        private void doClearESPs4WST(string[] wstIds)
        {
            if (wstIds == null || wstIds.Length == 0) { handleException(new System.Exception("No given wsts for esp query.")); return; }
            J2CList<ESP> espModel = brarivanApp.PresentationModel.ESPSearchModel.List;
            for (int i = 0; i < wstIds.Length; i++)
            {
                if (wstIds[i] != null)
                {
                    for (int j = espModel.Count - 1; j >= 0; j--)
                    {
                        if (wstIds[i].Equals(espModel[j].wstId.toPlainString()))
                        {
                            espModel.RemoveAt(j);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors the EKS statistics query without the alarm steps. After a server query with a
        /// successful login, it may also refresh promoted products.
        /// </summary>
        private void doQueryABOStatistics(Boolean monitorservice)
        {
            bool[] dowait = new bool[] { true };
            bool[] rcloggedon = new bool[1];
            UserCredentials uc = brarivanApp.UserCredentials;
            Boolean weHaveNoCredentials = uc == null || string.IsNullOrEmpty(uc.usr) || string.IsNullOrEmpty(uc.host);
            if (brarivanApp.PresentationModel.ABOStatistics != FoodAppConstant.ABOStatisticDummy)
            {
                sendBroadcast(null, "using cache abostatistics", false, null, new Parcelable[] { brarivanApp.PresentationModel.ABOStatistics });
                setExecutionStatus(dowait, false);
                return;
            }


            SharedPreferences localprefs = getSharedPreferences(FoodAppConstant.ABO_STATISTICS_PREF_KEY, 0);
            ABOStatistics oldprefsabostats = ABOStatistics.instanceFromPreferences(localprefs, PERSISTENT_ABO_STATISTICS_PREFIX);
            if (oldprefsabostats != null)
            {
                brarivanApp.PresentationModel.ABOStatistics = oldprefsabostats;
            }

            if (monitorservice)
            {
                ABOStatistics currentstats;
                if ((currentstats = brarivanApp.PresentationModel.ABOStatistics) != FoodAppConstant.ABOStatisticDummy)
                {
                    long prefrfakt = brarivanApp.getPreference("foodapp.monitor.refresh.factor", 1L);
                    long delay = FoodAppConstant.ALARMMGR_INTERVAL_TIMEOUT * prefrfakt;
                    if (currentstats.BeanStmp + delay > DateTimeHelperClass.CurrentUnixTimeMillis())
                    {
                        sendBroadcast(null, "delay refresh abostatistics until " + DateFormat.getDateTimeInstance().format(new DateTimeMillis(currentstats.BeanStmp + delay).getDateTime()), false, null, new Parcelable[] { brarivanApp.PresentationModel.ABOStatistics });
                        setExecutionStatus(dowait, false);
                        return; // nop: cache timeout not reached for query                    
                    }
                }
            }

            if (weHaveNoCredentials || !brarivanApp.NetworkConnected)
            {
                sendBroadcast(null, "using offline abostatistics", false, null, new Parcelable[] { brarivanApp.PresentationModel.ABOStatistics });
                setExecutionStatus(dowait, false);
                return;
            }

            executeQueryWithRelogin(new ABOStatisticsConsumer(brarivanApp, new ABOStatisticsConsumerCallBackI2N(this, oldprefsabostats, rcloggedon, localprefs, dowait)), null, dowait, true, rcloggedon);
            lock (mutex)
            {
                if (dowait[0])
                {
                    Monitor.Wait(mutex, TimeSpan.FromMilliseconds(WAIT_FOR_SERVICE_DELAY));
                }
            }

            // Reached only on the server path. A timeout before the login response leaves
            // rcloggedon false, which skips the promoted products step.
            try
            {
                lock (rcloggedon)
                {
                    if (!rcloggedon[0])
                    {
                        return;
                    }
                }
                long lastquerystmp = localprefs.getLong(PERSISTENT_ABO_PROMOTED_UPDATE_STMP, 0);
                Boolean doquery = false;
                // Outside the monitor path, the promoted products query runs at most once per
                // REFRESH_ABOSTATISTICS_DELAY. For example, with a stored stamp of 0 it runs and
                // the current time is saved. The stamp is saved before the query, so a failed
                // query still counts.
                if (monitorservice || lastquerystmp < DateTimeHelperClass.CurrentUnixTimeMillis() - FoodAppConstant.REFRESH_ABOSTATISTICS_DELAY)
                {
                    doquery = true;
                    lastquerystmp = DateTimeHelperClass.CurrentUnixTimeMillis();
                    try
                    {
                        SharedPreferences.Editor editor = localprefs.edit();
                        editor.putLong(PERSISTENT_ABO_PROMOTED_UPDATE_STMP, lastquerystmp);
                        editor.commit();
                    }
                    catch (System.Exception exception)
                    {
                        handleException(exception);
                    }
                }
                if (doquery)
                {
                    doQueryPromotedProducts();
                }
            }
            catch (System.Exception exception)
            {
                handleException(exception);
            }

        }

        private sealed class ABOStatisticsConsumerCallBackI2N : ABOStatisticsConsumer.Callback
        {
            private readonly ReportService outerInstance;
            internal readonly ABOStatistics oldprefsabostats;
            internal readonly bool[] rcloggedon;
            internal readonly SharedPreferences localprefs;
            internal readonly bool[] dowait;
            internal ABOStatisticsConsumerCallBackI2N(ReportService outerInstance, ABOStatistics oldprefsabostats, bool[] rcloggedon, SharedPreferences localprefs, bool[] dowait)
            {
                this.outerInstance = outerInstance;
                this.oldprefsabostats = oldprefsabostats;
                this.rcloggedon = rcloggedon;
                this.localprefs = localprefs;
                this.dowait = dowait;
            }

            public bool onConsumerPreExecution()
            {
                return true;
            }

            /// <summary>
            /// Same handling as the EKS callback, except that a real result triggers only the
            /// update notification and nothing is recorded for alarms.
            /// </summary>
            public void onConsumerPostExecution(ABOStatistics aabostats)
            {
                try
                {
                    lock (rcloggedon)
                    {
                        if (!rcloggedon[0])
                        {
                            outerInstance.sendBroadcast(null, "failed to login", true, null, null);
                            return;
                        }
                    }

                    if (aabostats != null)
                    {
                        outerInstance.brarivanApp.PresentationModel.ABOStatistics = aabostats;
                    }
                    ABOStatistics newprefsabostats = outerInstance.brarivanApp.PresentationModel.ABOStatistics;
                    if (newprefsabostats != FoodAppConstant.ABOStatisticDummy)
                    {
                        newprefsabostats.putPreferences(localprefs, PERSISTENT_ABO_STATISTICS_PREFIX);
                        if (!newprefsabostats.Equals(oldprefsabostats))
                        {
                            outerInstance.sendNotificationUpdated(newprefsabostats);
                        }
                    }
                    outerInstance.sendBroadcast(null, "abo statistic read from server", false, null, new Parcelable[] { newprefsabostats });
                }
                catch (System.Exception exception)
                {
                    outerInstance.handleException(exception);
                }
                finally
                {
                    outerInstance.setExecutionStatus(dowait, false);
                }
            }
        }

        /// <summary>
        /// Uses the same text rules as the article tile, with product counts; for example, watched
        /// 1 gives the singular product message whatever the update count.
        /// </summary>
        private void sendNotification0(ABOStatistics serverstats)
        {
            string message;
            var title = "";
            if (serverstats.watchedProductCount == 1)
            {
                message = Resources.getString("dashboard_product_is_being_watched");
            }
            else
            {
                string count = serverstats.watchedProductCount >= 0 ? ConvertX.ToString(serverstats.watchedProductCount) : "0";
                message = Resources.getString("dashboard_products_are_being_watched").Replace("{0}", count);
            }
            if (serverstats.updatedProductCount <= 0)
            {
                title = Resources.getString("dashboard_header_no_ingredient_updates");
            }
            else
            {
                title = Resources.getString("dashboard_header_ingredient_updates") + ": " + serverstats.updatedProductCount;
            }
            try
            {
                updateTile(title, message, Math.Max(serverstats.updatedProductCount, 0), Math.Max(serverstats.watchedProductCount, 0), serverstats.BeanStmp, false, 1092, "ic_stat_ping_notification_info", "ic_launcher");
            }
            catch (System.Exception exception)
            {
                handleException(exception);
            }
        }

        /// <summary>
        /// Sends one table to the server: a header row ESP_ID / ESA_BITS, then one row per alarm
        /// entry holding its notifyRequiredEspId and the value 15. It calls executeQuery directly,
        /// without the re-login wrapper, and waits for LoginConsumerI2N2.
        /// </summary>
        private void doESASetQuit(J2CList<WSTPRSEUpdated> resultlist)
        {
            J2CVector<string[]> valueslist = new J2CVector<string[]>();
            foreach (WSTPRSEUpdated updated in resultlist)
            {
                valueslist.Add(new string[] { updated.notifyRequiredEspId.toPlainString(), ConvertX.ToString(15) });
            }
            if (valueslist.Count <= 0) return;

            // The header is inserted after the emptiness check, so an empty list never sends a
            // header alone.
            valueslist.Insert(0, new string[] { "ESP_ID", /*ESA_BITS*/"ESA_BITS" });
            Property[] properties = new Property[] { new Property("EKS_SELLYREPORT", "ESA_SET_QUIT4MOBILE", valueslist.ToArray()) };

            bool[] dowait = new bool[] { true };
            executeQuery(new LoginConsumerI2N2(this, dowait), properties, dowait, true);
            lock (mutex)
            {
                if (dowait[0])
                {
                    Monitor.Wait(mutex, TimeSpan.FromMilliseconds(WAIT_FOR_SERVICE_DELAY));
                }
            }
        }

        /// <summary>
        /// Only releases the wait; the login fields it requests are not read.
        /// </summary>
        private sealed class LoginConsumerI2N2 : LoginConsumer
        {
            private readonly ReportService outerInstance;
            internal readonly bool[] dowait;
            internal LoginConsumerI2N2(ReportService outerInstance, bool[] dowait) : base(outerInstance)
            {
                this.outerInstance = outerInstance;
                this.dowait = dowait;
            }

            public override void executeResponse()
            {
                outerInstance.setExecutionStatus(dowait, false);
            }
        }

        /// <summary>
        /// Reads the screenshot file for each name in CACHE_FILE_DRAW in order and keeps the first
        /// two non-empty ones. For example, with names a, b and c where a is missing, b and c are
        /// sent. With none found, nothing is sent.
        /// </summary>
        private void doSendCacheDrawFile()
        {
            J2CVector<sbyte[]> drawfilelst = new J2CVector<sbyte[]>();
            sbyte[][] allfilelist = new sbyte[FoodAppConstant.CACHE_FILE_DRAW.Length][];
            for (int i = 0; i < allfilelist.Length; i++)
            {
                allfilelist[i] = FoodAppUtils.readScreenshot(brarivanApp, FoodAppConstant.CACHE_FILE_DRAW[i]);
                if (allfilelist[i] != null && allfilelist[i].Length > 0)
                {
                    drawfilelst.Add(allfilelist[i]);
                    if (drawfilelst.Count >= 2) break;
                }
            }
            if (drawfilelst.Count <= 0) return;

            // Sent without the re-login properties; LoginConsumerI2N1 only releases the wait.
            Property[] properties = new Property[] { new Property("ENVIRONMENT", "SET_PING_CACHEDRAWFILE", drawfilelst.ToArray()) };
            bool[] dowait = new bool[] { true };
            executeQuery(new LoginConsumerI2N1(this, dowait), properties, dowait, true);
            lock (mutex)
            {
                if (dowait[0])
                {
                    Monitor.Wait(mutex, TimeSpan.FromMilliseconds(WAIT_FOR_SERVICE_DELAY));
                }
            }
        }

        private sealed class LoginConsumerI2N1 : LoginConsumer
        {
            private readonly ReportService outerInstance;
            internal readonly bool[] dowait;
            internal LoginConsumerI2N1(ReportService outerInstance, bool[] dowait) : base(outerInstance)
            {
                this.outerInstance = outerInstance;
                this.dowait = dowait;
            }

            public override void executeResponse()
            {
                outerInstance.setExecutionStatus(dowait, false);
            }
        }

        /// <summary>
        /// Runs a PromotedProductConsumer against the app's ABO search model and waits for it with
        /// the same bounded wait.
        /// </summary>
        private void doQueryPromotedProducts()
        {
            bool[] dowait = new bool[] { true };
            executeQuery(new PromotedProductConsumer(this, dowait), null, dowait, true);
            lock (mutex)
            {
                if (dowait[0])
                {
                    Monitor.Wait(mutex, TimeSpan.FromMilliseconds(WAIT_FOR_SERVICE_DELAY));
                }
            }
        }

        private sealed class PromotedProductConsumer : ABOConsumer
        {
            private readonly ReportService outerInstance;
            internal readonly bool[] dowait;
            internal PromotedProductConsumer(ReportService outerInstance, bool[] dowait) : base(outerInstance.brarivanApp, null, outerInstance.brarivanApp.PresentationModel.ABOSearchModel, true, 0, null, true)
            {
                this.outerInstance = outerInstance;
                this.dowait = dowait;
            }

            /// <summary>
            /// The base consumer handles the response first, then the tile shows the result model.
            /// The wait is released in finally even when either step throws, and the exception then
            /// propagates out of executeResponse.
            /// </summary>
            public override void executeResponse()
            {
                try
                {
                    base.executeResponse();
                    outerInstance.updateTile(resultmodel);
                }
                finally
                {
                    outerInstance.setExecutionStatus(dowait, false);
                }
            }
        }

        /// <summary>
        /// Overload for promoted products; passes the whole ABO result model to the tile handler.
        /// </summary>
        private void updateTile(ABOSearchModel resultmodel)
        {
            brarivanApp.DeferredPlatformHandler.getTileNotification().handleUpdates4Report(resultmodel);
        }

        /// <summary>
        /// Turns a ReportQUERY into request properties and runs a report consumer behind the
        /// re-login properties. The consumer answers with a new ReportQUERY describing the server's
        /// lists and selections.
        /// </summary>
        private void doQueryPERIODEntities(ReportQUERY aquery)
        {
            bool[] dowait = new bool[] { true };
            bool[] rcloggedon = new bool[1];
            ServiceBrarivanReportConsumer consumer = new ServiceBrarivanReportConsumer(brarivanApp, this, dowait, rcloggedon);
            Property[] properties = null;
            if (aquery != null)
            {
                J2CVector<Property> properties2 = new J2CVector<Property>();
                // selectedIndexes must have at least these eight positions, and a negative entry
                // leaves that selector out. For example, {2, -1, -1, -1, -1, -1, -1, -1} adds only
                // SET_QUERYRANGE_BY_POS with the one-element array {2}.
                string[] pnames = new string[] {"SET_QUERYRANGE_BY_POS", "SET_PERIOD_BY_POS", "SET_EKG_BY_POS", "SET_EKF_BY_POS", "SET_LIF_BY_POS", "SET_LFK_BY_POS", "SET_WGR_BY_POS", "SET_WUG_BY_POS"} ;
                // A batch id is sent only when it is positive.
                if (aquery.bat_id > 0)
                    properties2.add(new Property("PERIOD_SELLYREPORT", "SET_BSK_BAT_ID", BigDecimal.valueOf(aquery.bat_id)));

                for (int i = 0; i < pnames.Length; i++)
                {
                    if (aquery.selectedIndexes[i] >= 0)
                        properties2.add(new Property("QUERY_SELLYREPORT", pnames[i], new int[] { aquery.selectedIndexes[i] }));
                }
                // A negative reportSelector leaves the report selection out of the request.
                if (aquery.reportSelector >= 0)
                    properties2.add(new Property("PERIOD_SELLYREPORT", "SET_REPORT_BY_POS", new int[] { aquery.reportSelector }));
                properties = properties2.ToArray();
            }
            executeQueryWithRelogin(consumer, properties, dowait, true, rcloggedon);
            lock (mutex)
            {
                if (dowait[0])
                {
                    Monitor.Wait(mutex, TimeSpan.FromMilliseconds(WAIT_FOR_SERVICE_DELAY));
                }
            }
        }

        /// <summary>
        /// Uses fresh search models created for this query, so the shared models in the
        /// presentation model are left untouched.
        /// </summary>
        private sealed class ServiceBrarivanReportConsumer : BrarivanReportConsumer
        {
            private readonly ReportService outerInstance;
            internal readonly bool[] dowait;
            internal readonly bool[] rcloggedon;
            public ServiceBrarivanReportConsumer(FoodApp app, ReportService outerInstance, bool[] dowait, bool[] rcloggedon) : base(app, new ReportRangeSearchModel(app, null), new ReportPeriodSearchModel(app, null), new EKGSearchModel(app, null), new EKFSearchModel(app, null), new ELLSearchModel(app, null), new LKDSearchModel(app, null), new WGRSearchModel(app, null), new WUGSearchModel(app, null))
            {
                this.outerInstance = outerInstance;
                this.dowait = dowait;
                this.rcloggedon = rcloggedon;
            }

            public override void executeResponse()
            {
                try
                {
                    lock (rcloggedon)
                    {
                        if (!rcloggedon[0])
                        {
                            outerInstance.sendBroadcast(null, "failed to login", true, null, null);
                            return;
                        }
                    }

                    // Once the base consumer has filled the eight models, their lists and
                    // selections are packed into one ReportQUERY with a new unique id, the current
                    // host, the session id and the report names, and broadcast to the caller.
                    base.executeResponse();
                    ReportQUERY query = new ReportQUERY(BigDecimal.valueOf(FoodAppUtils.nextUniqueID()), outerInstance.ServletWriter.defaultHost, outerInstance.ServletWriter.sessionId, rangeSearchModel.List.ToArray(), periodSearchModel.List.ToArray(), ekgSearchModel.List.ToArray(), ekfSearchModel.List.ToArray(), ellSearchModel.List.ToArray(), lkdSearchModel.List.ToArray(), wgrSearchModel.List.ToArray(), wugSearchModel.List.ToArray(), rangeSearchModel.Selected, periodSearchModel.Selected, ekgSearchModel.Selected, ekfSearchModel.Selected, ellSearchModel.Selected, lkdSearchModel.Selected, wgrSearchModel.Selected, wugSearchModel.Selected, reportNames);
                    outerInstance.sendBroadcast(null, "lookedup sellyreport query: " + query.id.toPlainString(), false, null, new Parcelable[] { query });
                }
                catch (System.Exception exception)
                {
                    outerInstance.handleException(exception);
                }
                finally
                {
                    outerInstance.setExecutionStatus(dowait, false);
                }
            }
        }
    }
}
