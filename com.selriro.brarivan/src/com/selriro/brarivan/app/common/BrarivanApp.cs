/*
 * An abstract application base that ties the UI, a presentation model and a server connection
 * together. Requests flow from executeRequest into the model and then into a lazily built
 * ServerConnector. Failures from requests, RPC callbacks, network checks and CodeBase go to
 * handleException, which posts the report onto the UI looper and switches progress off. onCreate
 * must run before anything posts to the UI, and subclasses must assign presentationModel before
 * preferences or requests are used. Credentials, the network check cache, the pending next intent
 * and the executor are shared mutable state guarded by locks on small holder arrays.
 */
using System;
using com.selriro.brarivan.j2pcl.io;
using com.selriro.brarivan.j2pcl.lang;
using com.selriro.brarivan.j2pcl.net;
using com.selriro.brarivan.j2pcl.util;
using com.selriro.brarivan.j2pcl.util.concurrent;
using Application = android.app.Application;
using Intent = android.content.Intent;
using NetworkInfo = android.net.NetworkInfo;
using ConnectivityManager = android.net.ConnectivityManager;
using Activity = android.app.Activity;
using ServerEvent = com.selriro.brarivan.app.transfer.ServerEvent;
using BrarivanPresentationInterface = com.selriro.brarivan.app.model.BrarivanPresentationInterface;
using RPC = weldedex.brarivan.transfer.RPC;
using RPCEvent = weldedex.brarivan.transfer.RPCEvent;
using RPCInvoker = weldedex.brarivan.transfer.RPCInvoker;
using RPCListener = weldedex.brarivan.transfer.RPCListener;
using ServerConnector = weldedex.brarivan.toolkit.ServerConnector;
using BrarivanAppletContext = weldedex.brarivan.toolkit.BrarivanAppletContext;
using ServletWriter = weldedex.brarivan.http.client.ServletWriter;
using ProgressHandler = _brarivan.gui.util.ProgressHandler;

namespace com.selriro.brarivan.app.common
{
    using com.selriro.brarivan.app.model;
    using android.os;

    
	/// <summary>
	/// E fixes the presentation model type, and executeRequest passes this same object to
	/// ServerConnector in two argument positions.
	/// </summary>
	public abstract class BrarivanApp<E> : Application , RPCInvoker, RPCListener, ProgressHandler where E : BrarivanPresentationInterface
	{
        public abstract bool ProgressState { get; set; }

        public abstract void toggleProgress(bool showProgress);
		public abstract int VersionCode {get;}

		public abstract string VersionName {get;}

		public abstract string AppName {get;}

		protected abstract Looper getAppLooper();

		/// <summary>
		/// Window in milliseconds, one minute, during which a previous successful network check is
		/// reused without asking the system again.
		/// </summary>
		private static readonly long CONNECT_TEST_DELAY = 60000L;
		private const string LOGTAG = "BrarivanApp<E>";
		public const string PREF_FILE_KEY = "com.selriro.brarivan.order.app.PFK.152"; 
		public const string UCID = "app.ucid";
		public const string UCID64 = "app.ucid.64";
		public const string AUTOLOGINUSR = "autologin.usr";
		public const string AUTOLOGINPWD = "autologin.pwd";
		public const string AUTOLOGINSET = "autologin.enabled";
		public const string AUTOLOGINHOST = "autologin.host";
		public abstract void executeThread(Runnable runnable);

		public abstract void doLogin(System.String usr, System.String pwd, bool autologin);

		public abstract void doLoginGuest();

        public abstract bool AutoLoginChecked {get;}

		public abstract void onUsrAccess(bool loginState, bool exceeded, string usr, string footnote, string baseline);

		public abstract void doLogout();

		public abstract string LoginUsr {get;}

		public abstract string PrinsHost { get; set;}

        public abstract string ReportHost { get; set; }

        public abstract string OrderHost { get; set; }

        /// <summary>
        /// Read only when the executor is first created, so later changes have no effect on the
        /// pool.
        /// </summary>
        protected internal abstract int FixedThreadPoolSize {get;}

        public abstract void disableHttpHeader(string p);

        public abstract bool isHttpHeaderDisabled(string p);
        
		/// <summary>
		/// These one-element arrays act as both mutable holders and lock objects.
		/// lastNetworkConnectionTest holds the Unix time in milliseconds of the last successful
		/// check, or 0 after a failed one, and currentConnectionType holds the connection type seen
		/// at that check.
		/// </summary>
		private readonly long[] lastNetworkConnectionTest = new long[1];
		private readonly int[] currentConnectionType = new int[] { ConnectivityManager.TYPE_WIFI };
		/// <summary>
		/// A static field in a generic class exists once per constructed type, so this pending
		/// intent is shared by every instance of the same BrarivanApp&lt;E&gt; type.
		/// </summary>
		static readonly Intent[] nextIntent = new Intent[1]; // an Array to be used as a reference to global object
		
		private BrarivanActivity mCurrentActivity;
		private ExecutorService[] executorService = new ExecutorService[1];
		protected internal E presentationModel;
		/// <summary>
		/// Created in onCreate; invokeLater and handleException dereference it, so they throw
		/// NullReferenceException if called before onCreate.
		/// </summary>
		private android.os.Handler uiHandler;

		private int themeResId;

		// mutable user credentials - change at any time!!
		private UserCredentials credentials = null;
		/// <summary>
		/// Serves only as the lock around the credentials reference; it guards swapping the
		/// reference, not the state of a UserCredentials object already handed out.
		/// </summary>
		private int[] credentialslock = new int[1];

		protected internal BrarivanApp()
		{
		}
		
		private ServletWriter _servletWriter;
		/// <summary>
		/// Created on first read and reused afterwards. The same instance also acts as the RPC
		/// object and supplies the message stream and default host used elsewhere in this class.
		/// </summary>
		public ServletWriter ServletWriter
		{
			get
			{
				if (_servletWriter == null)
				{
					_servletWriter = new ServletWriter();
				}
				return _servletWriter;
			}
		}
		private ServerConnector _serverConnector;

		public ServerConnector ServerConnector
		{
			get
			{
				if (_serverConnector == null)
				{
					// Built on first read with this app and the RPC property, so the first access
					// also creates the ServletWriter.
					_serverConnector = ServerConnector.getInstance(this, RPC, true);
				}
				return _serverConnector;
			}
		}

		/// <summary>
		/// All preference reads and writes go through presentationModel, which throws
		/// NullReferenceException if it was not assigned. This single-argument read passes null as
		/// its default.
		/// </summary>
		public virtual string getPreference(string param)
		{
			return presentationModel.getPrefString(param, null);
		}
		
		public virtual long getPreference(string param, long defvalue)
		{
            return presentationModel.getPrefLong(param, defvalue) ;
		}

		public virtual void putPreference(string param, string value)
		{
            presentationModel.putPrefString(param, value);
		}
		
		public virtual void putPreference(string param, long value)
		{
            presentationModel.putPrefLong(param, value);
		}
		
		public virtual void removePreference(string param)
		{
            presentationModel.removePref(param);
        }

		public virtual void executeRequest(ServerEvent aServerEvent)
		{
			executeRequest(aServerEvent, true);
		}

		/// <summary>
		/// The model is told about the event before the request starts. The event supplies the
		/// request properties and, through the model, the data consumer. An exception thrown while
		/// starting the request is routed to handleException instead of reaching the caller.
		/// </summary>
		public virtual void executeRequest(ServerEvent aServerEvent, bool showprogress)
		{
			presentationModel.fireServerEvent(aServerEvent);
			try
			{
				ServerConnector.executeRequest(this, aServerEvent.RequestProperties, null, presentationModel.getDataConsumer4Event(aServerEvent), this, showprogress, aServerEvent);
			}
			catch (Exception e)
			{
				handleException(e);
			}
		}

        /// <summary>
        /// Reporting is deferred to the UI looper, while progress is switched off at once on the
        /// calling thread. The posted runnable swallows any exception that handleException0 throws.
        /// </summary>
        public virtual void handleException(Exception exception)
        {
            Runnable runnable = new RunnableAnonymousInnerClassHelper(this,exception);
            invokeLater(runnable);
            resetProgress();
        }
		
		private class RunnableAnonymousInnerClassHelper : Runnable
		{
			private readonly BrarivanApp<E> outerInstance;

			private Exception exception;

			public RunnableAnonymousInnerClassHelper(BrarivanApp<E> outerInstance, Exception exception)
			{
				this.outerInstance = outerInstance;
				this.exception = exception;
			}

			public virtual void run()
			{
				try
				{
					outerInstance.handleException0  (exception);
				}
				catch (Exception)
				{
				}
			}
		}
		
		public virtual void invokeLater(Runnable runnable)
		{
			uiHandler.post(runnable);
		}

	  
		
		/// <summary>
		/// Unlike handleException, only writes the stack trace to the ServletWriter message stream
		/// on the UI looper. No activity is told, and progress is left as it is.
		/// </summary>
		public virtual void handleEvent(Exception exception)
        {
            Runnable runnable = new RunnableAnonymousInnerClassHelper2(this,exception);
            invokeLater(runnable);
        }
		
		private class RunnableAnonymousInnerClassHelper2 : Runnable
		{
			private readonly BrarivanApp<E> outerInstance;

			private Exception exception;

			public RunnableAnonymousInnerClassHelper2(BrarivanApp<E> outerInstance, Exception exception)
			{
				this.outerInstance = outerInstance;
				this.exception = exception;
			}

			public virtual void run()
			{
				try
				{
					J2CException.printStackTrace(exception, outerInstance.ServletWriter.messages);
					outerInstance.ServletWriter.messages.flush();
				}
				catch (Exception)
				{
				}
			}
		}

		private class OnClickListenerAnonymousInnerClassHelper : android.app.AlertDialog.OnClickListener
		{
			private readonly BrarivanApp<E> outerInstance;

			public OnClickListenerAnonymousInnerClassHelper(BrarivanApp<E> outerInstance)
			{
				this.outerInstance = outerInstance;
			}

			/// <summary>
			/// Takes no action when the dialog button is pressed.
			/// </summary>
			public override void onClick(android.content.DialogInterface dialog, int which)
			{
			}
		}

		
		/// <summary>
		/// Runs on the UI looper after the trace has been written to the message stream. The
		/// message is the exception's Message, or its ToString when Message is null, with the stack
		/// trace appended directly; for example, message "timeout" and trace "at X" give "timeoutat
		/// X". The current activity gets the first chance: if its handleError returns true nothing
		/// more happens, otherwise the text is passed to writeErrorToFile.
		/// </summary>
		private void handleException0(Exception exception)
		{
			J2CException.printStackTrace(exception, ServletWriter.messages);
			ServletWriter.messages.flush();
			
			string msg = exception.Message;
			if (msg == null)
			{
				msg = exception.ToString ();
			}
			if (exception.StackTrace != null)
			{
				msg += exception.StackTrace;
			}
			
			if (CurrentActivity != null && CurrentActivity.handleError(msg))
			{
				return;
			}
			
			try
			{
				writeErrorToFile(msg);
			}
			catch (Exception)
			{
			}
		}
		
		private async void writeErrorToFile(string msg) {
		}
	  
		public virtual BrarivanAppletContext AppletContext
		{
			get
			{
				// Returns a new context object on every read; its showDocument ignores its
				// arguments.
				return new BrarivanAppletContextAnonymousInnerClassHelper(this);
			}
		}
		
		private class BrarivanAppletContextAnonymousInnerClassHelper : BrarivanAppletContext
		{
			private readonly BrarivanApp<E> outerInstance;

			public BrarivanAppletContextAnonymousInnerClassHelper(BrarivanApp<E> outerInstance)
			{
				this.outerInstance = outerInstance;
			}

			public virtual void showDocument(URL url, string parameter)
			{
			}
		}

		/// <summary>
		/// A plain field with no locking. handleException0 reads it to choose who receives error
		/// text, and a null value means no activity is offered the text.
		/// </summary>
		public virtual BrarivanActivity CurrentActivity
		{
			get
			{
				return mCurrentActivity;
			}
			set
			{
				mCurrentActivity = value;
			}
		}

		/// <summary>
		/// Applies both timeouts to the connection and returns true in every case.
		/// </summary>
		public virtual bool setConnectionTimeouts(URLConnection con, int connectTimeout, int readTimeout)
		{
            con.ConnectTimeout = connectTimeout;
			con.ReadTimeout = readTimeout;
			return true;
		}

		/// <summary>
		/// Casts to HttpURLConnection, so any other URLConnection type raises InvalidCastException.
		/// </summary>
		public virtual void setFixedLengthStreamingMode(URLConnection con, int len)
		{
			((HttpURLConnection) con).FixedLengthStreamingMode = len;
		}
		
		/// <summary>
		/// Like the other RPC failure callbacks below, reports an event only if it carries an
		/// exception; events whose RpcException is null are ignored.
		/// </summary>
		public virtual void onNetworkException(RPCEvent rpcevent)
		{
			if (rpcevent.RpcException != null)
			{
				handleException(rpcevent.RpcException);
			}
		}
		
		public virtual void onBackendException(RPCEvent rpcevent)
		{
			if (rpcevent.RpcException != null)
			{
				handleException(rpcevent.RpcException);
			}
		}
		
		public virtual void onSessionInvalidated(RPCEvent rpcevent)
		{
			if (rpcevent.RpcException != null)
			{
				handleException(rpcevent.RpcException);
			}
		}
		
		/// <summary>
		/// The RPC handed to ServerConnector is the same ServletWriter instance.
		/// </summary>
		protected internal virtual RPC RPC
		{
			get
			{
                return ServletWriter;
			}
		}
		
		public virtual string getParameter(string @string)
		{
            return null;
		}

		public virtual InputStream getErrorStream(URLConnection connection)
		{
			return ((HttpURLConnection) connection).ErrorStream;
		}
		
		/// <summary>
		/// Built from ServletWriter.defaultHost. If building the URL throws, the error goes through
		/// handleException and null is returned.
		/// </summary>
		public URL CodeBase
		{
			get
			{
				try
				{
					return new URL(ServletWriter.defaultHost);
				}
				catch (MalformedURLException e)
				{
					handleException(e);
				}
				catch (IOException e2)
				{
					handleException(e2);
				}
				return null;
			}
		}

		/// <summary>
		/// base.onCreate runs first, and then the UI handler wraps the looper that the subclass
		/// supplies.
		/// </summary>
		public override void onCreate()
		{
			base.onCreate();
            uiHandler = new android.os.Handler(getAppLooper());
		}
			
		public virtual E PresentationModel
		{
			get
			{
				return presentationModel;
			}
		}
		
        /// <summary>
        /// Replaces the stored credentials with a new object under the lock and returns that
        /// object. clearUserCredentials and the UserCredentials getter take the same lock.
        /// </summary>
        public virtual UserCredentials setUserCredentials(string usr, string pwd, bool encrypted, string host)
        {
            lock (credentialslock)
            {
                return _setUserCredentials(usr, pwd, encrypted, host);
            }
        }

        private UserCredentials _setUserCredentials(string usr, string pwd, bool encrypted, string host)
        {
            credentials = new UserCredentials(usr, pwd, encrypted, host);
            return credentials;
        }

        public virtual void clearUserCredentials()
        {
            lock(credentialslock)
            {
                _clearUserCredentials();
            }
        }
        private void _clearUserCredentials()
        {
            credentials = null;
        }

        public virtual UserCredentials UserCredentials
        {
            get
            {
                lock (credentialslock)
                {
                    return _getUserCredentials();
                }
            }
        }

        private UserCredentials _getUserCredentials()
        {
            return credentials;
        }

		/// <summary>
		/// Only a positive result is cached. If the last successful check is less than 60000 ms
		/// old, the system is not queried. For example, a success at 1,000,000 ms and a read at
		/// 1,050,000 ms give 1,000,000 &gt; 990,000, so true is returned at once. At 1,070,000 ms
		/// the test fails and ConnectivityManager is asked again. A disconnected result resets the
		/// time to 0 and the type to WIFI, so the next read queries again.
		/// </summary>
		public virtual bool NetworkConnected
		{
			get
			{
				try
				{
					lock (lastNetworkConnectionTest)
					{
						if (lastNetworkConnectionTest[0] > DateTimeHelperClass.CurrentUnixTimeMillis() - CONNECT_TEST_DELAY)
						{
							return true;
						}
					}
					NetworkInfo networkInfo = ((ConnectivityManager) getSystemService(CONNECTIVITY_SERVICE)).ActiveNetworkInfo;
					bool connected = networkInfo != null && networkInfo.Connected;
					lock (lastNetworkConnectionTest)
					{
						if (connected)
						{
							lastNetworkConnectionTest[0] = DateTimeHelperClass.CurrentUnixTimeMillis();
							currentConnectionType[0] = networkInfo.Type;
						}
						else
						{
							lastNetworkConnectionTest[0] = 0;
							currentConnectionType[0] = ConnectivityManager.TYPE_WIFI;
						}
					}
					return connected;
				}
				catch (Exception @event)
				{
					// The query failure is reported, the cache is cleared and false is returned.
					handleException(@event);
					lock (lastNetworkConnectionTest)
					{
						lastNetworkConnectionTest[0] = 0;
						currentConnectionType[0] = ConnectivityManager.TYPE_WIFI;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Holds the lock while reading NetworkConnected, which takes the same lock again. C# locks
		/// are reentrant, so this does not deadlock, and the type read matches that check. A cached
		/// true keeps the type recorded at the last real query.
		/// </summary>
		public virtual bool ConnectedMobile
		{
			get
			{
				lock (lastNetworkConnectionTest)
				{
					return NetworkConnected && currentConnectionType[0] == ConnectivityManager.TYPE_MOBILE;
				}
			}
		}

		public virtual void onNoNetworkAvailable(RPCEvent rpcevent)
		{
			if (rpcevent.RpcException != null)
			{
				handleException(rpcevent.RpcException);
			}
		}
		
		/// <summary>
		/// Stores next as the single pending intent, replacing any earlier one that was not yet
		/// read.
		/// </summary>
		public virtual void setNextIntent4Start(Activity activity, Intent next, bool finishCaller)
		{
			lock (nextIntent)
			{
				nextIntent[0] = next;
			}
		}
		
		/// <summary>
		/// Reading takes the pending intent and clears it, so a second read returns null until
		/// setNextIntent4Start stores another one.
		/// </summary>
		protected internal virtual Intent NextIntent
		{
			get
			{
				lock (nextIntent)
				{
					Intent intent = nextIntent[0];
					nextIntent[0] = null;
					return intent;
				}
			}
		}

		/// <summary>
		/// Last value given to the Theme setter, or 0 if the setter has not been called.
		/// </summary>
		public virtual int ThemeResId
		{
			get
			{
				return themeResId;
			}
		}
		
		/// <summary>
		/// Records the resource id before forwarding it to the base, so ThemeResId can report it
		/// later.
		/// </summary>
		public override int Theme
		{
			set
			{
				this.themeResId = value;
				base.Theme = value;
			}
		}
		
		public virtual void resetProgress()
		{
			toggleProgress(false);
		}

		/// <summary>
		/// Created once, under the lock, on first read. A positive FixedThreadPoolSize gives a
		/// fixed pool of that many threads, for example 4 gives four threads. Zero or a negative
		/// value gives a cached pool instead.
		/// </summary>
		private ExecutorService ExecutorService
		{
			get
			{
				lock (executorService)
				{
					if (executorService[0] == null)
					{
						int fixedThreadPoolSize = FixedThreadPoolSize;
						if (fixedThreadPoolSize > 0)
						{
							executorService[0] = Executors.newFixedThreadPool(fixedThreadPoolSize);
						}
						else
						{
							executorService[0] = Executors.newCachedThreadPool();
						}
					}
					return executorService[0];
				}
			}
		}
		
		public virtual void setRecommendedVersionCode(string versionCode)
		{
		}
		
		/// <summary>
		/// Opens an HttpURLConnection bound to this app, which is the type that
		/// setFixedLengthStreamingMode and getErrorStream cast to.
		/// </summary>
		public virtual URLConnection openConnection(URL aurl)
		{
            return new HttpURLConnection(aurl, this);
        }
	}
}
