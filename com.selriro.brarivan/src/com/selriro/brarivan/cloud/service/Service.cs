/*
 * Base for the app's intent services, which run their work against the application object instead
 * of their own context. The overridden context accessors and calls are sealed and forward to
 * brarivanApp, and the server connector and servlet writer also come from it. Queries go through
 * executeQuery, which hands a ServiceRPCListener to the server connector. Failure callbacks report
 * the error and clear a shared one-element dowait flag under mutex, waking threads waiting on it,
 * while a session invalidation retries the request once when allowed. The environment property
 * describing runtime, device and app is built on first use and cached.
 */
using System;
using System.Threading;

using android.app;
using android.content;
using android.content.pm;
using android.content.res;
using android.graphics;
using android.util;

using weldedex.brarivan.http.client;
using weldedex.brarivan.toolkit;
using weldedex.brarivan.transfer;

using com.selriro.brarivan.app.common;
using com.selriro.brarivan.app.model;
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.model;
using com.selriro.brarivan.j2pcl.lang;

namespace com.selriro.brarivan.cloud.service
{
	public abstract class Service<F, E>:IntentService where F:BrarivanPresentationInterface where E:BrarivanApp<F>
	{

		protected internal static readonly long WAIT_FOR_SERVICE_DELAY = FoodAppConstant.WAIT_FOR_SERVICE_DELAY;
		protected internal readonly E brarivanApp;
		private Property environProperty;

		/// <summary>
		/// The as cast yields null when the FoodApp is not an E, and every forwarding member then
		/// depends on that field.
		/// </summary>
		protected internal Service(FoodApp aFoodApp, string name):base(name)
		{
			this.brarivanApp = (object)aFoodApp as E;
		}

		protected ServletWriter ServletWriter
		{
			get
			{
				return brarivanApp.ServletWriter;
			}
		}

		protected ServerConnector ServerConnector
		{
			get
			{
				return brarivanApp.ServerConnector;
			}
		}

		/// <summary>
		/// Sink for every error the service and its listeners report, including those raised while
		/// building the environment property.
		/// </summary>
		public abstract void handleException(Exception exc);

		protected internal override void onHandleIntent(Intent intent)
		{
			onHandleIntent0(intent);
		}

		private void onHandleIntent0(Intent intent)
		{
		}

		/// <summary>
		/// The parcelable extra stored under intentPrefSelector replaces the application prefs
		/// after onHandleIntent0 runs; a subclass passing monitor.service.prefs would read the
		/// prefs AlarmReceiver attaches.
		/// </summary>
		protected internal virtual void onHandleIntent(Intent intent, string intentPrefSelector)
		{
			onHandleIntent0(intent);
			brarivanApp.PresentationModel.replaceApplicationPrefs(intent.getParcelableExtra(intentPrefSelector));
		}

		public sealed override Context ApplicationContext
		{
			get
			{
				return brarivanApp;
			}
		}
		public sealed override PackageManager PackageManager
		{
			get
			{
				return brarivanApp.PackageManager;
			}
		}
		public sealed override string PackageName
		{
			get
			{
				return brarivanApp.PackageName;
			}
		}
		public sealed override Resources Resources
		{
			get
			{
				return brarivanApp.Resources;
			}
		}
		public sealed override IDeferredPlatformHandler DeferredPlatformHandler
		{
			get
			{
				return brarivanApp.DeferredPlatformHandler;
			}
		}
		public sealed override string getString(int i)
		{
			return brarivanApp.getString(i);
		}
		public sealed override string getString(string resid)
		{
			return brarivanApp.getString(resid);
		}
		public sealed override object getSystemService(string str)
		{
			return brarivanApp.getSystemService(str);
		}
		public sealed override Intent registerReceiver(BroadcastReceiver br, IntentFilter @if)
		{
			return brarivanApp.registerReceiver(br, @if);
		}
		public sealed override void sendBroadcast(Intent i)
		{
			brarivanApp.sendBroadcast(i);
		}
		public sealed override ComponentName startService(Intent i)
		{
			return brarivanApp.startService(i);
		}
		public sealed override bool stopService(Intent i)
		{
			return brarivanApp.stopService(i);
		}
		public sealed override void unregisterReceiver(BroadcastReceiver br)
		{
			brarivanApp.unregisterReceiver(br);
		}
		public sealed override SharedPreferences getSharedPreferences(string str, int i)
		{
			return brarivanApp.getSharedPreferences(str, i);
		}
		/// <summary>
		/// Public entry to the protected onHandleIntent, letting code outside the service hierarchy
		/// drive an intent through it.
		/// </summary>
		public void onHandleIntentPub(Intent intent)
		{
			onHandleIntent(intent);
		}
		public sealed override void sendServiceBroadcast2Receiver(Intent i)
		{
			brarivanApp.sendServiceBroadcast2Receiver(i);
		}
		public sealed override object getSQLiteIPlatform()
		{
			return brarivanApp.getSQLiteIPlatform();
		}
		public sealed override SharedPreferences getDefaultSharedPreferences()
		{
			return brarivanApp.getDefaultSharedPreferences();
		}
		public sealed override void setDefaultSharedPreferencesValues(int resId, bool readAgain)
		{
			brarivanApp.setDefaultSharedPreferencesValues(resId, readAgain);
		}

		/// <summary>
		/// The value is cached after the first call, including when building the text failed:
		/// environ then stays null and the cached property carries it, so later calls do not retry.
		/// </summary>
		protected internal virtual Property SetEnvironmentProperty
		{
			get
			{
				if (environProperty != null)
				{
					return environProperty;
				}
				string environ = null;
				try
				{
					string deviceid = brarivanApp.PresentationModel.getPrefString("foodapp.uuid.device", null);

					string pid = FoodAppUtils.getAppNameByPID(brarivanApp);
					int vcode = FoodAppUtils.getVersionCode((FoodApp)(object)brarivanApp);
					string vname = FoodAppUtils.getVersionName((FoodApp)(object)brarivanApp);
					string distchannel = ConvertX.ToString(FoodAppUtils.getDistributionChannel((FoodApp)(object)brarivanApp));

					long bstcount = brarivanApp.PresentationModel.getPrefLong("i.device.submitted.bst.count", 0);
					long wstcount = brarivanApp.PresentationModel.getPrefLong("i.foodapp.ekp0.show.wstprse.count", 0);
					string prdxdbstat = brarivanApp.PresentationModel.getPrefString("i.foodapp.prdx.db.statistics.msg", null);

					DisplayMetrics metrics = Resources.DisplayMetrics;
					// Tablet mode is judged from the larger screen side, e.g. 1920 for a 1080 by
					// 1920 display.
					Point size = new Point(metrics.widthPixels, metrics.heightPixels);

					// Fields are joined with "; " and grouped by CRLF; the two counters appear as
					// key=value only when non-zero, so bstcount 3 and wstcount 0 give
					// "i.device.submitted.bst.count=3; ; " before the db statistics text.
					environ = SystemX.getProperty("java.vendor") + "; " + SystemX.getProperty("java.vendor.url") + "; " + SystemX.getProperty("java.version") + "; " + SystemX.getProperty("java.vm.version") + "; " + SystemX.getProperty("os.arch") + "; " + SystemX.getProperty("os.name") + "; " + SystemX.getProperty("os.version") + "; " + (deviceid != null ? deviceid : "") + ";\r\n" + (pid != null ? pid : "") + "; " + ConvertX.ToString(vcode) + "; " + (vname != null ? vname : "") + "; " + (distchannel != null ? distchannel : "") + ";\r\n" + (bstcount != 0 ? "i.device.submitted.bst.count=" + ConvertX.ToString(bstcount) : "") + "; " + (wstcount != 0 ? "i.foodapp.ekp0.show.wstprse.count=" + ConvertX.ToString(wstcount) : "") + "; " + (prdxdbstat != null ? prdxdbstat : "") + ";\r\nthemeFactor: " + ConvertX.ToString(((FoodApp)(object)brarivanApp).ThemeFactor) + "; screenRatio: " + ConvertX.ToString(((FoodApp)(object)brarivanApp).ScreenRatio) + "; screen: " + ConvertX.ToString(size) + "; tabletmode: " + ConvertX.ToString(((FoodApp)(object)brarivanApp).PresentationModel.isWST7TabletMode(System.Math.Max(size.x, size.y))) + "; ";
				}
				catch (Exception except)
				{
					handleException(except);
				}

				environProperty = new Property("ENVIRONMENT", "ENV_PRELOAD4CTX", new String[] {"1", "", "", "", "", "100", environ, "", ServletWriter.ucid});
				return environProperty;
			}
		}

		/// <summary>
		/// Setting and pulsing under the same lock lets a thread waiting on mutex for dowait[0] to
		/// change see the new value as it wakes; dowait is an array so the listener and the
		/// requester share one flag.
		/// </summary>
		protected internal virtual void setExecutionStatus(bool[] dowait, bool flag)
		{
			lock (mutex)
			{
				dowait[0] = flag;
				Monitor.PulseAll(mutex);
			}
		}
		protected internal readonly object mutex = new object();

		/// <summary>
		/// Failure callbacks first let the app react to the event, then report the RPC's own
		/// exception or one named after the callback when it has none, and finally clear the wait
		/// flag.
		/// </summary>
		protected internal abstract class ServiceRPCListener:RPCListener
		{
			private readonly Service<F, E> outerInstance;

			internal readonly bool[] dowait;

			protected internal ServiceRPCListener(Service<F, E> outerInstance, bool[] dowait)
			{
				this.outerInstance = outerInstance;
				this.dowait = dowait;
			}

			public virtual void onNoNetworkAvailable(RPCEvent rpcevent)
			{
				outerInstance.brarivanApp.onNoNetworkAvailable(rpcevent);
				outerInstance.handleException(rpcevent.RpcException != null ? rpcevent.RpcException : new Exception("onNoNetworkAvailable"));
				outerInstance.setExecutionStatus(dowait, false);
			}

			public virtual void onNetworkException(RPCEvent rpcevent)
			{
				outerInstance.brarivanApp.onNetworkException(rpcevent);
				outerInstance.handleException(rpcevent.RpcException != null ? rpcevent.RpcException : new Exception("onNetworkException"));
				outerInstance.setExecutionStatus(dowait, false);
			}

			public virtual void onBackendException(RPCEvent rpcevent)
			{
				outerInstance.brarivanApp.onBackendException(rpcevent);
				outerInstance.handleException(rpcevent.RpcException != null ? rpcevent.RpcException : new Exception("onBackendException"));
				outerInstance.setExecutionStatus(dowait, false);
			}

			public abstract void onSessionInvalidated(RPCEvent rpcevent);
		}
		public override void onCreate()
		{
			base.onCreate();
		}

		public override void onDestroy()
		{
			// The connector is dismissed before the base teardown; a null connector is skipped.
			if (ServerConnector != null)
			{
				ServerConnector.dismiss();
			}
			base.onDestroy();
		}

		protected internal virtual void executeQuery(DataConsumer consumer, Property[] request, bool[] dowait, bool retryOk)
		{
			// A null consumer becomes an empty consumer array rather than an array holding null.
			executeQuery(consumer != null ? new DataConsumer[] {consumer} : new DataConsumer[0], request, dowait, retryOk);
		}
		protected internal virtual void executeQuery(DataConsumer[] consumer, Property[] request, bool[] dowait, bool retryOk)
		{
			// The listener keeps the consumers, request and retryOk so it can reissue the same
			// request after a session invalidation.
			ServerConnector.executeRequest(brarivanApp, request, null, consumer, new ServiceRPCListenerAnonymousInnerClassHelper(this, dowait, consumer, request, retryOk), false, null);
		}

		private class ServiceRPCListenerAnonymousInnerClassHelper : ServiceRPCListener
		{
			private readonly Service<F, E> outerInstance;

			private weldedex.brarivan.toolkit.DataConsumer[] consumer;
			private weldedex.brarivan.transfer.Property[] request;
			private bool[] dowait;
			private bool retryOk;

			public ServiceRPCListenerAnonymousInnerClassHelper(Service<F, E> outerInstance, bool[] dowait, weldedex.brarivan.toolkit.DataConsumer[] consumer, weldedex.brarivan.transfer.Property[] request, bool retryOk):base(outerInstance, dowait)
			{
				this.outerInstance = outerInstance;
				this.consumer = consumer;
				this.request = request;
				this.dowait = dowait;
				this.retryOk = retryOk;
			}

			/// <summary>
			/// With retryOk the request is resent once with retryOk false, so a second invalidation
			/// ends in failure instead of another retry; the early return leaves dowait to the
			/// retry's listener. If resending throws, or retry is not allowed, the invalidation is
			/// reported and dowait is cleared.
			/// </summary>
			public override void onSessionInvalidated(RPCEvent rpcevent)
			{
				outerInstance.brarivanApp.onSessionInvalidated(rpcevent);
				try
				{
					if (retryOk)
					{
						outerInstance.executeQuery(this.consumer, request, dowait, false);
						return;
					}
				}
				catch (Exception exc)
				{
					outerInstance.handleException(exc);
				}
				outerInstance.handleException(rpcevent.RpcException != null ? rpcevent.RpcException : new Exception("onSessionInvalidated"));
				outerInstance.setExecutionStatus(dowait, false);
			}
		}
	}
}
