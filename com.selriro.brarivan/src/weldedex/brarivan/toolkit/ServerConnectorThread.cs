/*
 * Runs RPC calls for one ServerConnector on a background thread, one after another. Callers add
 * tasks through _execute under the runmode lock and pulse it. run, started through executeThread
 * in the constructor, waits while idle, takes all queued tasks as one batch, runs them outside the
 * lock, and goes back to idle when nothing new was queued. dismiss switches to the mode that ends
 * the loop at its next check. runmode serves both as the lock object and as the shared mode value.
 */
using System;
using com.selriro.brarivan.j2pcl.lang;
using com.selriro.brarivan.j2pcl.math;
using com.selriro.brarivan.j2pcl.util;
using com.selriro.brarivan.app.transfer;
using weldedex.brarivan.transfer;

namespace weldedex.brarivan.toolkit
{
    
    public class ServerConnectorThread : Runnable
    {
        private ServerConnector instance;

        private const int MODE_IDLE = 1;

        private const int MODE_CONS = 3;

        private const int MODE_DISMISS = -1;

        private const int MAX_TASK_COUNT = 500;

        private J2CVector<ServerConnectorTask> vTasks = new J2CVector<ServerConnectorTask>();

        /// <summary>
        /// A one-element array so it can be both the monitor object and the mutable mode value.
        /// </summary>
        private int[] runmode = new int[] { (int)MODE_IDLE };

        /// <summary>
        /// The most recent caller's choice; it decides whether progress is shown when the next
        /// batch starts.
        /// </summary>
        private bool showProgress = true;

        public ServerConnectorThread(ServerConnector ainstance, RPCInvoker aApplet)
        {
            instance = ainstance;

            // The thread is started here, so run may begin as soon as instance is assigned.
            aApplet.executeThread(this);
        }
        /// <summary>
        /// On failure the ServerEvent is told false and the exception goes back to the code that
        /// called executeRequest.
        /// </summary>
        internal virtual void _execute(RPCInvoker aApplet, Property[] aRequest, Property[] aResponse, IfDataConsumer[] aConsumer, RPCListener rpcListener, bool showprogress, ServerEvent aServerEvent)
        {
            try
            {
                _execute0(aApplet, aRequest, aResponse, aConsumer, rpcListener, showprogress, aServerEvent);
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
        private void _execute0(RPCInvoker aApplet, Property[] aRequest, Property[] aResponse, IfDataConsumer[] aConsumer, RPCListener rpcListener, bool showprogress, ServerEvent aServerEvent)
        {
            lock (runmode)
            {
                // With 500 tasks pending, the next call throws and its ServerEvent receives false.
                if (vTasks.Count >= MAX_TASK_COUNT)
                {
                    throw new Exception("max task count exceeded.");
                }
                if (showprogress)
                {
                    instance.toggleProgress(true);
                }
                vTasks.Add(new ServerConnectorTask(aApplet, aRequest, aResponse, aConsumer, ServerConnectorThread.MODE_CONS, rpcListener, aServerEvent));
                runmode[0] = ServerConnectorThread.MODE_CONS;
                showProgress = showprogress;

                System.Threading.Monitor.PulseAll(runmode);
            }
		}
		internal virtual void dismiss()
		{
			lock (runmode)
			{
                runmode[0] = ServerConnectorThread.MODE_DISMISS;
				System.Threading.Monitor.PulseAll(runmode);
			}
		}
        public virtual void run()
        {
            ServerConnectorTask[] currentTasks;
            int localrunmode;
            bool waitAgain = true;
            RPCInvoker invoker = null;
            try
            {
                do
                {
                    lock( runmode )
                    {
                        // While idle, progress is switched off and the thread waits for a pulse
                        // from _execute or dismiss.
                        if (runmode[0] == MODE_IDLE)
                        {
                            instance.toggleProgress(false);
                            waitAgain = true;
                            System.Threading.Monitor.Wait(runmode);
                        }
                        if (runmode[0] == MODE_DISMISS)
                        {
                            break;
                        }
                        // waitAgain limits turning progress on to the first batch after a wait,
                        // not every pass of the loop.
                        if (waitAgain && showProgress)
                        {
                            instance.toggleProgress(true);
                        }
                        waitAgain = false;
                        // The queue is copied and cleared under the lock, so callers can add tasks
                        // while this batch runs.
                        currentTasks = vTasks.ToArray();
                        vTasks.Clear();
                    }

                    // execute the task
                    // execution blocks the other request until completeness 

                    foreach (ServerConnectorTask ct in currentTasks )
                    {
                        try
                        {
                            invoker = ct.applet;
                            // Each task runs under the connector's mutex, and its exception is
                            // reported with that task's invoker, so one failure does not stop the
                            // rest of the batch.
                            instance._executeRequest(ct.applet, ct.request, ct.response, ct.consumer, ct.rpclistener, ct.serverevent);
                        }
                        catch (Exception ex)
                        {
                            instance.handleException(invoker, ex);
                        }
                    }

                    // do the while loop, if vTask is not empty 
                    lock( runmode )
                    {
                        // Tasks added during the batch keep the mode at MODE_CONS, so the loop
                        // takes them next without waiting.
                        if (runmode[0] == MODE_DISMISS)
                        {
                            break;
                        }
                        if (vTasks.Count <= 0)
                        {
                            runmode[0] = MODE_IDLE;
                        }
                        localrunmode = runmode[0];
                    }

                } while( localrunmode != MODE_DISMISS);
                return;
            }
            catch (Exception ex)
            {
                // An exception outside the per-task handler ends the thread; it is reported with
                // the last task's invoker, or dropped if no task has run yet.
                instance.handleException(invoker, ex);
                return;
            }
            finally
            {
            }
        }
    }
}
