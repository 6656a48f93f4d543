/*
 * Supplies the context-level services of the Android layer. The constructor builds one default
 * manager of each kind, getService returns them by service name, named shared preferences are
 * cached, and service intents are run on workers. startService picks an IsolatedWorker from the
 * suffix of the target class name, creating and caching it once per class name, and wraps each
 * intent in a RunServiceWorker. RunServiceWorkerTasksExecutor keeps one queue per worker and hands
 * a RunServiceWorkerTask to the app's executeThread only when that queue was empty. The task
 * drains the queue in batches, calls the worker under a lock on it, and sends any returned intent
 * as a broadcast through the app.
 */
using System;
using System.Collections.Generic;
using android.app;
using android.content;
using android.content.pm;
using android.content.res;
using android.net;
using android.os;
using android.preference;
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.j2pcl.lang;
using com.selriro.brarivan.j2pcl.util;
using com.selriro.brarivan.services;


namespace com.selriro.brarivan.android
{
    public class ContextHelper {
        private readonly FoodApp ctx;
        private SharedPreferenceHelper preferenceHelper;
        /// <summary>
        /// Workers keyed by the full component class name. startService reads and fills this table
        /// only while holding a lock on it, so two concurrent calls for the same class get one
        /// worker.
        /// </summary>
        private readonly Hashtable<string, IsolatedWorker> services;
        private readonly RunServiceWorkerTasksExecutor runServiceWorkerTasksExecutor;

        private ActivityManager activityManager { get; set; }
        private AlarmManager alarmManager { get; set; }
        private ConnectivityManager networkManager { get; set; }
        private PreferenceManagerHelper preferenceManager { get; set; }
        private Build defaultBuild { get; set; }
        public PackageManager packageManager { get; set; }
        public Resources resources { get; set; }

        public ContextHelper(FoodApp actx, String processName)
        {
            ctx = actx;
            preferenceHelper = new SharedPreferenceHelper();
            activityManager = new DefaultActivityManager(processName);
            alarmManager = new DefaultAlarmManager(actx);
            networkManager = new DefaultConnectivityManager(actx);
            packageManager = new DefaultPackageManager(actx);
            preferenceManager = new DefaultPreferenceManagerHelper(actx);
            defaultBuild = new DefaultBuild();
            resources = new DefaultResources(actx);
            this.services = new Hashtable<string, IsolatedWorker>();
            runServiceWorkerTasksExecutor = new RunServiceWorkerTasksExecutor();
            activityManager.getRunningAppProcesses();
        }

        /// <summary>
        /// Per-worker queues. The dictionary lock covers only finding or creating a queue, and
        /// adding uses the queue's own lock. A task is started only when a queue goes from empty to
        /// non-empty, and that task removes items only after running them, so each queue has at
        /// most one draining task at a time.
        /// </summary>
        private class RunServiceWorkerTasksExecutor {
            private readonly Dictionary<IsolatedWorker, J2CVector<RunServiceWorker>> _dictionary = new Dictionary<IsolatedWorker, J2CVector<RunServiceWorker>>();
            public void executeAsync(RunServiceWorker runServiceWorker, FoodApp ctx) {
                J2CVector<RunServiceWorker> currenttaskqueue = null;
                lock (_dictionary) {
                    if (!_dictionary.ContainsKey(runServiceWorker.getWorker())) {
                        _dictionary[runServiceWorker.getWorker()] = new J2CVector<RunServiceWorker>();
                    }
                    currenttaskqueue = _dictionary[runServiceWorker.getWorker()];
                }
                lock (currenttaskqueue) {
                    // Example: an empty queue gives 0 <= 0, so this call starts a task. With two
                    // requests still pending, the item is only appended and the running task picks
                    // it up on its next pass.
                    bool mustNotify = currenttaskqueue.Count <= 0;
                    currenttaskqueue.add(runServiceWorker);
                    if (mustNotify) {
                        ctx.executeThread(new RunServiceWorkerTask(currenttaskqueue, ctx));
                    }
                }
            }
        }
        
        private class RunServiceWorkerTask : Runnable {
            private readonly J2CVector<RunServiceWorker> taskqueue;
            private readonly FoodApp ctx;
            
            public RunServiceWorkerTask(J2CVector<RunServiceWorker> currenttaskqueue, FoodApp ctx1) {
                taskqueue = currenttaskqueue;
                ctx = ctx1;
            }

            /// <summary>
            /// Takes a snapshot under the lock and runs it outside the lock so producers can keep
            /// adding, then removes exactly the snapshot's count from the front. Example: three are
            /// taken and two are added meanwhile; RemoveRange(0, 3) leaves the two and the loop
            /// runs again. Items stay in the queue while they run, which keeps executeAsync from
            /// starting a second task.
            /// </summary>
            public void run() {
                RunServiceWorker[] runServiceWorkers = null;
                bool mustContinue = false;
                do {
                    lock (taskqueue) {
                        runServiceWorkers = taskqueue.ToArray();
                    }
                    for (int t = 0; t < runServiceWorkers.Length; t++) {
                        try {
                            runServiceWorkers[t].execute();
                        } catch (Exception t1) {
                            ctx.handleException(t1);
                        }
                    }
                    lock (taskqueue) {
                        if (runServiceWorkers.Length != 0) {
                            taskqueue.RemoveRange(0, runServiceWorkers.Length);
                        }
                        mustContinue = taskqueue.Count > 0;
                    }
                } while (mustContinue);
            }
        }

        /// <summary>
        /// One queued request: the intent bound to the worker that must handle it.
        /// </summary>
        private class RunServiceWorker {
            private IsolatedWorker worker;
            private Intent intent;
            private FoodApp ctx;
            
            public RunServiceWorker(IsolatedWorker aworker, Intent aintent, FoodApp actx) {
                worker = aworker;
                intent = aintent;
                ctx = actx;
            }
            
            public IsolatedWorker getWorker() {
                return worker;
            }
            
            public void execute() {
                DefaultIntentSerializable didsBroadcast = null;
                // Locking the worker runs OnHandleIntent on the same worker one call at a time.
                // Any reply is turned into an intent and broadcast after the lock is released.
                lock (worker) {
                    didsBroadcast = worker.OnHandleIntent(new DefaultIntentSerializable(intent));
                }
                if (didsBroadcast != null) {
                    Intent broadcast = didsBroadcast.createIntent();
                    ctx.sendServiceBroadcast2Receiver(broadcast);
                }
            }
        }

        /// <summary>
        /// Maps a service name to the matching object. The comparison is exact and case-sensitive,
        /// and any other name, including null, returns null.
        /// </summary>
        public Object getService(String which) {
            if ("activity".Equals(which)) {
                return activityManager;
            }

            if ("alarm".Equals(which)) {
                return alarmManager;
            }
	
            if ("connectivity".Equals(which)) {
                return networkManager;
            }
	
            if ("brarivan.db.sqlite.iplatform".Equals(which))
            {
                return ctx.getSQLiteIPlatform();
            }
	
            return null;
        }

        /// <summary>
        /// The first request for a name builds preferences from the platform handler's named
        /// settings and caches them; later requests return that cached instance.
        /// </summary>
        public SharedPreferences getSharedPreferences(String name) {
            SharedPreferences sharedPrefs = preferenceHelper.getPreferences(name);
            if (sharedPrefs != null) {
                return sharedPrefs;
            }
            sharedPrefs = new DefaultSharedPreferences( ctx.DeferredPlatformHandler.getNamedSettings(name) );
            preferenceHelper.setPreferences(name, sharedPrefs);
            return sharedPrefs;
        }

        /// <summary>
        /// Returns the intent's component whether or not a worker ran. A class name with none of
        /// the known suffixes gets no worker, so nothing is cached or queued and a later call tries
        /// again.
        /// </summary>
        public ComponentName startService(Intent i)
	    {
            IsolatedWorker isolatedWorker = null;
            lock( services ) {
                string classname = i.Component.ClassName;
                if ( services.ContainsKey(classname))
                {
                    isolatedWorker = services[classname];
                }
                if (isolatedWorker == null) {
                    // Example: a class name ending in "OrderService" gets an OrderServiceWorker
                    // created with ":BrarivanFoodCloudOrderService".
                    if (classname.EndsWith("ReportService")) {
                        isolatedWorker = new Isolated<ReportServiceWorker>(":BrarivanFoodCloudReportService");
                    } else if (classname.EndsWith("MonitorService")) {
                        isolatedWorker = new Isolated<MonitorServiceWorker>(":BrarivanFoodCloudMonitorService");
                    } else if (classname.EndsWith("OrderService")) {
                        isolatedWorker = new Isolated<OrderServiceWorker>(":BrarivanFoodCloudOrderService");
                    } else if (classname.EndsWith("PRDXService")) {
                        isolatedWorker = new Isolated<PRDXServiceWorker>(":BrarivanFoodCloudPRDXService");
                    } else if (classname.EndsWith("PrinsService")) {
                        isolatedWorker = new Isolated<PrinsServiceWorker>(":BrarivanFoodCloudPrinsService");
                    }
                    if (isolatedWorker != null) {
                        services[classname] = isolatedWorker;
                    }
                }
            }
            // Queueing happens outside the services lock; the queue is guarded by its own locking
            // in executeAsync.
            if (isolatedWorker != null) {
                runServiceWorkerTasksExecutor.executeAsync(new RunServiceWorker(isolatedWorker, i, ctx), ctx);
            }
            return i.Component;
	    }

        internal SharedPreferences getDefaultSharedPreferences() {
            return preferenceManager.getDefaultSharedPreferences(ctx);
        }

        internal void setDefaultSharedPreferencesValues(int resId, bool readAgain) {
            preferenceManager.setDefaultValues(ctx, resId, readAgain);
        }

        /// <summary>
        /// Returns a value from 0 to maxval - 1, drawn from one Random shared by all instances. A
        /// maxval of 0 gives 0, and a negative maxval makes Random.Next throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public int getNextRandom(int maxval) {
	        return _r.Next(maxval);
 
        }

        private static Random _r = new Random();
    }
}
