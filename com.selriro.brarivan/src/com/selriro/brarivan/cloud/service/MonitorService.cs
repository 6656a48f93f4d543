/*
 * Runs background monitor commands delivered as intents. onHandleIntent reads the command, host
 * and credential extras, points ServletWriter at the chosen host, then either runs a statistics
 * refresh or stores report credentials. Both refresh paths use doPrepareRefreshStatistics to
 * resolve credentials from the presentation model or from auto-login preferences and to check the
 * network. They then start the report service through a callback that fills its intent, and block
 * on the inherited mutex until signalled or timed out. Failures go to handleException, and the
 * wakeful intent is completed afterwards whether or not the command failed.
 */
using System;
using System.Threading;
using android.text;
using com.selriro.brarivan.app.model;
using com.selriro.brarivan.cloud.model;
using com.selriro.brarivan.cloud.app;
namespace com.selriro.brarivan.cloud.service
{
	/// <summary>
	/// 监控报表启动服务.
	/// </summary>
    public abstract class MonitorService : Service< FoodAppPresentationModel, FoodApp>
    {

        // -- Fields ------
        public const String MONITOR_SERVICE_CMD = "monitor.service.cmd";
        /// <summary>
        /// These constants are intent extra keys; QUERY_PARAMS carries the parcelable
        /// UserCredentials read by the SET_AUTO_CREDENTIALS command.
        /// </summary>
        public const String MONITOR_SERVICE_QUERY_PARAMS = "monitor.service.query.params";
        public const String MONITOR_SERVICE_HOST = "monitor.service.host";
        public const String MONITOR_SERVICE_CREDENTIALS = "monitor.service.credentials";
        public const String MONITOR_SERVICE_PREFS = "monitor.service.prefs";
        public const String MONITOR_SERVICE_FOOTNOTE = "monitor.service.result.footnote";
        public const String MONITOR_SERVICE_BASELINE = "monitor.service.result.baseline";
        public const String MONITOR_SERVICE_RESULT_MSG = "monitor.service.result.msg";
        public const String MONITOR_SERVICE_RESULT = "monitor.service.result";
        public const String MONITOR_SERVICE_RESULT_INFO = "monitor.service.result.info";
        public const String MONITOR_SERVICE_RESULT_ISERROR = "monitor.service.result.iserror";
        public const String MONITOR_SERVICE_RESULT_EXCEPTION = "monitor.service.result.exception";

        /// <summary>
        /// Passed to the base constructor along with the app.
        /// </summary>
        public const String LOG_TAG = "MonitorService";

        // -- Constructors ------
        public MonitorService(FoodApp aFoodApp):base(aFoodApp,LOG_TAG) {}

        // -- Methods ------
        protected internal override void onHandleIntent(android.content.Intent intent)
        {
            // Perform service operations.

            try
            {
                base.onHandleIntent(intent, MonitorService.MONITOR_SERVICE_PREFS);

                String cmd = intent.getStringExtra(MonitorService.MONITOR_SERVICE_CMD);
                String resultMsg = intent.getStringExtra(MonitorService.MONITOR_SERVICE_RESULT_MSG);
                String host = intent.getStringExtra(MonitorService.MONITOR_SERVICE_HOST);
                String[] credentials = intent.getStringArrayExtra(MonitorService.MONITOR_SERVICE_CREDENTIALS);
                
                // A missing result-msg extra makes the action the MONITOR_SERVICE_RESULT_MSG key
                // itself.
                this.ResultMsgAction = resultMsg != null ? resultMsg : MonitorService.MONITOR_SERVICE_RESULT_MSG;

                // Host falls back to the app's OrderHost. Only when it differs from
                // ServletWriter.defaultHost is that default replaced and brarivanExecute cleared;
                // an unchanged host leaves both untouched.
                String Host = host != null ? host : brarivanApp.OrderHost;
                if (!Host.Equals(ServletWriter.defaultHost))
                {
                    ServletWriter.defaultHost = Host;
                    ServletWriter.brarivanExecute = null;
                }

                if (credentials != null)
                {
					// The array needs at least two entries, user then password. A shorter array
					// throws here and ends in the catch below before any command runs.
					brarivanApp.setUserCredentials(credentials[0], credentials[1], true, Host);
                }

                // A missing command is thrown so it reaches handleException through the catch, not
                // through the default branch.
                if (cmd == null) throw new Exception("No command!");
                switch (ServerEventType4FoodApp.valueOf(cmd))
                {
                    case ServerEventType4FoodAppEnum.REPORT_SERVICE_REFRESH_EKSSTATISTICS:
                        this.doRefreshEKSStatistics();
                        break;
                    case ServerEventType4FoodAppEnum.REPORT_SERVICE_REFRESH_ABOSTATISTICS:
                        this.doRefreshABOStatistics();
                        break;
                    case ServerEventType4FoodAppEnum.REPORT_SERVICE_SET_AUTO_CREDENTIALS:
                        // Stored credentials are what doPrepareRefreshStatistics reads first on
                        // later refreshes.
                        brarivanApp.PresentationModel.ReportCredentials = (UserCredentials)intent.getParcelableExtra(
                				MonitorService.MONITOR_SERVICE_QUERY_PARAMS);
                        break;
                    default:
                    	this.handleException(new Exception("Unsupported command: "+cmd));
                        break;
                }
            }
            catch (Exception e)
            {
                this.handleException(e);
            }

            try
            {
                // Kept in its own try after the command block, so the wakeful intent is completed
                // even when the command threw.
                android.support.v4.content.WakefulBroadcastReceiver.completeWakefulIntent(intent);
            }
            catch (Exception e)
            {
                this.handleException(e);
            }
        }
        
        private void sendBroadcast()
        {
        }

        /// <summary>
        /// Error paths in this class end here: the app handles the exception, then sendBroadcast
        /// runs.
        /// </summary>
        public override void handleException(System.Exception exception)
        {
            this.brarivanApp.handleException(exception);
            this.sendBroadcast();
        }
        
        private String resultMsgAction;
        /// <summary>
        /// Reads never yield null, because an unset or null-assigned value reads as
        /// MONITOR_SERVICE_RESULT_MSG.
        /// </summary>
        private String ResultMsgAction
        {
            get{
            	if (this.resultMsgAction == null)
            		return MonitorService.MONITOR_SERVICE_RESULT_MSG;
            	else
            		return this.resultMsgAction;
            }
            set{ this.resultMsgAction = value;}
        }
        
        private void doRefreshEKSStatistics()
        {
            // A one-element array lets the flag be handed to setExecutionStatus and still be read
            // below after that call.
            bool[] executionWaiting = new bool[]{true};
            
            UserCredentials uc = this.doPrepareRefreshStatistics();
            if(uc==null) return;
            
            // Nothing is started when the presentation model reports no refresh is needed.
            if(!brarivanApp.PresentationModel.isRefreshEKSStatisticsRequired(false,null)) return;
            
            brarivanApp.Services.startReportService(new RefreshEksStatisticsCallback());

            this.setExecutionStatus(executionWaiting,false);//等待
			
            //wait for service to complete.
			lock(this.mutex)
			{	
				// Checking the flag under the lock skips the wait if it is already cleared.
				// Monitor.Wait needs the lock held and returns on a pulse of mutex or after
				// WAIT_FOR_SERVICE_DELAY milliseconds, whichever comes first.
				if(executionWaiting[0])
					Monitor.Wait(this.mutex, TimeSpan.FromMilliseconds(WAIT_FOR_SERVICE_DELAY));// Halt!!!
			}
        }
        /// <summary>
        /// Returns null to cancel a refresh. Otherwise it applies report credentials to the app and
        /// sets ReportHost, preferring the model's stored credentials over auto-login preferences.
        /// </summary>
        private UserCredentials doPrepareRefreshStatistics()
        {
            UserCredentials uc = this.brarivanApp.PresentationModel.ReportCredentials;
            if (uc == null)
            {
                String availableReport = this.brarivanApp.getPreference(ReportService.AUTOLOGINSET4REPORT);
                // Auto-login applies only when the stored preference is exactly "true"; null or
                // any other text cancels.
                if (!"true".Equals(availableReport)) return null;
                String rusr = this.brarivanApp.getPreference(ReportService.AUTOLOGINUSR4REPORT);
                String rpwd = this.brarivanApp.getPreference(ReportService.AUTOLOGINPWD4REPORT);
                String rhost = this.brarivanApp.getPreference(ReportService.AUTOLOGINHOST4REPORT);
                // Whitespace-only values count as missing, as do nulls.
                if (rusr == null || rusr.Trim().Length <= 0) return null;
                if (rpwd == null || rpwd.Trim().Length <= 0) return null;
                if (rhost == null || rhost.Trim().Length <= 0) return null;
                UserCredentials newCredentials = new UserCredentials(rusr, rpwd, true, rhost);
                // Caching the built credentials in the model means later calls take the else
                // branch without rereading preferences.
                this.brarivanApp.PresentationModel.ReportCredentials = newCredentials;
                this.brarivanApp.setUserCredentials(rusr, rpwd, true, rhost);
                this.brarivanApp.ReportHost = rhost;
            }
            else
            {
                this.brarivanApp.setUserCredentials(uc.usr, uc.pwd, true, uc.host);
                this.brarivanApp.ReportHost = uc.host;
            }
            
            // The result is read back from the app, not from newCredentials, so the values
            // setUserCredentials actually stored are what get checked.
            UserCredentials result = this.brarivanApp.UserCredentials;
            // TextUtils.isEmpty treats null and zero length alike; the password is not rechecked
            // here.
            if (TextUtils.isEmpty(result.usr) || TextUtils.isEmpty(result.host)) return null;
            //      net
            if (!this.brarivanApp.NetworkConnected) return null;
            
            return result;
        }
        
        public override void onDestroy()
        {
            base.onDestroy();
        }

        /// <summary>
        /// Same sequence as doRefreshEKSStatistics, gated by isRefreshABOStatisticsRequired and
        /// started with RefreshAboStatisticsCallback.
        /// </summary>
        private void doRefreshABOStatistics()
        {
            bool[] executionWaiting = new bool[]{true};
            
            UserCredentials uc = this.doPrepareRefreshStatistics();
            if(uc==null) return;
            
            if(!brarivanApp.PresentationModel.isRefreshABOStatisticsRequired(false,null)) return;
      
            brarivanApp.Services.startReportService(new RefreshAboStatisticsCallback());

            this.setExecutionStatus(executionWaiting,false);//等待
			
            //wait for service to complete.
			lock(this.mutex)
			{	
				if(executionWaiting[0])
					Monitor.Wait(this.mutex, TimeSpan.FromMilliseconds(WAIT_FOR_SERVICE_DELAY));// Halt!!!
			}
        }

        /// <summary>
        /// Fills the report service intent with the ABO refresh command and its result message
        /// action before the service starts.
        /// </summary>
        private sealed class RefreshAboStatisticsCallback : StartServiceCallback
        {
            public void onStartService(android.content.Intent intent)
            {
				intent.putExtra("report.service.cmd",ConvertX.ToString(ServerEventType4FoodAppConst.REPORT_SERVICE_REFRESH_ABOSTATISTICS));
				intent.putExtra("report.service.result.msg",ReportService.REPORT_SERVICE_RESULT_MSG_4_REFRESH_ABOSTATISTICS);
            }
        }

        /// <summary>
        /// Fills the report service intent for the EKS refresh. Unlike the ABO callback, it also
        /// sets the draw-cache flag.
        /// </summary>
        private sealed class RefreshEksStatisticsCallback : StartServiceCallback
        {
            public void onStartService(android.content.Intent intent)
            {
				intent.putExtra("report.service.cmd",ConvertX.ToString(ServerEventType4FoodAppConst.REPORT_SERVICE_REFRESH_EKSSTATISTICS));
				intent.putExtra("report.service.result.msg",ReportService.REPORT_SERVICE_RESULT_MSG_4_REFRESH_EKSSTATISTICS);
                // Only the EKS refresh sends this flag.
                intent.putExtra("report.service.send.file.draw.cache",true);
            }
        }
    }
}
