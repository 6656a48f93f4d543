/*
 * Posts RPC requests to a server and hands the returned response properties to data consumers.
 * executeRequest only queues the call on a ServerConnectorThread that is created on first use.
 * That worker calls _executeRequest, which, holding mutex, collects each consumer's response
 * properties, posts a Container through rpc and, if a result comes back, schedules a runnable
 * through invokeLater. The runnable takes the same mutex, gives the participating consumers
 * consecutive slices of the response array, updates transfer counters, may open a timeout warning
 * page, and then reports to the ServerEvent. vConsumer is rebuilt for every request, so it is
 * copied to an array before the lock is released.
 */
using System;
using System.Text;
using System.Threading;
using com.selriro.brarivan.app.transfer;
using com.selriro.brarivan.j2pcl;
using com.selriro.brarivan.j2pcl.lang;
using com.selriro.brarivan.j2pcl.math;
using com.selriro.brarivan.j2pcl.util;
using _brarivan.gui.util;
using weldedex.brarivan.transfer;

namespace weldedex.brarivan.toolkit
{
    
    /// <summary>
    /// The applet attampts to build a containerObject as the RPCJavaX servlet
    /// specification requires. The appResponse is bundled into a ContainerJava.
    /// </summary>
    
    public class ServerConnector
    {
        /// <summary>
        /// Transport that posts containers; dismiss also dismisses it, so a dismissed connector
        /// cannot post again through the same object.
        /// </summary>
        private RPC rpc;
        /// <summary>
        /// Created on the first executeRequest and reused until dismiss clears it, after which the
        /// next request starts a new worker.
        /// </summary>
        private ServerConnectorThread scthread;

        /// <summary>
        /// When true, each completed call adds its upload and download content lengths to
        /// ucalllength and dcalllength.
        /// </summary>
        private bool log_exectime;

        /// <summary>
        /// Compared against appletExecutionTime minus servletExecutionTime of each result; zero or
        /// a negative value turns the warning page off.
        /// </summary>
        public long timeoutWarning { get; set; }
        private DecimalFormat decformat = new DecimalFormat("#,##0");
        /// <summary>
        /// txuuid and jvm are stamped onto every outgoing container just before it is posted.
        /// </summary>
        public long txuuid { get; set; }
        public String jvm { get; set; } 
        /// <summary>
        /// Lock shared by request building and response distribution, so vConsumer, the counters
        /// and the consumers' response arrays are not changed by both at once.
        /// </summary>
        private Object mutex = new Object();

        private ProgressHandler progressHandler;

        /// <summary>
        /// Consumers that contributed response properties to the request being built, kept in the
        /// same order as their arrays were added to the container.
        /// </summary>
        private J2CVector<IfDataConsumer> vConsumer;

        private long ucalllength;

        private long dcalllength;

        /// <summary>
        /// Private; instances come from getInstance, each with its own worker thread, consumer list
        /// and counters.
        /// </summary>
        private ServerConnector(RPC arpc, bool log)
        {
            rpc = arpc;
            log_exectime = log;
            vConsumer = new J2CVector<IfDataConsumer>();
        }

        /// <summary>
        /// Any exception still tells the ServerEvent the call failed before it is rethrown to the
        /// worker thread, which passes it to handleException.
        /// </summary>
        internal virtual bool _executeRequest(RPCInvoker aApplet, Property[] aRequest, Property[] aResponse, IfDataConsumer[] consumer, RPCListener rpcListener, ServerEvent aServerEvent)
        {
            try
            {
                return _executeRequest0(aApplet, aRequest, aResponse, consumer, rpcListener, aServerEvent);
            }
            catch (Exception ex)
            {
                if (aServerEvent != null)
                {
                    aServerEvent.finished(aApplet, false);
                }
                throw ex;
            }
        }
        private bool _executeRequest0(RPCInvoker aApplet, Property[] aRequest, Property[] aResponse, IfDataConsumer[] consumer, RPCListener rpcListener, ServerEvent aServerEvent)
        {
            lock (mutex) {
                vConsumer.Clear();
                Container container = new Container(aRequest, aResponse);
                // With no caller-supplied response, consumers are asked for their request-ahead
                // properties, and those arrays go into the posted container. Otherwise the normal
                // arrays are added to a separate new Container, so only vConsumer is filled from
                // them.
                if (aResponse == null)
                {
                    gatherResponseProperties(container, consumer, true, vConsumer);
                }
                else
                {
                    gatherResponseProperties(new Container(), consumer, false, vConsumer);
                }
                container.uuid = txuuid;
                container.jvm = jvm;

                // A null result ends the request here: the event gets false and no consumer is
                // run.
                Container extracted = rpc.postContainer(aApplet, container, rpcListener);

                if (extracted == null)
                {
                    if (aServerEvent != null)
                    {
                        aServerEvent.finished(aApplet, false);
                    }
                    return false;
                }

                // executeResponse run in Worker Thread

                IfDataConsumer[] participatingConsumer = vConsumer.ToArray();
                
                // The runnable is handed the snapshot array rather than vConsumer, so clearing the
                // list for the next request does not change which consumers this result reaches.
                // The method returns true without waiting for that runnable.
                aApplet.invokeLater(new RPCRunnableAnonymousInnerClassHelper(this, aApplet, extracted, participatingConsumer, aServerEvent) );

                return true;
            }
		}
		/// <summary>
		/// Without a ProgressHandler, progress changes are ignored.
		/// </summary>
		public virtual void toggleProgress(bool b)
		{
			if (progressHandler == null)
			{
				return;
			}
            progressHandler.toggleProgress(b);
		}
        /// <summary>
        /// Resets progress, stops the worker and forgets it, then dismisses the transport. Tasks
        /// still queued on the old worker are not run by a new one.
        /// </summary>
        public virtual void dismiss()
        {
            if (progressHandler != null)
            {
                progressHandler.resetProgress();
            }
            if (scthread != null)
            {
                scthread.dismiss();
                scthread = null;
            }
            rpc.dismiss();
        }

        /// <summary>
        /// Returns as soon as the task is queued; the post happens later on the worker thread,
        /// which may also throw if too many tasks are pending.
        /// </summary>
        public virtual void executeRequest(RPCInvoker aApplet, Property[] aRequest, Property[] aResponse, IfDataConsumer[] consumer, RPCListener rpcListener, bool showprogress, ServerEvent aServerEvent)
        {
            getSCThread(aApplet)._execute(aApplet, aRequest, aResponse, consumer, rpcListener, showprogress, aServerEvent);
        }
        /// <summary>
        /// Consumers that return null or an empty array are skipped, so only the listed ones take
        /// part later. Their arrays are added in list order, which provideResponseProperties
        /// depends on when it walks the response array.
        /// </summary>
        private void gatherResponseProperties(Container transferContainer, IfDataConsumer[] consumer, bool datarequestahead, J2CVector<IfDataConsumer> participatingConsumer)
        {
            if (consumer == null)
            {
                return;
            }
            for (int i = 0; i < consumer.Length; i++)
            {
                Property[] props = consumer[i].getResponseProperties(datarequestahead);
                Property[] responsearray = props;
                if (props != null && responsearray.Length != 0)
                {
                    transferContainer.addResponseElement(responsearray);
                    participatingConsumer.Add(consumer[i]);
                }
            }

        }
        /// <summary>
        /// Each call builds a new connector; aApplet is not used here and is only needed once a
        /// request starts the worker.
        /// </summary>
        public static ServerConnector getInstance(RPCInvoker aApplet, RPC arpc, bool log)
        {
            return new ServerConnector(arpc, log);
        }
        private ServerConnectorThread getSCThread(RPCInvoker aApplet)
        {
            if (scthread != null)
            {
                return scthread;
            }
            return scthread = new ServerConnectorThread(this, aApplet);
        }
        /// <summary>
        /// With no invoker the exception is dropped, which happens for a worker failure before any
        /// task has run.
        /// </summary>
        internal virtual void handleException(RPCInvoker invoker, Exception exception)
        {
            if (invoker == null)
            {
                return;
            }
            invoker.handleEvent(exception);
        }
        /// <summary>
        /// current[0] is a running offset into aResponse. It is held in a one-element array so the
        /// caller can still read it if a consumer throws. Example: consumers copying 2, 0 and 3
        /// entries read positions 0 to 1, are skipped, then read 2 to 4, leaving the offset at 5. A
        /// consumer that copies nothing is not executed.
        /// </summary>
        private void provideResponseProperties(Property[] aResponse, IfDataConsumer[] consumer, int[] current)
        {
            if (consumer == null)
            {
                return;
            }
            int numOfRows;
            for (int i = 0; i < consumer.Length; i++)
            {
                if ((numOfRows = consumer[i].setResponseProperties(aResponse, current[0])) <= 0)
                {
                    continue;
                }
                /// set me to the number of rows in the result set
                current[0] += numOfRows;

                // worker thread handle gui event
                consumer[i].executeResponse();
            }

        }

        public virtual ProgressHandler ProgressHandler
        {
            get
            {
                return progressHandler;
            }
            set
            {
                progressHandler = value;
            }
        }

        /// <summary>
        /// Builds a diagnostic text: the offset where distribution stopped, each participating
        /// consumer with its properties, and each non-null response value with its runtime type. It
        /// wraps that text in an exception, throws it and catches it at once, so the applet's
        /// handleException receives it as an exception.
        /// </summary>
        private static void _logClassCastException(RPCInvoker aApplet, IfDataConsumer[] participatingConsumer, int[] responsepos, Property[] responsearray)
        {
            try {
                StringBuilder buff = new StringBuilder();

                buff.Append(">>>errorpos: " + ConvertX.ToString(responsepos[0]));

                // Keeps counting across consumers and also advances on null entries, so each
                // number is a position in the combined list of all consumers' properties.
                int prpIndex = 0;

                for (int i = 0; i < participatingConsumer.Length; i++)
                {
                    buff.Append("\n");
                    buff.Append(ConvertX.ToString(i) + ": ");
                    buff.Append(participatingConsumer[i].ToString() ?? "");

                    Property[] prps = participatingConsumer[i].getResponseProperties(false);
                    if (prps != null)
                    {
                        int j = 0;
                        while (j < prps.Length)
                        {
                            if (prps[j] != null)
                            {
                                buff.Append("\n     " + ConvertX.ToString(prpIndex) + ": ");
                                buff.Append("(" + prps[j].RemoteObjectReference + " | " + prps[j].ValueType + " | " + prps[j].Param + ")");
                            }
                            j++;
                            prpIndex++;
                        }
                    }
                }
                if (responsearray != null)
                {
                    buff.Append("\nresponse:");

                    for (int i = 0; i < responsearray.Length; i++)
                    {
                        if (responsearray[i] != null)
                        {
                            buff.Append("\n     " + ConvertX.ToString(i) + ": ");
                            if (responsearray[i].Value != null)
                            {
                                buff.Append("(" + responsearray[i].Value + " | " + responsearray[i].Value.GetType() + ")");
                            }
                            else
                            {
                                buff.Append("(null)");
                            }
                        }
                    }
                }
                buff.Append("\n\n");

                throw new Exception(buff.ToString());
            }
            catch (Exception ex)
            {
                aApplet.handleException(ex);
            }
        }

        /// <summary>
        /// Runnable given to invokeLater, carrying one request's result, its consumer snapshot and
        /// its ServerEvent.
        /// </summary>
        private class RPCRunnableAnonymousInnerClassHelper : RPCRunnable, Runnable
        {
            private readonly ServerConnector outerInstance;

            private RPCInvoker aApplet;
            private Container result;
            private IfDataConsumer[] participatingConsumer;

            private ServerEvent serverEvent;

            private RPCRunnableListener runnableListener;
            public RPCRunnableAnonymousInnerClassHelper(ServerConnector outerInstance, RPCInvoker aApplet, Container result, IfDataConsumer[] participatingConsumer, ServerEvent aServerEvent)
            {
                this.outerInstance = outerInstance;
                this.aApplet = aApplet;
                this.result = result;
                this.participatingConsumer = participatingConsumer;
                runnableListener = null;
                serverEvent = aServerEvent;
            }

            public virtual void run()
            {
                Property[] responsearray = null;
                // Kept outside the lock so the reached offset is still available to the
                // cast-failure diagnostic.
                int[] responsepos = new int[1];

                // Becomes true only when every step inside the lock has completed; the finally
                // block passes it to the ServerEvent as the success flag.
                bool serverEventCalled = false;

                try {
                    lock (outerInstance.mutex) {
                        outerInstance.provideResponseProperties(responsearray = result.ResponseArray, participatingConsumer, responsepos);

                        long totalServletExecutionTime = result.appletExecutionTime;
                        long execTime = result.servletExecutionTime;
                        
                        if (outerInstance.log_exectime)
                        {
                            long sendcontentlength = result.uploadContentLength;
                            long gotcontentlength = result.downloadContentLength;

                            outerInstance.ucalllength += Math.Max(sendcontentlength, 0);
                            // Negative upload lengths count as zero, and the download side adds
                            // the larger of the current and previous download lengths.
                            outerInstance.dcalllength += Math.Max(gotcontentlength, result.previousDownloadContentLength);
                        }

                        // Example: timeoutWarning 5000, appletExecutionTime 9000 and
                        // servletExecutionTime 3000 give 6000, which is at least 5000, so the
                        // confirm page opens in the CONFIRMTARGET frame.
                        if (outerInstance.timeoutWarning>0 && totalServletExecutionTime - execTime >= outerInstance.timeoutWarning)
                        {
                            aApplet.ServletWriter.ConnectDelay = 999;
                            aApplet.AppletContext.showDocument(
                                new com.selriro.brarivan.j2pcl.net.URL(aApplet.CodeBase, aApplet.getParameter("DOCUMENTBASE") + "/html/confirm.htm?TYPE=TIMEOUTWARNING"), 
                                aApplet.getParameter("CONFIRMTARGET"));
                        }

                        serverEventCalled = true;

                        System.Threading.Monitor.PulseAll(outerInstance.mutex);
                    }
                    return;
                }
                catch (InvalidCastException ex)
                {
                    // A cast failure is reported twice: first the exception itself, then the
                    // diagnostic listing of consumers and response values.
                    aApplet.handleException(ex);
                    ServerConnector._logClassCastException(aApplet, participatingConsumer, responsepos, responsearray);
                    return;
                }
                catch (Exception ex)
                {
                    aApplet.handleException(ex);
                    return;
                }
                finally
                {
                    // Runs on success and on every caught failure, so the listener and the
                    // ServerEvent are notified exactly once per result.
                    if (runnableListener != null)
                    {
                        runnableListener.onRPCPostExecute();
                    }

                    if (serverEvent != null)
                    {
                        serverEvent.finished(aApplet, serverEventCalled);
                    }
                }

            }
            /// <summary>
            /// Write-only; set it before the runnable runs, because it is read only in the finally
            /// block.
            /// </summary>
            public virtual RPCRunnableListener RPCRunnableListener
            {
                set
                {
                    runnableListener = value;
                }
            }
        }
    }
}
