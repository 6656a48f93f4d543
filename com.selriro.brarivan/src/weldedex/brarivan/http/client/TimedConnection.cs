/*
 * Runs requests on a worker whose run loop waits on the runmode lock. _execute queues a request
 * and wakes the loop, which posts it through the servlet writer and stores the reply or error
 * under the resultset lock for callers to wait on. While idle, the loop may send a configured ping
 * request once the earliest ping time has passed. After a real request, the loop waits for
 * set_repeat_status to say whether to continue or stop.
 */
using com.selriro.brarivan.j2pcl.io;
using System;
using com.selriro.brarivan.j2pcl.net;
using com.selriro.brarivan.j2pcl.lang;
using weldedex.brarivan.transfer;

namespace weldedex.brarivan.http.client
{
	/// <summary>
	/// Try to solve the TCP problem
	/// <p>
	/// When TCP keep-alive is established between client and server,
	/// subsequently the connection may be disconnected unexpectedly in
	/// case the connection is idle for long periods. This will cause
	/// A1000A SocketException at the server. This class provides method
	/// to keep the connection awake by sending 'ping-message' 
	/// </p>
	/// </summary>
	/// <seealso cref= servletwriter </seealso>
	internal class TimedConnection : Runnable
	{
		/// <summary>
		/// One-element arrays act both as lock objects and as mutable holders for the shared state.
		/// </summary>
		private readonly int[] runmode = new int[]{MODE_IDLE};
		private readonly int[] repeat_status = new int[]{REPEAT_YES};
		private readonly long[] earliestPingStmp = new long[1];
		private ServletWriter servletwriter;
		private URL servleturl;
		private RPCInvoker rpcInvoker;
		private Container transfercontainer;
		private long idlewait;
		private URL idleUrl;
		private Container idleContainer;
		/// <summary>
		/// resultset[0] turns true when result or exception is set; callers can wait on resultset
		/// for that.
		/// </summary>
		internal readonly bool[] resultset = new bool[1];
		internal Exception exception ;
		internal Container result ;
		private const int MODE_IDLE = 1;
		private const int MODE_RUN = 2;
		internal  const int REPEAT_NO = 0;
		internal  const int REPEAT_YES = 1;
		private const int REPEAT_UNDEFINED = 2;

		/// <summary>
		/// Builds a worker with no idle ping, because the idle URL and container are null and
		/// idlewait is 0.
		/// </summary>
		internal TimedConnection(ServletWriter aservletwriter, RPCInvoker ainvoker) : this(aservletwriter, null, null, 0, ainvoker)
		{
		}

		internal TimedConnection(ServletWriter aservletwriter, URL aURL, Container aContainer, long aidlewait, RPCInvoker ainvoker)
		{
			servletwriter = aservletwriter;
			rpcInvoker = ainvoker;
			idlewait = aidlewait;
			idleUrl = aURL;
			idleContainer = aContainer;
			// The first idle ping is allowed only after idlewait milliseconds; for example,
			// created at t=1000 with idlewait 30000, pings may start after t=31000.
			earliestPingStmp[0] = DateTimeHelperClass.CurrentUnixTimeMillis() + idlewait;
			// Hands the worker to the invoker from the constructor, so run may start before the
			// caller has the object back.
			rpcInvoker.executeThread(this);
		}

		/// <summary>
		/// A null URL also clears the idle URL and container, which turns idle pings off for good.
		/// </summary>
		internal virtual void _execute(URL aservlet, Container aobjs, RPCInvoker ainvoker)
		{
			lock (runmode)
			{
				servleturl = aservlet;
				transfercontainer = aobjs;
				rpcInvoker = ainvoker;
				if (aservlet == null)
				{
					idleUrl = null;
					idleContainer = null;
				}
				// Clears the previous reply before the loop is woken, so a waiting caller cannot
				// see the old result.
				lock (resultset)
				{
					result = null;
					exception = null;
					resultset[0] = false;
				}
				runmode[0] = servleturl != null ? MODE_RUN : MODE_IDLE;
				// Wakes the loop if it is waiting; it resumes only once this method releases
				// runmode.
				System.Threading.Monitor.PulseAll(runmode);
			}
		}

		/// <summary>
		/// This method return true in case repeat
		/// </summary>
		private bool is_repeat_ok()
		{
			// Waits only while the status is undefined, which the loop sets before each real
			// request; REPEAT_NO ends run.
			lock (repeat_status)
			{
				if (repeat_status[0] == REPEAT_UNDEFINED)
				{
					System.Threading.Monitor.Wait(repeat_status);
				}
				return repeat_status[0] == REPEAT_YES;
			}
		}

		public virtual void run()
		{
			try
			{
				// run holds runmode for its whole life; each Monitor.Wait releases it, and only
				// then can _execute get in.
				lock (runmode)
				{
					do
					{
						if (runmode[0] == MODE_IDLE)
						{
							if (idlewait != 0)
							{
								// A timed wait lets the loop wake every idlewait milliseconds to
								// check for a due ping; with idlewait 0 it waits until pulsed.
								System.Threading.Monitor.Wait(runmode, TimeSpan.FromMilliseconds(idlewait));
							}
							else
							{
								System.Threading.Monitor.Wait(runmode);
							}
						}
						// An idle ping needs a positive idlewait and both idle URL and container
						// set.
						if (runmode[0] == MODE_IDLE && idlewait > 0 && idleUrl != null && idleContainer != null)
						{
							// continue in a do-while jumps to the is_repeat_ok test, so the loop
							// goes back to waiting if repeating is allowed.
							if (!ConnectDelayElapsed)
							{
								continue;
							}
							servleturl = idleUrl;
							transfercontainer = idleContainer;
							// Clears the container's request list before each ping is sent.
							idleContainer.clearRequestList();
						}
						else if (runmode[0] == MODE_RUN)
						{
							// Makes is_repeat_ok block after this request until set_repeat_status
							// is called; runmode is still held then, so _execute also waits.
							set_repeat_status(REPEAT_UNDEFINED);
						}
						else
						{
							continue;
						}
						try
						{
							try
							{
								// Setting Result or Exception marks resultset and wakes waiters,
								// for pings as well as real requests.
								Result = servletwriter._postContainer(servleturl, transfercontainer, rpcInvoker);
							}
							catch (Exception ioe)
							{
								// Any failure is stored as an IOException carrying its message, or
								// the exception text when there is no message.
								Exception = new IOException(ioe.Message != null ? ioe.Message : ioe.ToString());
							}
						}
						finally
						{
							// Returns to idle after every send, success or failure, so the next
							// pass waits again.
							runmode[0] = MODE_IDLE;
						}
					} while (is_repeat_ok());
				}
			}
			catch (System.Exception)
			{
				// break the contract. however, this is system exception and intentionally ignored
			}
			finally
			{
			}
		}

		/// <summary>
		/// Pulses waiters so a loop blocked in is_repeat_ok reads the new status.
		/// </summary>
		internal virtual void set_repeat_status(int stat)
		{
			lock (repeat_status)
			{
				repeat_status[0] = stat;
				System.Threading.Monitor.PulseAll(repeat_status);
			}
		}

		private Exception Exception
		{
			set
			{
				lock (resultset)
				{
					this.exception = value;
					resultset[0] = true;
					System.Threading.Monitor.PulseAll(resultset);
				}
			}
		}

		private Container Result
		{
			set
			{
				lock (resultset)
				{
					this.result = value;
					resultset[0] = true;
					System.Threading.Monitor.PulseAll(resultset);
				}
			}
		}

		/// <summary>
		/// Strictly earlier than now; run never moves this time, so once it has passed, each idle
		/// wake-up sends a ping until resetEarliestPingStmp is called.
		/// </summary>
		private bool ConnectDelayElapsed
		{
			get
			{
				lock (earliestPingStmp)
				{
					return earliestPingStmp[0] < DateTimeHelperClass.CurrentUnixTimeMillis();
				}
			}
		}

		/// <summary>
		/// Pushes the next allowed ping to idlewait milliseconds from now; for example, a call at
		/// t=50000 with idlewait 30000 blocks pings until after t=80000.
		/// </summary>
		internal virtual void resetEarliestPingStmp()
		{
			lock (earliestPingStmp)
			{
				earliestPingStmp[0] = DateTimeHelperClass.CurrentUnixTimeMillis() + idlewait;
			}
		}
	}
}
