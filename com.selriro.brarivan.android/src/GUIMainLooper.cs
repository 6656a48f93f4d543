/*
 * Loopers that run posted Runnables in batches on a worker thread started on demand. Both loopers
 * share one lock object, and its single element also works as a flag meaning "a cycle thread is
 * running". post adds a task and starts a cycle thread only if the flag is 0. The cycle repeatedly
 * takes a snapshot of the queue and clears it, runs the batch, and then waits up to 1500 ms for
 * more work. If nothing arrives in that time, it clears the flag and exits. The GUI looper passes
 * each batch to the app's RunOnUIThread. The service looper runs each task itself and logs any
 * exception.
 */
using System;
using System.Threading;
using android.os;
using android.util;
using com.selriro.brarivan.j2pcl.lang;
using com.selriro.brarivan.j2pcl.util;
using com.selriro.brarivan.cloud.app;

namespace com.selriro.brarivan.android
{
    public abstract class MainLooper : Looper
    {
        protected MainLooper() {
        }
 
   }


    public class GUIMainLooper : MainLooper {
        private readonly J2CVector<Runnable> taskvector;
        private readonly FoodApp ctx;
        /// <summary>
        /// The lock object is also the flag: 0 means no cycle thread is running and 1 means one is
        /// running or about to run.
        /// </summary>
        private readonly int[] servicelock = new int[1];

        public GUIMainLooper(FoodApp actx) {
            ctx = actx;
            taskvector = new J2CVector<Runnable>();
        }
        
        public override void post(Runnable r) {
            lock (servicelock) {
                // The check and the set happen under the lock that cycle also holds when it clears
                // the flag. A post therefore either adds to a live cycle's queue or starts a new
                // cycle, so no task is left queued with no thread to run it.
                if (servicelock[0] == 0) {
                    ctx.executeThread(new CycleRunnable(this));
                    servicelock[0] = 1;
                }
                taskvector.Add(r);
                // This wakes a cycle that is in its 1500 ms wait so it picks up the new task at
                // once rather than at the timeout.
                Monitor.PulseAll(servicelock);
            }
        }
        
        private void cycle() {
            for(;;) {
                Runnable[] actions;
                lock (servicelock) {
                    // The batch is copied and the queue cleared under the lock, and the batch runs
                    // outside it. This way tasks posted while a batch runs do not block and are
                    // kept for the next pass.
                    actions = taskvector.ToArray();
                    taskvector.Clear();
                }
                ctx.RunOnUIThread(actions);
                lock(servicelock) {
                    if (taskvector.Count <= 0) {
                        // Example: after a batch runs, a post arriving 800 ms later pulses the
                        // lock, the queue has one task, and the loop runs again. If no post
                        // arrives within 1500 ms, the second check finds the queue empty and the
                        // thread ends.
                        Monitor.Wait(servicelock, TimeSpan.FromMilliseconds(1500));
                    }
                    // The queue is checked again because Wait also returns on timeout. A task
                    // posted just before the timeout still keeps the cycle alive.
                    if (taskvector.Count <= 0) {
                        servicelock[0] = 0;
                        break;
                    }
                }
            }

        }

        private class CycleRunnable : Runnable {
            private readonly GUIMainLooper outerinstance;
            
            public CycleRunnable(GUIMainLooper outerinstance) {
                this.outerinstance = outerinstance;
            }
            
            public void run() {
                outerinstance.cycle();
            }
        }
    }

    public class ServiceMainLooper : MainLooper {
        private readonly J2CVector<Runnable> taskvector;
        private readonly FoodApp ctx;
        private readonly int[] servicelock = new int[1];

        public ServiceMainLooper(FoodApp actx) {
            ctx = actx;
            taskvector = new J2CVector<Runnable>();
        }
        
        public  override void post(Runnable r) {
            lock (servicelock) {
                if (servicelock[0] == 0) {
                    ctx.executeThread(new CycleRunnable(this));
                servicelock[0] = 1;
                }
                taskvector.Add(r);
                Monitor.PulseAll(servicelock);
            }
        }
        
        private void cycle() {
            for(;;) {
                Runnable[] actions;
                lock (servicelock) {
                    actions = taskvector.ToArray();
                    taskvector.Clear();
                }
                // Each task runs in its own try block, so one throwing task is logged and the rest
                // of the batch still runs.
                foreach (Runnable runnable in actions) {
                    try {
                        runnable.run();
                    } catch (Exception t) {
                        Log.e("looper", "unhandled exception", t);
                    }
                }
                lock(servicelock) {
                    if (taskvector.Count <= 0) {
                        Monitor.Wait(servicelock, TimeSpan.FromMilliseconds(1500));
                    }
                    if (taskvector.Count <= 0) {
                        servicelock[0] = 0;
                        break;
                    }
                }
            }
        }
        
        private class CycleRunnable : Runnable {
            private readonly ServiceMainLooper outerinstance;
            
            public CycleRunnable(ServiceMainLooper outerinstance) {
                this.outerinstance = outerinstance;
            }
            
            public void run() {
                outerinstance.cycle();
            }
        }
    }
}
