/*
 * Keeps a registry of broadcast receivers keyed by intent action and builds the explicit intents
 * that start or stop the app's background services, using the application object as context.
 * Registering, unregistering and dispatching all lock the same map, so each selector has at most
 * one receiver, and sendServiceBroadcast2Receiver later finds that receiver again by intent
 * action. Each start method creates an intent for one service class, lets an optional
 * StartServiceCallback add command extras, then adds host or preference extras and starts the
 * service. Nested callback classes supply those commands, and most methods pass exceptions to the
 * application's handleException instead of throwing them.
 */
using System;
using com.selriro.brarivan.j2pcl.util;
using System.Collections;

using android.content;
using android.text;

using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.service;
using com.selriro.brarivan.app.model;

namespace com.selriro.brarivan.cloud.model
{
	public class FoodAppServices
	{
		private const string LOGTAG = "FoodAppServices";

		/// <summary>
		/// Maps an action string to the receiver registered for it, and also serves as the lock for
		/// every access to the registry.
		/// </summary>
		private readonly Hashtable<string, BroadcastReceiver> broadcastReceiverMap;


		/// <summary>
		/// Used as the Context for intents and receiver registration, as the source of hosts,
		/// credentials and preferences, and as the sink for caught exceptions.
		/// </summary>
		private readonly com.selriro.brarivan.cloud.app.FoodApp sellyapplet;

		public FoodAppServices(com.selriro.brarivan.cloud.app.FoodApp sellyapplet)
		{
            this.sellyapplet = sellyapplet;

			this.broadcastReceiverMap = new Hashtable<string, BroadcastReceiver>();
		}

		/// <summary>
		/// Returns the receiver already stored for the selector, or else asks the callback to
		/// create one and registers it for that single action. A null selector returns null, and a
		/// null callback with no stored receiver also returns null, so passing null works as a
		/// plain lookup.
		/// </summary>
		public virtual BroadcastReceiver registerServiceBroadcastReceiver(string msgselector, Callback callback)
		{
			lock (this.broadcastReceiverMap)
			{
				return this.registerServiceBroadcastReceiver0(msgselector, callback);
			}
		}

		private BroadcastReceiver registerServiceBroadcastReceiver0(string msgselector, Callback callback)
		{
			try
			{
				if (msgselector == null)
				{
					return null;
				}

				// If a receiver already exists it is returned as it is and the callback is never
				// called, so a second registration with a different callback keeps the first
				// receiver.
				BroadcastReceiver reference = this.broadcastReceiverMap[msgselector];
				if (reference != null)
				{
					return reference;
				}

				if (callback==null)
				{
					return null;
				}

				BroadcastReceiver receiver= callback.createReceiver(msgselector);

				IntentFilter intentFilter= new IntentFilter(msgselector);

				this.broadcastReceiverMap[msgselector] = receiver;

				sellyapplet.registerReceiver(receiver, intentFilter);

				return receiver;
			}
			catch (System.Exception e)
			{
				sellyapplet.handleException(e);
			}
			// Reached only after an exception has been handled.
			return null;
		}

		/// <summary>
		/// A null or unknown selector does nothing; otherwise the receiver is taken out of the map
		/// and unregistered from the application.
		/// </summary>
		public virtual void unregisterServiceBroadcastReceiver(string msgselector)
		{
			lock (this.broadcastReceiverMap)
			{
				this.unregisterServiceBroadcastReceiver0(msgselector);
			}
		}

		private void unregisterServiceBroadcastReceiver0(string msgselector)
		{
			try
			{
				if (msgselector == null)
				{
					return;
				}

				BroadcastReceiver receiver = this.broadcastReceiverMap[msgselector];
				if (receiver == null)
				{
					return;
				}
				// The entry is removed before the platform call, so the selector is freed even if
				// unregisterReceiver throws.
				this.broadcastReceiverMap.Remove(msgselector);

				sellyapplet.unregisterReceiver(receiver);
			}
			catch (System.Exception e)
			{
				sellyapplet.handleException(e);
			}
		}

		/// <summary>
		/// Each receiver is unregistered in its own try block, so one failure does not skip the
		/// rest, and the map is cleared afterwards.
		/// </summary>
		public virtual void unregisterAllBroadCastReceivers()
		{
			lock (this.broadcastReceiverMap)
			{
				this.unregisterAllBroadCastReceivers0();
			}
		}

		private void unregisterAllBroadCastReceivers0()
		{
			try
			{
				foreach (BroadcastReceiver receiver in this.broadcastReceiverMap.Values)
				{
					try
					{
						sellyapplet.unregisterReceiver(receiver);
					}
					catch (System.Exception e)
					{
						sellyapplet.handleException(e);
					}
				}
				this.broadcastReceiverMap.Clear();
			}
			catch (System.Exception e)
			{
				sellyapplet.handleException(e);
			}
		}

		/// <summary>
		/// Uses the stricter rule, so the service starts only if credentials exist or auto-login is
		/// possible.
		/// </summary>
		public virtual void startReportService(StartServiceCallback callback)
		{
			this.startReportService(callback, false);
		}

		/// <summary>
		/// The callback runs before the credential check, but the intent is discarded if the start
		/// is abandoned. The start is skipped only when there are no stored credentials, auto-login
		/// is impossible and startWithoutCredentials is false; for example, null credentials with
		/// canAutoLogin true still start the service, just without the credentials extra.
		/// </summary>
		public virtual void startReportService(StartServiceCallback callback, bool startWithoutCredentials)
		{
			try
			{
				Intent intent = new Intent(sellyapplet, typeof(ReportService));
				if (callback!=null)
				{
					callback.onStartService(intent);
				}

				UserCredentials userCredentials = sellyapplet.UserCredentials;
				if ((userCredentials == null) && (!sellyapplet.canAutoLogin()) && (!startWithoutCredentials))
				{
					return;
				}

				if (userCredentials != null)
				{
					// Sent as a two-element array with the user first and the password second.
					intent.putExtra("report.service.credentials", new string[] {userCredentials.usr, userCredentials.pwd});
				}
				intent.putExtra("report.service.host", sellyapplet.ReportHost);
				intent.putExtra("report.service.prefs", sellyapplet.PresentationModel.ApplicationPrefs);

				sellyapplet.startService(intent);
			}
			catch (System.Exception e)
			{
				sellyapplet.handleException(e);
			}
		}

		/// <summary>
		/// The service is stopped through an explicit intent naming its class, and exceptions are
		/// not caught here.
		/// </summary>
		private void stopMonitorService()
		{
			sellyapplet.stopService(new Intent(sellyapplet, typeof(MonitorService)));
		}

		private void stopReportService()
		{
			sellyapplet.stopService(new Intent(sellyapplet, typeof(ReportService)));
		}

		/// <summary>
		/// Unlike the report service there is no credential check; preferences are always attached.
		/// </summary>
		public virtual void startMonitorService(StartServiceCallback callback)
		{
			try
			{
				Intent intent = new Intent(sellyapplet, typeof(MonitorService));
				if (callback != null)
				{
					callback.onStartService(intent);
				}

				intent.putExtra("monitor.service.prefs", sellyapplet.PresentationModel.ApplicationPrefs);				

				sellyapplet.startService(intent);
			}
			catch (System.Exception e)
			{
				sellyapplet.handleException(e);
			}
		}

        /// <summary>
        /// The monitor receives the auto-credentials command together with the given credentials as
        /// its query parameters.
        /// </summary>
        public virtual void refreshMonitorService4Report(UserCredentials credentials)
        {
			this.startMonitorService(new StartServiceCallbackAnonymousInnerClassHelper(this, credentials));
        }

        private class StartServiceCallbackAnonymousInnerClassHelper : StartServiceCallback
        {
            private readonly FoodAppServices outerInstance;

            private UserCredentials credentials;

            public StartServiceCallbackAnonymousInnerClassHelper(FoodAppServices outerInstance, UserCredentials credentials)
            {
                this.outerInstance = outerInstance;
                this.credentials = credentials;
            }

            public virtual void onStartService(Intent intent)
            {
                intent.putExtra("monitor.service.cmd", ConvertX.ToString(ServerEventType4FoodAppConst.REPORT_SERVICE_SET_AUTO_CREDENTIALS));
                intent.putExtra("monitor.service.query.params", credentials);
            }
        }

        /// <summary>
        /// Two separate starts are needed because each intent holds only one value under
        /// monitor.service.cmd. The EKS refresh is sent first, then the ABO refresh.
        /// </summary>
        public virtual void refreshMonitorServiceAfterConnectivityChange()
        {
			this.startMonitorService(new StartServiceCallbackAnonymousInnerClassHelper2(this));

			this.startMonitorService(new StartServiceCallbackAnonymousInnerClassHelper3(this));
        }

        private class StartServiceCallbackAnonymousInnerClassHelper2 : StartServiceCallback
        {
            private readonly FoodAppServices outerInstance;

            public StartServiceCallbackAnonymousInnerClassHelper2(FoodAppServices outerInstance)
            {
                this.outerInstance = outerInstance;
            }

            public virtual void onStartService(Intent intent)
            {
                intent.putExtra("monitor.service.cmd", ConvertX.ToString(ServerEventType4FoodAppConst.REPORT_SERVICE_REFRESH_EKSSTATISTICS));
            }
        }

        private class StartServiceCallbackAnonymousInnerClassHelper3 : StartServiceCallback
        {
            private readonly FoodAppServices outerInstance;

            public StartServiceCallbackAnonymousInnerClassHelper3(FoodAppServices outerInstance)
            {
                this.outerInstance = outerInstance;
            }

            public virtual void onStartService(Intent intent)
            {
                intent.putExtra("monitor.service.cmd", ConvertX.ToString(ServerEventType4FoodAppConst.REPORT_SERVICE_REFRESH_ABOSTATISTICS));
            }
        }

		/// <summary>
		/// Meant for startReportService, since it writes the report.service.cmd key rather than the
		/// monitor key.
		/// </summary>
		public class InitServiceCallbackClearEKSStatistics : StartServiceCallback
		{
            public virtual void onStartService(Intent intent)
            {
                intent.putExtra("report.service.cmd", ConvertX.ToString(ServerEventType4FoodAppConst.REPORT_SERVICE_CLEAR_EKSSTATISTICS));
            }

		}

		public class InitServiceCallbackClearABOStatistics : StartServiceCallback
		{
            public virtual void onStartService(Intent intent)
            {
                intent.putExtra("report.service.cmd", ConvertX.ToString(ServerEventType4FoodAppConst.REPORT_SERVICE_CLEAR_ABOSTATISTICS));
            }
		}

        /// <summary>
        /// True only when the name found for the current PID ends with the monitor suffix; a null
        /// or empty name gives false.
        /// </summary>
        public virtual bool MonitorServiceProcess
        {
            get
            {
				string appName= FoodAppUtils.getAppNameByPID(sellyapplet);
				return !TextUtils.isEmpty(appName) && appName.EndsWith(":BrarivanFoodCloudMonitorService", StringComparison.Ordinal);
            }

        }

        /// <summary>
        /// Same test as MonitorServiceProcess, but for the main app process suffix.
        /// </summary>
        public virtual bool PrimaryProcess
        {
            get
            {
            	string appName= FoodAppUtils.getAppNameByPID(sellyapplet);
				return !TextUtils.isEmpty(appName) && appName.EndsWith(":BrarivanFoodCloudApp", StringComparison.Ordinal);
            }

        }

        /// <summary>
        /// The command text comes from the enum's ToString, and the extras name the result message
        /// that should carry the refreshed statistics. File draw-cache sending is turned off.
        /// </summary>
        public class InitServiceCallbackQueryEKSStatistics : StartServiceCallback
        {
			
			public void onStartService(Intent intent)
			{
				intent.putExtra("report.service.cmd", ServerEventType4FoodAppEnum.REPORT_SERVICE_QUERY_EKSSTATISTICS.ToString());
				intent.putExtra("report.service.result.msg", ReportService.REPORT_SERVICE_RESULT_MSG_4_REFRESH_EKSSTATISTICS);

				intent.putExtra("report.service.send.file.draw.cache", false);
			}
        }

        public class InitServiceCallbackQueryABOStatistics : StartServiceCallback
        {
			
			public void onStartService(Intent intent)
			{
				intent.putExtra("report.service.cmd", ServerEventType4FoodAppEnum.REPORT_SERVICE_QUERY_ABOSTATISTICS.ToString());
				intent.putExtra("report.service.result.msg", ReportService.REPORT_SERVICE_RESULT_MSG_4_REFRESH_ABOSTATISTICS);
			}
        }	

		/// <summary>
		/// Any extra the callback set under the host key is overwritten, because the host is put
		/// after the callback has run; the same holds for the other start methods.
		/// </summary>
		public virtual void startPrinsService(StartServiceCallback callback)
		{
			try
			{
				Intent intent = new Intent(sellyapplet, typeof(PrinsService));
				if (callback != null)
				{							
					callback.onStartService(intent);
				}
				intent.putExtra("prins.service.host", sellyapplet.PrinsHost);

				sellyapplet.startService(intent);
			}
			catch (System.Exception e)
			{
				sellyapplet.handleException(e);
			}

		}

		/// <summary>
		/// The maximum cache age passed to the service is the presentation model's minimum
		/// ingredients update age.
		/// </summary>
		public virtual void startPRDXService(StartServiceCallback callback)
		{
			try
			{
				Intent intent = new Intent(sellyapplet, typeof(PRDXService));
				if (callback != null)
				{			
					callback.onStartService(intent);
				}
				intent.putExtra("prdx.service.host", sellyapplet.OrderHost);
				intent.putExtra("prdx.service.query.max.cache.age", sellyapplet.PresentationModel.MinIngredientsUpdateAge);

				sellyapplet.startService(intent);
			}
			catch (System.Exception e)
			{
				sellyapplet.handleException(e);
			}
		}

		/// <summary>
		/// Passes the current servlet session id together with the order host.
		/// </summary>
		public virtual void startPLBService(StartServiceCallback callback)
		{
			try
			{
				Intent intent = new Intent(sellyapplet, typeof(OrderService));
				if (callback != null)
				{
					callback.onStartService(intent);
				}

				intent.putExtra("order.service.session", sellyapplet.ServletWriter.sessionId);
				
				intent.putExtra("order.service.host", sellyapplet.OrderHost);

				sellyapplet.startService(intent);
			}
			catch (System.Exception e)
			{
				sellyapplet.handleException(e);
			}
		}

		/// <summary>
		/// Delegates to startPLBService, so it starts OrderService.
		/// </summary>
		public virtual void startOrderService(StartServiceCallback callback)
		{
			this.startPLBService(callback);
		}

		/// <summary>
		/// Hands the intent straight to the in-process receiver registered for its action and calls
		/// onReceive synchronously on the calling thread, with no system broadcast. The lock is
		/// held only for the lookup, so onReceive runs outside it. A null intent, a null action or
		/// no registered receiver does nothing.
		/// </summary>
		public virtual void sendServiceBroadcast2Receiver(Intent intent)
		{
			try
			{
				if (intent == null)
				{
					return;
				}

				string selector = intent.Action;
				if (selector == null)
				{
					return;
				}

				BroadcastReceiver receiver = null;

				lock (this.broadcastReceiverMap)
				{
					receiver = this.broadcastReceiverMap[selector];
				}
				if (receiver == null)
				{
					return;
				}

				receiver.onReceive(sellyapplet, intent);
			}
			catch (System.Exception e)
			{
				sellyapplet.handleException(e);
			}
		}

		/// <summary>
		/// Factory called only when no receiver is yet stored for the selector.
		/// </summary>
		public interface Callback
		{
			BroadcastReceiver createReceiver(string msgselector);
		}

	}

}
