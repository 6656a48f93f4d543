/*
 * Sends Container objects to a server endpoint as HTTP POST bodies and reads a Container back,
 * serialized through ObjectOutputStream/ObjectInputStream with optional gzip or deflate
 * compression. A caller normally enters through postContainer(RPCInvoker, ...), which builds and
 * caches the execution URL and session id. That call hands the work to a TimedConnection via
 * postContainer(URL, ...) and waits on its resultset monitor up to httpTimeout. _postContainer
 * performs a single request: before the first one, _testConnectionAll probes header combinations
 * and keeps the first that works. Instance state shared across requests includes the decaying
 * connect delay and nextconnecttime throttle, the request counter, timing and size statistics
 * guarded by the sumStats lock, and the session id and cookie taken from each reply.
 */
using System;

namespace weldedex.brarivan.http.client{
	using CultureInfo = System.Globalization.CultureInfo;
	using RegionInfo = System.Globalization.RegionInfo;
	using StringBuilder = System.Text.StringBuilder;
	using ByteArrayOutputStream = com.selriro.brarivan.j2pcl.io.ByteArrayOutputStream;
	using InputStream = com.selriro.brarivan.j2pcl.io.InputStream;
	using InterruptedIOException = com.selriro.brarivan.j2pcl.io.InterruptedIOException;
	using IOException = com.selriro.brarivan.j2pcl.io.IOException;
	using ObjectInputStream = com.selriro.brarivan.j2pcl.io.ObjectInputStream;
	using ObjectOutputStream = com.selriro.brarivan.j2pcl.io.ObjectOutputStream;
	using OutputStream = com.selriro.brarivan.j2pcl.io.OutputStream;
	using PrintWriter = com.selriro.brarivan.j2pcl.io.PrintWriter;
	using Runnable = com.selriro.brarivan.j2pcl.lang.Runnable;
	using SystemX = com.selriro.brarivan.j2pcl.lang.SystemX;
	using Thread = com.selriro.brarivan.j2pcl.lang.Thread;
	using HttpURLConnection = com.selriro.brarivan.j2pcl.net.HttpURLConnection;
	using Proxy = com.selriro.brarivan.j2pcl.net.Proxy;
	using URL = com.selriro.brarivan.j2pcl.net.URL;
	using URLConnection = com.selriro.brarivan.j2pcl.net.URLConnection;
	using DeflaterOutputStream = com.selriro.brarivan.j2pcl.util.zip.DeflaterOutputStream;
	using GZIPInputStream = com.selriro.brarivan.j2pcl.util.zip.GZIPInputStream;
	using GZIPOutputStream = com.selriro.brarivan.j2pcl.util.zip.GZIPOutputStream;
	using InflaterInputStream = com.selriro.brarivan.j2pcl.util.zip.InflaterInputStream;
	using Container = weldedex.brarivan.transfer.Container;
	using NoNetworkException = weldedex.brarivan.transfer.NoNetworkException;
	using Property = weldedex.brarivan.transfer.Property;
	using RPC = weldedex.brarivan.transfer.RPC;
	using RPCEvent = weldedex.brarivan.transfer.RPCEvent;
	using RPCInvoker = weldedex.brarivan.transfer.RPCInvoker;
	using RPCListener = weldedex.brarivan.transfer.RPCListener;

	public class ServletWriter : RPC
	{

		private const string LOGTAG = "ServletWriter";

		/// <summary>
		/// Formats durations, counts and byte sizes in the statistics reports as whole numbers with
		/// grouping separators.
		/// </summary>
		public static readonly DecimalFormat decformat = new DecimalFormat("#,##0");

		/// <summary>
		/// Milliseconds; it is passed to the invoker as the connect timeout, and in _postContainer
		/// it also bounds the whole connect-retry window at 6000 * 4 = 24000 ms.
		/// </summary>
		private const int CONNECT_TIMEOUT_SHORT = 6000;
		private const int READ_TIMEOUT = 90000;

		/// <summary>
		/// One-element array used both as the mutable delay value and as its lock; every read of
		/// ConnectDelay lowers it by 44 ms, so 750 reaches 2 ms after 17 reads and then stays
		/// there.
		/// </summary>
		private readonly long[] connectDelay = new long[] {750L};
		/// <summary>
		/// One-element array serving as counter and lock; getRequestCount increments it once per
		/// request before its statistics start.
		/// </summary>
		private readonly int[] requestCounter = new int[1];
		/// <summary>
		/// Indexed by the STAT_* constants; the STAT_REQUESTNO and STAT_START slots hold the
		/// current request number and start time, while the other slots hold min, max and sum
		/// durations in ms. sumStats doubles as the lock for all statistics arrays.
		/// </summary>
		private readonly long[] minStats = new long[7];
		private readonly long[] maxStats = new long[7];
		private readonly long[] sumStats = new long[7];
		/// <summary>
		/// Indexed by UPLOAD_CONTENT_LENGTH and DOWNLOAD_CONTENT_LENGTH; they are updated under the
		/// sumStats lock by setContentLengths.
		/// </summary>
		private readonly int[] minContentLength = new int[2];
		private readonly int[] maxContentLength = new int[2];
		private readonly int[] sumContentLength = new int[2];
		/// <summary>
		/// Holds at most one idle TimedConnection, kept after a successful post for reuse by the
		/// next one; the array is also the lock that hands it out.
		/// </summary>
		private TimedConnection[] thistimedconnection = new TimedConnection[1];
		/// <summary>
		/// Set at the first STAT_START and never reset; the stats report shows the minutes elapsed
		/// since then.
		/// </summary>
		private long sessionStart;

		/// <summary>
		/// Set once _testConnectionAll has finished, whether or not a combination succeeded, so the
		/// probe runs at most once per instance.
		/// </summary>
		private bool connectionTested;

		/// <summary>
		/// Connect tries per request; the retry loops count down from this value.
		/// </summary>
		private const int MAXCONNECTATTEMPTS = 4;
		private const bool FIXEDLENGTH_STREAMING_MODE = false;

		private const int HTTP_OK = 200;

		/// <summary>
		/// Slot indices into minStats, maxStats and sumStats; STAT_COUNT matches their length of 7.
		/// </summary>
		private const int STAT_REQUESTNO = 0;
		private const int STAT_START = 1;
		private const int STAT_CONNECT = 2;
		private const int STAT_UPLOAD = 3;
		private const int STAT_RESPONSE = 4;
		private const int STAT_READ = 5;
		private const int STAT_OVERALL = 6;
		private const int STAT_COUNT = 7;

		private const int UPLOAD_CONTENT_LENGTH = 0;
		private const int DOWNLOAD_CONTENT_LENGTH = 1;
		private const int CONTENT_LENGTH_COUNT = 2;

		/// <summary>
		/// These encodings feed the probe combinations and may be replaced, possibly with null, by
		/// the first combination that passes _testConnectionAll.
		/// </summary>
		private string defAcceptEncoding = "gzip";
		private string defContentEncoding = "gzip";

		private const long DEFAULT_CONNECTDELAY = 750L;
		/// <summary>
		/// Sentinel meaning error mode: when ConnectDelay returns this value, requests send
		/// "Connection: close" and the container carries it as connectDelay.
		/// </summary>
		public const long ERROR_CONNECTDELAY = 999L;

		/// <summary>
		/// 6000 * 4 + 90000 = 114000 ms, the longest postContainer(URL, ...) waits for a
		/// TimedConnection result.
		/// </summary>
		public const long httpTimeout = CONNECT_TIMEOUT_SHORT * MAXCONNECTATTEMPTS + READ_TIMEOUT;
		private const long pingDelay = 0L;
		/// <summary>
		/// Captures text written to the messages PrintWriter; pending text goes out with the next
		/// post and is cleared only after a successful read.
		/// </summary>
		private MessageWriter mwOut;
		private string appletContextInfo = null;
		/// <summary>
		/// Starts at 1, so the first environment send lowers it to 0. One later post that carries
		/// pending messages can resend the block (down to -1), and after that only an unset
		/// environmentInfo triggers a send.
		/// </summary>
		private int sendEnvironmentInfoOnceAgain = 1;
		/// <summary>
		/// Earliest time the next request may begin; each request sets it to its own end time plus
		/// the connect delay.
		/// </summary>
		private long nextconnecttime = 0L;
		/// <summary>
		/// Both times come from the last reply and are echoed into the next outgoing container.
		/// </summary>
		private long servletExecutionTime = 0L;
		private long appletExecutionTime = 0L;
		private TimedConnection pingconnection = null;

		/// <summary>
		/// The PrintWriter wraps a MessageWriter that is also kept in mwOut, so text written to
		/// messages can be read back by _postContainer.
		/// </summary>
		public ServletWriter() : base()
		{
			this.defContentType = "application/octet-stream";
			this.defAccept = "*/*";
			this.allowSessionInvalidation = false;
			this.messages = new PrintWriter(mwOut = new MessageWriter(), false);
			this.environmentInfo = false;
		}

		/// <summary>
		/// Each header is set only when its value is non-null; "Connection" is "Keep-Alive" or
		/// "close" depending on keepAlive. The returned text is for logs only: the proxy credential
		/// is masked and the two no-cache headers are set but not listed.
		/// </summary>
		private string setConnectionHeaders(URLConnection con, RPCInvoker invoker, string contentType, string contentEncoding, string acceptEncoding, string accept, bool keepAlive)
		{
			StringBuilder b = new StringBuilder();
			b.Append("request headers ----------------------------------------");
			if(contentType != null)
			{
				con.setRequestProperty("Content-Type", contentType);
				b.Append("\nContent-Type: " + contentType);
			}
			if(acceptEncoding != null)
			{
				con.setRequestProperty("Accept-Encoding", acceptEncoding);
				b.Append("\nAccept-Encoding: " + acceptEncoding);
			}
			if(contentEncoding != null)
			{
				con.setRequestProperty("Content-Encoding", contentEncoding);
				b.Append("\nContent-Encoding: " + contentEncoding);
			}
			if(accept != null)
			{
				con.setRequestProperty("Accept", accept);
				b.Append("\nAccept: " + accept);
			}
			if(userAgent != null)
			{
				con.setRequestProperty("User-Agent", userAgent);
				b.Append("\nUser-Agent: " + userAgent);
			}
			if(proxyAuthorization != null)
			{
				con.setRequestProperty("Proxy-Authorization", proxyAuthorization);
				b.Append("\nProxy-Authorization: ***");
			}
			if(keepAlive)
			{
				con.setRequestProperty("Connection", "Keep-Alive");
				b.Append("\nConnection: Keep-Alive");
			}
			else
			{
				con.setRequestProperty("Connection", "close");
				b.Append("\nConnection: close");
			}
			con.setRequestProperty("Cache-Control", "no-cache");
			con.setRequestProperty("Pragma", "no-cache");
			b.Append("\n------ request headers ---------------------------------");

			return b.ToString();
		}

		/// <summary>
		/// Builds a log block from the response's Content-Type and Content-Encoding, leaving out
		/// whichever is null.
		/// </summary>
		private string getConnectionHeaders(URLConnection con)
		{
			StringBuilder b = new StringBuilder();
			b.Append("response headers ----------------------------------------");
			if(con.ContentType != null)
			{
				b.Append("\nContent-Type: " + con.ContentType);
			}
			if(con.ContentEncoding != null)
			{
				b.Append("\nContent-Encoding: " + con.ContentEncoding);
			}
			b.Append("\n------ response headers ---------------------------------");

			return b.ToString();
		}

		/// <summary>
		/// The holder arrays let the inner method report its progress (connection, header text,
		/// attempt count, connected flag, HTTP code and message) even when it throws. That progress
		/// is logged here with testing=true before the exception is rethrown.
		/// </summary>
		private void _testConnection(URL servlet, string contentType, string contentEncoding, string acceptEncoding, string accept, RPCInvoker invoker)
		{
			URLConnection[] con = new URLConnection[1];
			string[] header = new string[1];
			int[] attempts = new int[] {1};
			bool[] connected = new bool[1];
			long duration = DateTimeHelperClass.CurrentUnixTimeMillis();
			int[] httpCode = new int[] {-1};
			string[] httpMsg = new string[1];
			try
			{
				_testConnection(servlet, contentType, contentEncoding, acceptEncoding, accept, invoker, con, header, attempts, connected, httpCode, httpMsg);
			}
				catch(Exception ioexc)
				{
					_logIOError(invoker, con[0], servlet, true, header[0], attempts[0], connected[0], DateTimeHelperClass.CurrentUnixTimeMillis() - duration, true, httpCode[0], httpMsg[0], ioexc);
					throw ioexc;
				}
		}

		private void _testConnection(URL servlet, string contentType, string contentEncoding, string acceptEncoding, string accept, RPCInvoker invoker, URLConnection[] conarr, string[] headerarr, int[] requiredAttempts, bool[] isConnected, int[] httpCode, string[] httpMsg)
		{
			// A missing network is reported as NoNetworkException before any connection object is
			// created.
			if(invoker != null && !invoker.NetworkConnected)
			{
				throw new NoNetworkException("Active network connection required.");
			}

			URLConnection con;
			// Mobile connections are opened with Proxy.NO_PROXY; others use the default proxy
			// selection.
			if(!invoker.ConnectedMobile)
			{
				con = (new URL(servlet, servlet.File)).openConnection(invoker);
			}
			else
			{
				// execution time excessive for POST with mobile connection type, when in default mode
				con = (new URL(servlet, servlet.File)).openConnection(Proxy.NO_PROXY, invoker);
			}

			// The probe sends an empty Container whose only element is one ENVIRONMENT property.
			Container container = new Container();
			// Stored before anything can throw so the caller's _logIOError can inspect and
			// disconnect it.
			conarr[0] = con;

			bool conishttp = con is HttpURLConnection;
			// send POST only; default is GET, which is much less efficient
			// see http://de.wikipedia.org/wiki/Hypertext_Transfer_Protocol#Request_Methods
			if(conishttp)
			{
				((HttpURLConnection) con).RequestMethod = "POST";
			}

			// consted is false when the invoker failed to apply the timeouts, and the retry loop
			// then makes only one attempt.
			bool consted = setConnectionTimeouts(con, invoker, CONNECT_TIMEOUT_SHORT);

			// inputs and outputs
			con.DoInput = true;
			con.DoOutput = true;
			con.UseCaches = false;

			try
			{
				// The stored ucid64 value is sent verbatim as the Cookie header; a failure is
				// reported and the request continues without it.
				if(ucid64 != null)
				{
					con.setRequestProperty("Cookie", ucid64);
				}
			}
				catch(Exception e)
				{
					invoker.handleException(e);
				}

			// Reading ConnectDelay also lowers the stored delay by 44 ms unless it is in error
			// mode.
			long connectdelay = ConnectDelay;
			if(connectdelay == ERROR_CONNECTDELAY)
			{
				container.connectDelay = connectdelay;
			}

			// setup the connection .....................................
			string header = setConnectionHeaders(con, invoker, contentType, contentEncoding, acceptEncoding, accept, connectdelay != ERROR_CONNECTDELAY);
			headerarr[0] = header;

			container.addRequestElement(new Property("ENVIRONMENT", "SET_APPLET_TESTCONNECTION", "test connection:\n" + header));

			mwOut.flush();

			// Throttle: if the previous request set nextconnecttime ahead of now, sleep the
			// difference. For example, ending at t=1000 with a 706 ms delay makes a request
			// starting at t=1300 sleep 406 ms.
			long stmp = DateTimeHelperClass.CurrentUnixTimeMillis();
			if(stmp < nextconnecttime)
			{
				Thread.sleep(nextconnecttime - stmp);
			}
			nextconnecttime = stmp + connectdelay;

			// Incremented before STAT_START so the statistics for this request carry the new
			// number.
			long reqnum = getRequestCount(true);
			long[] prevstmp = new long[1];
			ObjectOutputStream objoutstream = null;
			OutputStream outstream = null;
			setConnectionStats(reqnum, STAT_START, stmp, prevstmp);

			//prepare container and write out
			try
			{
					// The body is serialized fully into memory first so Content-Length is known
					// before connecting.
					ByteArrayOutputStream ba = new ByteArrayOutputStream(256);
					using(objoutstream = getOutputStream(ba, contentType, contentEncoding))
					{
						container.prepareTransfer();
						objoutstream.writeObject(container);
						objoutstream.flush();
						// Closing here finishes the compression stream (for gzip, its trailer) so
						// ba.size() counts the complete body.
						objoutstream.close(); // close the zip things
						objoutstream = null;
					}
					int contentlength = ba.size();
					con.setRequestProperty("Content-Length", ConvertX.ToString(contentlength));
					setFixedLengthStreamingMode(invoker, con, contentlength);

					bool connected_ = false;
					// Up to four tries while not connected and timeouts were set. Only
					// InterruptedIOException is retried here; any other exception leaves the
					// method at once. requiredAttempts records 1 to 4.
					int attempts = MAXCONNECTATTEMPTS;
					InterruptedIOException iioe = null;
					do
					{
						try
						{
							attempts--;
							requiredAttempts[0] = MAXCONNECTATTEMPTS - attempts;
							con.connect();
							connected_ = true;
						}
							catch(InterruptedIOException e)
							{
								iioe = e;
							}
					} while(!connected_ && consted && attempts > 0);
					isConnected[0] = connected_;
					if(!connected_)
					{
						// The last timeout is rethrown if there was one; otherwise a generic
						// IOException is thrown.
						if(iioe != null)
						{
							throw iioe;
						}

						throw new IOException("Unable to connect to brarivan!");
					}
					else
					{
						setConnectionStats(reqnum, STAT_CONNECT, DateTimeHelperClass.CurrentUnixTimeMillis(), prevstmp);

						// The buffered body is copied to the connection only after connect
						// succeeded.
						outstream = con.OutputStream;
						using(outstream)
						{
							ba.writeTo(outstream);
							// write to stream
							outstream.flush();
							outstream.close();
						}
						outstream = null;
					}
			}
				finally
				{
					// These are non-null only when an exception skipped the normal close-and-null
					// steps above.
					if(objoutstream != null)
					{
						objoutstream.close();
					}
					if(outstream != null)
					{
						outstream.close();
					}
				}
			setConnectionStats(reqnum, STAT_UPLOAD, DateTimeHelperClass.CurrentUnixTimeMillis(), prevstmp);

			// read data -------------------------------------------------
			ObjectInputStream ins = null;
			int responsecode = -1;
			string responsemessage = null;
			int downloadlength = 0;
			try
			{
				// if server responds with an HTTP message
				if(conishttp)
				{
					responsecode = ((HttpURLConnection) con).ResponseCode;
					responsemessage = ((HttpURLConnection) con).ResponseMessage;
				}
				setConnectionStats(reqnum, STAT_RESPONSE, DateTimeHelperClass.CurrentUnixTimeMillis(), prevstmp);

				httpCode[0] = responsecode;
				httpMsg[0] = responsemessage;

				// read data in any case if http is off
				if(responsecode == HTTP_OK || !conishttp)
				{
					ins = getInputStream(con);
					using(ins)
					{
						// The reply container replaces the one that was sent, so the failure check
						// and lengths below refer to the server's answer.
						container = (Container) ins.readObject(typeof(Container));
						downloadlength = con.ContentLength;
						ins.close();
					}

					ins = null;
				}
				else
				{
					throw new IOException("Test connection failed with http response: " + responsecode + "; httpMsg: " + responsemessage);
				}
			}
				finally
				{
					if(ins != null)
					{
						ins.close();
					}
					// Released on both success and failure.
					con.release();
				}
			long stmp2 = DateTimeHelperClass.CurrentUnixTimeMillis();
			setConnectionStats(reqnum, STAT_READ, stmp2, prevstmp);
			setConnectionStats(reqnum, STAT_OVERALL, stmp2, prevstmp);

			// The next request must wait connectdelay measured from the end of this one, not its
			// start.
			nextconnecttime = stmp2 + connectdelay;

			// check container -------------------------------------------
			if(container.failed())
			{
				throw new Exception(container.errorMsg);
			}

			setContentLengths(container.uploadContentLength, container.previousDownloadContentLength);

			container.appletExecutionTime = stmp2 - stmp;
			container.downloadContentLength = downloadlength;

			// Every 250th request its statistics are reported through handleException.
			if(reqnum % 250 == 0)
			{
				StringBuilder ab = new StringBuilder();
				getConnectionStats(ab, requiredAttempts[0], isConnected[0], stmp2 - stmp, false, invoker);
				invoker.handleException(new Exception("I/O Stats:\r\n\r\n" + ab.ToString()));
			}
		}

		/// <summary>
		/// Returns false when the invoker throws, which limits the connect loops to a single
		/// attempt.
		/// </summary>
		private bool setConnectionTimeouts(URLConnection con, RPCInvoker invoker, int conTimeout)
		{
			try
			{
				return invoker.setConnectionTimeouts(con, conTimeout, READ_TIMEOUT);
			}
				catch(Exception e)
				{
					invoker.handleException(e);
				}
			return false;
		}

		/// <summary>
		/// Runs once per instance. It tries four header combinations in order, keeps the first that
		/// succeeds as the defaults for every later post, and on total failure reports it while
		/// leaving the defaults unchanged.
		/// </summary>
		private void _testConnectionAll(URL servlet, RPCInvoker invoker)
		{
			if(connectionTested)
			{
				return;
			}

			try
			{
				// System-wide setting: keep-alive is turned off when the connect delay is already
				// in error mode.
				SystemX.setProperty("http.keepAlive", ConnectDelay != ERROR_CONNECTDELAY ? "true" : "false");
				SystemX.setProperty("http.maxConnections", "6");
			}
				catch(Exception)
				{
				}

			// In order: request and response gzip; request gzip only; response gzip only; no
			// compression. These are built from the current default values.
			string[][] testparams = new string[][] {new string[]{defContentType, defContentEncoding, defAcceptEncoding, defAccept}, new string[]{defContentType, defContentEncoding, null, defAccept}, new string[]{defContentType, null, defAcceptEncoding, defAccept}, new string[]{defContentType, null, null, defAccept}};
			for(int h = 0; h < testparams.Length; h++)
			{
				try
				{
					_testConnection(servlet, testparams[h][0], testparams[h][1], testparams[h][2], testparams[h][3], invoker);
					connectionTested = true;
					defContentType = testparams[h][0];
					defContentEncoding = testparams[h][1];
					defAcceptEncoding = testparams[h][2];
					defAccept = testparams[h][3];
					return;
				}
					catch(Exception e)
					{
						invoker.handleException(e);
						continue;
					}
			}
			connectionTested = true;
			invoker.handleException(new Exception("connection test failed"));
		}

		/// <summary>
		/// Logs any failure with testing=false. If the connection had been made and less than 30000
		/// ms have passed, it then tries to post a second container holding only the error text,
		/// with fresh holder arrays. Failures of that second post are swallowed, and the original
		/// exception is rethrown.
		/// </summary>
		internal virtual Container _postContainer(URL servlet, Container objs, RPCInvoker invoker)
		{
			URLConnection[] con = new URLConnection[1];
			string[] header = new string[1];
			int[] attempts = new int[] {1};
			bool[] connected = new bool[1];
			long duration = DateTimeHelperClass.CurrentUnixTimeMillis();
			int[] httpCode = new int[] {-1};
			string[] httpMsg = new string[1];
			try
			{
				return _postContainer(servlet, objs, invoker, con, header, attempts, connected, httpCode, httpMsg);
			}
				catch(Exception ioexc)
				{
					_logIOError(invoker, con[0], servlet, true, header[0], attempts[0], connected[0], DateTimeHelperClass.CurrentUnixTimeMillis() - duration, false, httpCode[0], httpMsg[0], ioexc);
					try
					{
						if(connected[0] && DateTimeHelperClass.CurrentUnixTimeMillis() - duration < 30000L)
						{
							//attempt to write exception
							Container exc = new Container();
							exc.insertRequestElement(new Property("ENVIRONMENT", "SET_APPLET_ERRORMSG", "#{" + ConvertX.ToString(ioexc) + "}"), 0);
							_postContainer(servlet, exc, invoker, new URLConnection[1], new string[1], new int[] {1}, new bool[1], new int[] {-1}, new string[1]);
						}
					}
						catch(Exception)
						{
						}
					throw ioexc;
				}
		}

		/// <summary>
		/// Works like the probe but with the negotiated defaults. It first runs _testConnectionAll
		/// if needed and attaches pending messages and environment info. It retries on any
		/// exception within a 24 s window and accepts any 2xx or 3xx reply. Stats are reported when
		/// a retry was needed.
		/// </summary>
		private Container _postContainer(URL servlet, Container objs, RPCInvoker invoker, URLConnection[] conarr, string[] headerarr, int[] requiredAttempts, bool[] isConnected, int[] httpCode, string[] httpMsg)
		{
			if(invoker != null && !invoker.NetworkConnected)
			{
				throw new NoNetworkException("Active network connection required.");
			}

			if(!connectionTested)
			{
				_testConnectionAll(servlet, invoker);
			}

			URLConnection con;
			if(!invoker.ConnectedMobile)
			{
				con = servlet.openConnection(invoker);
			}
			else
			{
				// execution time excessive for POST with mobile connection type, when in default mode
				con = servlet.openConnection(Proxy.NO_PROXY, invoker);
			}
			conarr[0] = con;

			bool conishttp = con is HttpURLConnection;
			// send POST only; default is GET, which is much less efficient
			// see http://de.wikipedia.org/wiki/Hypertext_Transfer_Protocol#Request_Methods
			if(conishttp)
			{
				((HttpURLConnection) con).RequestMethod = "POST";
			}

			bool consted = setConnectionTimeouts(con, invoker, CONNECT_TIMEOUT_SHORT);

			// inputs and outputs
			con.DoInput = true;
			con.DoOutput = true;
			con.UseCaches = false;

			try
			{
				if(ucid64 != null)
				{
					con.setRequestProperty("Cookie", ucid64);
				}
			}
				catch(Exception e)
				{
					invoker.handleException(e);
				}

			long connectdelay = ConnectDelay;
			if(connectdelay == ERROR_CONNECTDELAY)
			{
				{
					objs.connectDelay = connectdelay;
				}
			}

			// setup the connection .....................................
			headerarr[0] = setConnectionHeaders(con, invoker, defContentType, defContentEncoding, defAcceptEncoding, defAccept, connectdelay != ERROR_CONNECTDELAY);
			mwOut.flush();

			// A null result means no pending messages; otherwise they are sent, and the flags mark
			// that environment info may be resent.
			string[] extramessages = mwOut.getMessages(false);
			bool exception_occurred = false;
			bool retryexc_occurred = false;
			bool retry_ok = false;
			if(extramessages != null)
			{
				// Inserted at index 0 so the messages precede the caller's elements.
				objs.insertRequestElement(new Property("ENVIRONMENT", "SET_APPLET_ERRORMSG", extramessages), 0);
				exception_occurred = true;
				retryexc_occurred = true;
			}
			if(!environmentInfo || (exception_occurred && sendEnvironmentInfoOnceAgain >= 0))
			{
				environmentInfo = true;
				sendEnvironmentInfoOnceAgain--;
				// put env-sysproperties to outgoing container
				string[] sysproparr = new string[] {"os.name", "os.arch", "java.vendor", "java.vendor.url", "java.version", "java.class.version", "applet.context", "applet.screensize", "applet.process", "applet.versionCode", "applet.versionName"};
				string[] sysvaluearr = new string[sysproparr.Length];
				int q = 0;
				// Only the first six names are read from system properties; the remaining five
				// slots are filled below in the same order as sysproparr.
				for(int h = 0; h < 6; h++)
				{
					sysvaluearr[q++] = SystemX.getProperty(sysproparr[h]);
				}
				sysvaluearr[q++] = appletContextInfo;
				sysvaluearr[q++] = appletScreenSize;
				sysvaluearr[q++] = invoker.AppName;
				sysvaluearr[q++] = ConvertX.ToString(invoker.VersionCode);
				sysvaluearr[q++] = invoker.VersionName;

				CultureInfo cul = CultureInfo.CurrentCulture;
				RegionInfo reg = null;
				// RegionInfo throws ArgumentException for neutral culture names such as "en"; the
				// country then becomes an empty string.
				try
				{
					reg = new RegionInfo(cul.Name);
				}
					catch(ArgumentException)
					{
					}
				string lang = cul.TwoLetterISOLanguageName;
				string country = reg != null ? reg.TwoLetterISORegionName : "";

				// Each insert goes to index 0, so the final order is LOCALE, TIMEZONE, SYSMSG,
				// then any error messages, then the caller's elements.
				objs.insertRequestElement(new Property("ENVIRONMENT", "SET_APPLET_SYSMSG", sysproparr, sysvaluearr), 0);
				objs.insertRequestElement(new Property("ENVIRONMENT", "SET_APPLET_TIMEZONE", null), 0);
				objs.insertRequestElement(new Property("ENVIRONMENT", "SET_APPLET_LOCALE", lang, country), 0);
			}

			// Times from the previous reply travel with this request.
			objs.appletExecutionTime = this.appletExecutionTime;
			objs.servletExecutionTime = this.servletExecutionTime;

			long stmp = DateTimeHelperClass.CurrentUnixTimeMillis();
			if(stmp < nextconnecttime)
			{
				Thread.sleep(nextconnecttime - stmp);
			}
			nextconnecttime = stmp + connectdelay;

			long reqnum = getRequestCount(true);
			long[] prevstmp = new long[1];
			ObjectOutputStream objoutstream = null;
			OutputStream outstream = null;
			setConnectionStats(reqnum, STAT_START, stmp, prevstmp);

			//prepare container and write out
			try
			{
					ByteArrayOutputStream ba = new ByteArrayOutputStream(256);
					using(objoutstream = getOutputStream(ba, defContentType, defContentEncoding))
					{
						objs.prepareTransfer();
						objoutstream.writeObject(objs);
						objoutstream.flush();
						objoutstream.close(); // close the zip things
						objoutstream = null;
					}
					int contentlength = ba.size();
					con.setRequestProperty("Content-Length", ConvertX.ToString(contentlength));
					setFixedLengthStreamingMode(invoker, con, contentlength);

					bool connected_ = false;
					int attempts = MAXCONNECTATTEMPTS;
					Exception iioe = null;
					do
					{
						try
						{
							attempts--;
							requiredAttempts[0] = MAXCONNECTATTEMPTS - attempts;
							con.connect();
							connected_ = true;
						}
							catch(Exception e)
							{
								iioe = e;
							}
					} while(!connected_ && consted && attempts > 0 && (DateTimeHelperClass.CurrentUnixTimeMillis() < (stmp + CONNECT_TIMEOUT_SHORT * MAXCONNECTATTEMPTS) ));
					isConnected[0] = connected_;
					if(!connected_)
					{
						if(iioe != null)
						{
							throw iioe;
						}

						throw new IOException("Unable to connect to brarivan!");
					}
					else
					{
						// An error was recorded but connect still succeeded, so a retry was
						// needed; this forces a stats report below.
						if(iioe != null)
						{
							retry_ok = true;
						}

						setConnectionStats(reqnum, STAT_CONNECT, DateTimeHelperClass.CurrentUnixTimeMillis(), prevstmp);

						outstream = con.OutputStream;
						using(outstream)
						{
							ba.writeTo(outstream);
							// write to stream
							outstream.flush();
							outstream.close();
						}
						outstream = null;
					}
			}
				finally
				{
					if(objoutstream != null)
					{
						objoutstream.close();
					}
					if(outstream != null)
					{
						outstream.close();
					}
				}
			setConnectionStats(reqnum, STAT_UPLOAD, DateTimeHelperClass.CurrentUnixTimeMillis(), prevstmp);

			// read data -------------------------------------------------
			ObjectInputStream ins = null;
			int responsecode = -1;
			string responsemessage = null;
			int downloadlength = 0;
			bool readOk = false;
			try
			{
				// if server responds with an HTTP message
				if(conishttp)
				{
					responsecode = ((HttpURLConnection) con).ResponseCode;
					responsemessage = ((HttpURLConnection) con).ResponseMessage;
				}
				setConnectionStats(reqnum, STAT_RESPONSE, DateTimeHelperClass.CurrentUnixTimeMillis(), prevstmp);

				httpCode[0] = responsecode;
				httpMsg[0] = responsemessage;

				// read data in any case if http is off
				if(responsecode == HTTP_OK || !conishttp || (responsecode > 200 && responsecode < 400))
				{
					ins = getInputStream(con);
					using(ins)
					{
						objs = (Container) ins.readObject(typeof(Container));
						readOk = true;
						downloadlength = con.ContentLength;
						ins.close();
					}
					ins = null;
				}
			}
				finally
				{
					if(ins != null)
					{
						ins.close();
					}
					con.release();
				}
			long stmp2 = DateTimeHelperClass.CurrentUnixTimeMillis();
			setConnectionStats(reqnum, STAT_READ, stmp2, prevstmp);
			setConnectionStats(reqnum, STAT_OVERALL, stmp2, prevstmp);

			nextconnecttime = stmp2 + connectdelay;

			// Other statuses such as 404 or 500 are raised here, after the timing and throttle
			// updates have been recorded.
			if(!readOk)
			{
				throw new IOException("Reading from stream had to be skipped because of mysterious http response: " + httpCode[0] + "; httpMsg: " + httpMsg[0]);
			}

			// check status of messaging, to prevent resending
			if(exception_occurred && extramessages != null)
			{
				mwOut.clear();
			}

			// check transferred container for problems, if case is no exception but failure in container ?!
			if(objs.failed())
			{
				throw new Exception(objs.errorMsg);
			}

			setContentLengths(objs.uploadContentLength, objs.previousDownloadContentLength);

			objs.appletExecutionTime = stmp2 - stmp;
			objs.downloadContentLength = downloadlength;

			// These stats go through handleEvent, not handleException as in the probe.
			if(retry_ok || reqnum % 250 == 0)
			{
				StringBuilder ab = new StringBuilder();
				getConnectionStats(ab, requiredAttempts[0], isConnected[0], stmp2 - stmp, false, invoker);
				invoker.handleEvent(new Exception("I/O Stats:\r\n\r\n" + ab.ToString()));
			}

			return objs;
		}

		/// <summary>
		/// The applet argument is not used; only an existing ping connection is reset.
		/// </summary>
		private void resetEarliestPingStmp(RPCInvoker applet)
		{
			if(pingconnection != null)
			{
				pingconnection.resetEarliestPingStmp();
			}
		}

		/// <summary>
		/// Stops the ping connection by setting its repeat status to 0 and running _execute with
		/// nulls under its resultset lock. Errors are ignored, and the field is cleared in every
		/// case.
		/// </summary>
		private void dismiss_ping_con()
		{
			try
			{
				if(pingconnection != null)
				{
					pingconnection.set_repeat_status(0);
					lock(pingconnection.resultset)
					{
						// delete transmitted data
						pingconnection._execute(null, null, null);
					}
				}
			}
				catch(Exception)
				{
				}
			pingconnection = null;
		}

		/// <summary>
		/// The cached TimedConnection is taken out under the lock first so a concurrent
		/// postContainer cannot reuse it, then stopped the same way as the ping connection.
		/// </summary>
		public virtual void dismiss()
		{
			dismiss_ping_con();

			// cut thistimedconnection from this instance
			try
			{
				TimedConnection tempconn;
				lock(thistimedconnection)
				{
					tempconn = thistimedconnection[0];
					thistimedconnection[0] = null;
				}
				if(tempconn == null)
				{
					return;
				}

				tempconn.set_repeat_status(0);
				lock(tempconn.resultset)
				{
					tempconn._execute(null, null, null);
				}
			}
				catch(Exception)
				{
				}
		}

		/// <summary>
		/// The servlet URL is built once and cached until a failure or session change clears
		/// brarivanExecute. Failures are rethrown after the finally block clears the cache, stops
		/// the ping connection and schedules the listener callback through applet.invokeLater.
		/// </summary>
		public virtual Container postContainer(RPCInvoker applet, Container objs, RPCListener rpcListener)
		{
			URL host;
			URL execonn = brarivanExecute;

			string servletname = null;
			string sessionid = null;

			bool exception_occurred = false;
			bool networkerr = false;
			bool sessionvoided = false;
			bool nonetwork = false;
			string retainid = null;
			Exception[] rpcException = new Exception[1];
			try
			{
				// get servlet-url only once, then use it till session gets invalidated
				if(brarivanExecute == null)
				{
					if(applet != null)
					{
						// For a file code base, defaultHost is used and servlet and session
						// parameters are not read; otherwise the host is rebuilt from the code
						// base's protocol, host and port.
						if(applet.CodeBase.Protocol.Equals("file"))
						{
							host = new URL(defaultHost);
						}
						else
						{
							host = new URL(applet.CodeBase.Protocol + "://" + applet.CodeBase.Host + ":" + applet.CodeBase.Port);
							servletname = applet.getParameter("SERVLET");
							sessionid = applet.getParameter("SESSIONID");
						}
						if(!environmentInfo)
						{
							appletContextInfo = applet.AppletContext.ToString();
						}
					}
					else
					{
						host = new URL(defaultHost);
					}

					// Empty or missing servlet parameters fall back to the fixed servlet path.
					if(servletname == null || servletname.Length <= 0)
					{
						servletname = "servlet/BrarivanExecute";
					}

					// A non-empty SESSIONID parameter overwrites the stored sessionId; otherwise
					// the stored value, or "", is used.
					if(sessionid == null || sessionid.Length <= 0)
					{
						sessionid = sessionId != null ? sessionId : "";
					}
					else
					{
						sessionId = sessionid;
					}

					// The session id is appended directly after the servlet name with no separator
					// added.
					execonn = new URL(host, servletname + sessionid);
					// Cached only when a session id is known; otherwise the URL is rebuilt on the
					// next call.
					if(sessionId != null)
					{
						brarivanExecute = execonn;
					}
				}

				// retainid is the session id sent with this request; comparing it to sessionId
				// afterwards detects a changed session.
				retainid = sessionId;
				objs.sessionid = retainid;
				objs.setUCID(ucid, null);

				objs = postContainer(execonn, objs, applet);

				// postContainer(URL, ...) stores the reply's session id in sessionId; if it
				// differs from the one sent, the result is discarded and null is returned.
				if(retainid != null && sessionId != null && !retainid.Equals(sessionId))
				{
					objs = null;
					sessionvoided = true;
				}
				return objs;
			}
				catch(NoNetworkException e)
				{
					nonetwork = true;
					rpcException[0] = e;
					throw e;
				}
				catch(IOException e)
				{
					// activate delay for next few connecitons
					ConnectDelay = ERROR_CONNECTDELAY;

					networkerr = true;
					rpcException[0] = e;
					throw e;
				}
				catch(Exception e)
				{
					// activate delay for next few connecitons
					ConnectDelay = ERROR_CONNECTDELAY;

					exception_occurred = true;
					rpcException[0] = e;
					throw e;
				}
				finally
				{
					// Each catch sets exactly one flag and sessionvoided is set only on a normal
					// return, so at most one flag is true here.
					if(networkerr || exception_occurred || sessionvoided || nonetwork)
					{
						// try to redeclare servlet-url in case of exception
						brarivanExecute = null;
						// steely damn if in between some ping gets through!! so cut the pingconnection at once,
						// which results in abort of further thread-activity in that case
						dismiss_ping_con();

						// call for registered rpcListeners
						bool fnetworkerror = networkerr;
						bool ffailure = exception_occurred;
						bool fwrongsession = sessionvoided;
						bool fnonetworkerror = nonetwork;
						// The shared rpcException array lets the event return the exception
						// captured in the catch blocks.
						RPCEvent rpcevent = new RPCEventAnonymousInnerClassHelper(this, rpcException, fnetworkerror, ffailure, fwrongsession, fnonetworkerror);
						if(rpcListener != null)
						{
							applet.invokeLater(new RunnableAnonymousInnerClassHelper(this, rpcListener, fnetworkerror, ffailure, fwrongsession, fnonetworkerror, rpcevent));
						}
					}
					// Runs after every call, whether it succeeded or failed.
					resetEarliestPingStmp(applet);
				}
		}

		/// <summary>
		/// Immutable snapshot of one postContainer outcome; ReturnOk is true only when no flag is
		/// set.
		/// </summary>
		private class RPCEventAnonymousInnerClassHelper : RPCEvent
		{
			private readonly ServletWriter outerInstance;

			private Exception[] rpcException;
			private bool fnetworkerror;
			private bool ffailure;
			private bool fwrongsession;
			private bool fnonetworkerror;

			public RPCEventAnonymousInnerClassHelper(ServletWriter outerInstance, Exception[] rpcException, bool fnetworkerror, bool ffailure, bool fwrongsession, bool fnonetworkerror)
			{
				this.outerInstance = outerInstance;
				this.rpcException = rpcException;
				this.fnetworkerror = fnetworkerror;
				this.ffailure = ffailure;
				this.fwrongsession = fwrongsession;
				this.fnonetworkerror = fnonetworkerror;
			}

			public virtual Exception RpcException
			{
				get
				{
					return rpcException[0];
				}
			}

			public virtual bool ReturnOk
			{
				get
				{
					return !fnetworkerror && !ffailure && !fwrongsession && !fnonetworkerror;
				}
			}
		}

		/// <summary>
		/// Runs on the invoker's later-execution path and calls one listener method, checking the
		/// flags in the order network error, backend failure, session change, no network.
		/// </summary>
		private class RunnableAnonymousInnerClassHelper : Runnable
		{
			private readonly ServletWriter outerInstance;

			private RPCListener rpcListener;
			private bool fnetworkerror;
			private bool ffailure;
			private bool fwrongsession;
			private bool fnonetworkerror;
			private RPCEvent rpcevent;

			public RunnableAnonymousInnerClassHelper(ServletWriter outerInstance, RPCListener rpcListener, bool fnetworkerror, bool ffailure, bool fwrongsession, bool fnonetworkerror, RPCEvent rpcevent)
			{
				this.outerInstance = outerInstance;
				this.rpcListener = rpcListener;
				this.fnetworkerror = fnetworkerror;
				this.ffailure = ffailure;
				this.fwrongsession = fwrongsession;
				this.fnonetworkerror = fnonetworkerror;
				this.rpcevent = rpcevent;
			}

			public virtual void run()
			{
				if(fnetworkerror)
				{
					rpcListener.onNetworkException(rpcevent);
				}
				else if(ffailure)
				{
					rpcListener.onBackendException(rpcevent);
				}
				else if(fwrongsession)
				{
					rpcListener.onSessionInvalidated(rpcevent);
				}
				else if(fnonetworkerror)
				{
					rpcListener.onNoNetworkAvailable(rpcevent);
				}
			}
		}

		/// <summary>
		/// Reuses the cached TimedConnection or creates a new one. It starts execution and waits
		/// for the result, puts the connection back for reuse only when a result arrived, and then
		/// copies the session id, ucid, cookie and execution times from the reply into this
		/// instance.
		/// </summary>
		public virtual Container postContainer(URL servlet, Container objs, RPCInvoker invoker)
		{
			TimedConnection con;
			lock(thistimedconnection)
			{
				con = thistimedconnection[0];
				thistimedconnection[0] = null;
			}
			if(con == null)
			{
				con = new TimedConnection(this, invoker);
			}

			bool resultok = false;
			Container returnobjs = null;
			try
			{
				lock(con.resultset)
				{
						con.set_repeat_status(1);
						con._execute(servlet, objs, invoker);
						// Monitor.Wait releases the resultset lock while waiting, for up to 114000
						// ms. If it returns with neither an exception nor a result, the wait
						// counts as a timeout.
						System.Threading.Monitor.Wait(con.resultset, TimeSpan.FromMilliseconds(httpTimeout));
						if(con.exception != null)
						{
							throw con.exception;
						}
						else if(con.result == null)
						{
							throw new IOException("#URLConnection timed out!");
						}
						resultok = true;
						returnobjs = con.result;
				}
			}
				finally
				{
					// A failed or timed-out connection gets repeat status 0 and is not cached, so
					// the next post creates a fresh one.
					con.set_repeat_status(resultok ? 1 : 0);
					if(resultok)
					{
						lock(thistimedconnection)
						{
							thistimedconnection[0] = con;
						}
					}
				}

			// set codings, keeping these values in connection seems to be useless/impossible
			sessionId = returnobjs.sessionid;

			ucid = returnobjs.ucid;
			ucid64 = returnobjs.ucid64;

			appletExecutionTime = returnobjs.appletExecutionTime;
			servletExecutionTime = returnobjs.servletExecutionTime;

			return returnobjs;
		}

		/// <summary>
		/// For the default content type the encoding picks gzip, deflate or none; any other content
		/// type is always wrapped in gzip.
		/// </summary>
		private ObjectOutputStream getOutputStream(OutputStream outstream, string contentType, string contentEncoding)
		{
			if(defContentType.Equals(contentType, StringComparison.OrdinalIgnoreCase))
			{
				if("gzip".Equals(contentEncoding, StringComparison.OrdinalIgnoreCase))
				{
					return new ObjectOutputStream(new GZIPOutputStream(outstream));
				}
				else if("deflate".Equals(contentEncoding, StringComparison.OrdinalIgnoreCase))
				{
					return new ObjectOutputStream(new DeflaterOutputStream(outstream));
				}
				else
				{
					return new ObjectOutputStream(outstream);
				}
			}
			else
			{
				return new ObjectOutputStream(new GZIPOutputStream(outstream));
			}
		}

		/// <summary>
		/// Chooses decompression from the response headers. A content type that differs from
		/// defContentType, including a missing one, is assumed to be gzip.
		/// </summary>
		private ObjectInputStream getInputStream(URLConnection con)
		{
			if(defContentType.Equals(con.ContentType, StringComparison.OrdinalIgnoreCase))
			{
				if("gzip".Equals(con.ContentEncoding, StringComparison.OrdinalIgnoreCase))
				{
					return new ObjectInputStream(new GZIPInputStream(con.InputStream));
				}
				else if("deflate".Equals(con.ContentEncoding, StringComparison.OrdinalIgnoreCase))
				{
					return new ObjectInputStream(new InflaterInputStream(con.InputStream));
				}
				else
				{
					return new ObjectInputStream(con.InputStream);
				}
			}
			else
			{
				return new ObjectInputStream(new GZIPInputStream(con.InputStream));
			}
		}

		public long ConnectDelay
		{
			// Lowers the stored delay by 44 ms on each read while it is below 999 and above 44;
			// once in error mode it stays at 999, since nothing in this class lowers it again.
			get
			{
				lock(this.connectDelay)
				{
					if(connectDelay[0] < ERROR_CONNECTDELAY && connectDelay[0] > 44L)
					{
						connectDelay[0] -= 44L;
					}
					return connectDelay[0];
				}
			}
			set
			{
				// Values below 999 are ignored; any value of 999 or more stores exactly 999 and
				// turns the global http.keepAlive property off.
				if(value < ServletWriter.ERROR_CONNECTDELAY)
				{
					return;
				}
				lock(connectDelay)
				{
					this.connectDelay[0] = ServletWriter.ERROR_CONNECTDELAY;
				}
				try
				{
					SystemX.setProperty("http.keepAlive", "false");
				}
					catch(Exception)
					{
					}
			}
		}


		/// <summary>
		/// Cached execution URL; null makes the next postContainer(RPCInvoker, ...) rebuild it.
		/// </summary>
		public URL brarivanExecute { get; set; }


		public string sessionId { get; set; }


		public string defaultHost { get; set; }


		public string ucid { get; set; }


		/// <summary>
		/// Sent as the Cookie header value; refreshed from each successful reply.
		/// </summary>
		public string ucid64 { get; set; }


		public string defContentType { get; set; }


		public string defAccept { get; set; }


		public PrintWriter messages { get; set; }


		public bool environmentInfo { get; set; }


		public string appletScreenSize { get; set; }


		public string proxyAuthorization { get; set; }


		public string userAgent { get; set; }


		public bool allowSessionInvalidation { get; set; }


		/// <summary>
		/// Returns early for a null or non-HTTP connection, so those errors are neither logged nor
		/// disconnected. It reads the server's error body in 1024-byte chunks only when connected
		/// with a status other than 200. One report is then built from URL, status, request
		/// headers, statistics and that body.
		/// </summary>
		private void _logIOError(RPCInvoker invoker, URLConnection con, URL servlet, bool fldisconnect, string header, int attempts, bool connected, long duration, bool testing, int httpCode, string httpMsg, Exception ioexc)
		{
			try
			{
				if(con == null)
				{
					return;
				}
				else if(!(con is HttpURLConnection))
				{
					return;
				}

				InputStream errstream = null;
				StringBuilder builder = new StringBuilder();
				StringBuilder builderstats = new StringBuilder();
				try
				{
					try
					{
						getConnectionStats(builderstats, attempts, connected, duration, testing, invoker);
                        if(connected && httpCode != HTTP_OK)
                        {
							errstream = invoker.getErrorStream((HttpURLConnection) con);
                        }
						if(errstream != null)
						{
							sbyte[] buf = new sbyte[1024];
							int readsize = 0;
							while((readsize = errstream.read(buf)) > 0)
							{
								builder.Append(StringHelperClass.NewString(buf, 0, readsize));
							}
						}
					}
						catch(Exception)
						{
						}
				}
					finally
					{
						try
						{
							if(errstream != null)
							{
								errstream.close();
							}
						}
							catch(Exception)
							{
							}
					}
				invoker.handleException(new Exception("I/O Exception: " + ConvertX.ToString(servlet) + " / " + ConvertX.ToString(httpCode) + " / " + (httpMsg != null ? httpMsg : "n/a") + "\r\n\r\n" + (header != null ? header + "\r\n\r\n" : "") + builderstats.ToString() + builder.ToString()));
			}
				catch(Exception e)
				{
					invoker.handleException(e);
				}

			try
			{
				// The only callers pass fldisconnect=true, so every logged error also disconnects
				// the connection.
				if(fldisconnect)
				{
					((HttpURLConnection) con).disconnect();
				}
			}
				catch(Exception e)
				{
					invoker.handleException(e);
				}
		}

		/// <summary>
		/// With updateCounter false the current count is only read, as the statistics report does.
		/// </summary>
		private long getRequestCount(bool updateCounter)
		{
			lock(requestCounter)
			{
				if(updateCounter)
				{
					requestCounter[0]++;
				}
				return requestCounter[0];
			}
		}

		private void setFixedLengthStreamingMode(RPCInvoker invoker, URLConnection con, int len)
		{
			try
			{
			}
				catch(Exception e)
				{
					invoker.handleException(e);
				}
		}

		/// <summary>
		/// STAT_START resets the request number and start slots and opens the checkpoint chain.
		/// Later fields add the time since the previous checkpoint, or since the start for
		/// STAT_OVERALL, with a minimum of 1 ms. A start at 1000 with connect at 1120 adds 120 to
		/// CNCT; an overall time at 1500 adds 500.
		/// </summary>
		private void setConnectionStats(long reqnum, int statField, long stmp, long[] prevstmp)
		{
			lock(sumStats)
			{
				long prev;
				if(statField == STAT_START)
				{
					if(sessionStart <= 0)
					{
						sessionStart = stmp;
					}

					// setup new request -> delete/initialize data
					minStats[STAT_REQUESTNO] = reqnum;
					maxStats[STAT_REQUESTNO] = reqnum;
					sumStats[STAT_REQUESTNO] = reqnum;

					minStats[STAT_START] = stmp;
					maxStats[STAT_START] = stmp;
					sumStats[STAT_START] = stmp;

					prevstmp[0] = stmp;
					return;
				}
				else if(statField == STAT_OVERALL)
				{
					prev = sumStats[STAT_START];
				}
				else
				{
					prev = prevstmp[0];
				}

				// only count timer-values of the same request!
				if(sumStats[STAT_REQUESTNO] != reqnum)
				{
					return;
				}

				// new starting point
				prevstmp[0] = stmp;

				// update of values falls together with STAT_REQUESTNO
				long squant = Math.Max(stmp - prev, 1L);
				// A stored value of 0 or less counts as unset; since squant is at least 1, the
				// first sample always sets min and max.
				if(minStats[statField] > squant || minStats[statField] <= 0)
				{
					minStats[statField] = squant;
				}
				if(maxStats[statField] < squant || maxStats[statField] <= 0)
				{
					maxStats[statField] = squant;
				}
				sumStats[statField] += squant;
			}
		}

		/// <summary>
		/// Wraps the report so any exception while formatting goes to the invoker instead of the
		/// caller.
		/// </summary>
		private void getConnectionStats(StringBuilder abuf, int attempts, bool connected, long duration, bool testing, RPCInvoker invoker)
		{
			try
			{
				getConnectionStats(abuf, attempts, connected, duration, testing);
			}
				catch(Exception e)
				{
					invoker.handleException(e);
				}
		}

		/// <summary>
		/// Averages divide sums by the total request count, including requests whose samples were
		/// dropped; the early return avoids dividing by zero.
		/// </summary>
		private void getConnectionStats(StringBuilder abuf, int attempts, bool connected, long duration, bool testing)
		{
			long areqcount = getRequestCount(false);

			abuf.Append("connected: " + ConvertX.ToString(connected) + "\r\n");
			abuf.Append("attempts: " + ConvertX.ToString(attempts) + "\r\n");
			abuf.Append("duration: " + decformat.format(duration) + " ms\r\n");
			abuf.Append("testing: " + ConvertX.ToString(testing) + "\r\n");
			abuf.Append("requestCount: " + decformat.format(areqcount) + "\r\n");
			abuf.Append("connectDelay: " + decformat.format(ConnectDelay) + " ms\r\n");
			abuf.Append("connectionTimeout: " + decformat.format((long) CONNECT_TIMEOUT_SHORT) + " ms\r\n");
			abuf.Append("readTimeout: " + decformat.format((long) READ_TIMEOUT) + " ms\r\n\r\n");
			abuf.Append("currentSession: " + decformat.format((DateTimeHelperClass.CurrentUnixTimeMillis() - sessionStart) / 60000L) + " min\r\n\r\n");

			if(areqcount <= 0)
			{
				return;
			}

			lock(sumStats)
			{
				getConnectionStats(abuf, "CNCT", areqcount, STAT_CONNECT);
				getConnectionStats(abuf, "SND", areqcount, STAT_UPLOAD);
				getConnectionStats(abuf, "RCV", areqcount, STAT_RESPONSE);
				getConnectionStats(abuf, "READ", areqcount, STAT_READ);
				getConnectionStats(abuf, "ALL", areqcount, STAT_OVERALL);
				getContentLengthStats(abuf, "SND", areqcount, UPLOAD_CONTENT_LENGTH, false);
				getContentLengthStats(abuf, "RCV", areqcount, DOWNLOAD_CONTENT_LENGTH, true);
				abuf.AppendLine();
			}
		}

		/// <summary>
		/// Integer division, so averages are truncated to whole milliseconds.
		/// </summary>
		private void getConnectionStats(StringBuilder abuf, string header, long areqcount, int statField)
		{
			abuf.Append(header + ": avg=" + decformat.format(sumStats[statField] / areqcount) + " ms (sum=" + decformat.format(sumStats[statField]) + ",min=" + decformat.format(minStats[statField]) + ",max=" + decformat.format(maxStats[statField]) + ")\r\n");
		}

		/// <summary>
		/// kb/s equals bytes * 1000 / total ms / 1024, so 2,048,000 bytes over 4000 ms gives
		/// 2048000000 / 4000 / 1024 = 500.
		/// </summary>
		private void getContentLengthStats(StringBuilder abuf, string header, long areqcount, int statField, bool showkbs)
		{
			// calculate statistics
			abuf.Append(header + ": avg=" + decformat.format(sumContentLength[statField] / areqcount) + " bytes (sum=" + decformat.format((long) sumContentLength[statField]) + ",min=" + decformat.format((long) minContentLength[statField]) + ",max=" + decformat.format((long) maxContentLength[statField]) + ")");
			if(showkbs && sumStats[STAT_OVERALL] > 0)
			{
				long kbs = sumContentLength[statField] * 1000L / sumStats[STAT_OVERALL] / 1024L;
				abuf.Append("; kb/s=" + decformat.format(kbs) + "\r\n");
			}
			else
			{
				abuf.AppendLine();
			}
		}

		/// <summary>
		/// The lengths come from fields of the server's reply container, not from bytes counted on
		/// this side.
		/// </summary>
		private void setContentLengths(int ulength, int dlength)
		{
			lock(sumStats)
			{
				setContentLengths0(UPLOAD_CONTENT_LENGTH, ulength);
				setContentLengths0(DOWNLOAD_CONTENT_LENGTH, dlength);
			}
		}

		/// <summary>
		/// Zero or negative lengths are skipped, so they affect neither min, max nor sum.
		/// </summary>
		private void setContentLengths0(int field, int length)
		{
			// update of values falls together with STAT_REQUESTNO
			if(length > 0)
			{
				if(minContentLength[field] > length || minContentLength[field] <= 0)
				{
					minContentLength[field] = length;
				}
				if(maxContentLength[field] < length || maxContentLength[field] <= 0)
				{
					maxContentLength[field] = length;
				}
				sumContentLength[field] += length;
			}
		}
	}

}
