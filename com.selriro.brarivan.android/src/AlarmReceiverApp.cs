/*
 * Runs a food-app instance in a remote process and lets a caller wait until both the EKS and the
 * ABO statistics have changed. The constructor stores the platform objects, builds the deferred
 * handler from the factory, and then calls onCreate. handleAlarm checks whether either statistics
 * refresh is required. If one is, it passes a synthetic intent to a private receiver, whose
 * startWakefulService starts the monitor service directly. The observer callbacks and
 * cancelWaitForStatistics set flags in a shared two-element array and wake any thread blocked in
 * waitForStatisticsChanged.
 */
using System;

using System.Threading;
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud;
using com.selriro.brarivan.cloud.receiver;

namespace com.selriro.brarivan.android
{

    public sealed class AlarmReceiverApp:DefaultFoodApp, EKSStatisticsObserver, ABOStatisticsObserver
    {

        private readonly object sqlitePlatform;
        private readonly com.selriro.brarivan.cloud.model.FoodAppDistributionChannel _distrchannel;
        private readonly global::android.util.IDeferredPlatformHandler _deferredStorage;

        /// <summary>
        /// The base constructor runs before this body, so any virtual getter it calls still sees
        /// null fields; onCreate runs only after all three fields are assigned.
        /// </summary>
        public AlarmReceiverApp(object sqlitePlatform, com.selriro.brarivan.cloud.model.FoodAppDistributionChannel distrchannel, global::android.util.IDeferredPlatformHandlerFactory _deferredStorageFactory) : base(":BrarivanFoodCloudApp", false)
        {
            this.sqlitePlatform = sqlitePlatform;
            this._distrchannel = distrchannel;
            // The factory receives this instance, and the handler is stored before onCreate, so it
            // is already set if onCreate reads DeferredPlatformHandlerOverride.
            _deferredStorage = _deferredStorageFactory.instance(this);
            try
            {
                onCreate();
            }
            catch (Exception t)
            {
                // Exceptions from onCreate are only logged, so construction still succeeds even if
                // the instance is only partly initialised.
                global::android.util.Log.e("AlarmReceiverApp", "unhandled exception", t);
            }
        }

        public override com.selriro.brarivan.cloud.model.FoodAppDistributionChannel getMSDistributionChannel()
        {
            return _distrchannel;
        }

        public override int getCurrentProcessID()
        {
            return 77777;
        }

        public override int getCurrentThreadID()
        {
            return Environment.CurrentManagedThreadId;
        }

        public override object getSQLiteIPlatform()
        {
           return sqlitePlatform;
        }

        protected override global::android.util.IDeferredPlatformHandler DeferredPlatformHandlerOverride
        {

            get
            {
                return _deferredStorage;
            }

        }

        protected override void setAlarm()
        {
            // NOP for remote process
        }

        /// <summary>
        /// Returns true only when at least one statistics refresh is required and the receiver runs
        /// without throwing. It returns false when neither refresh is required, or after passing an
        /// exception to handleException.
        /// </summary>
        public static bool handleAlarm(com.selriro.brarivan.cloud.app.FoodApp _sellyapp)
        {
            try
            {
                if (!_sellyapp.PresentationModel.isRefreshEKSStatisticsRequired(false, null) && !_sellyapp.PresentationModel.isRefreshABOStatisticsRequired(false, null))
                {
                    return false;
                }
                // The intent carries only this action and no extras.
                global::android.content.Intent intent = new global::android.content.Intent();
                intent.Action = "BackgroundTimerAlarmReceived";
                new BackgroundTimerAlarmReceiver().onReceive(_sellyapp, intent);
                return true;
            }
            catch (Exception t)
            {
                _sellyapp.handleException(t);
            }
            return false;
        }

        /// <summary>
        /// Copies a command string and a parcelable prefs object onto the intent that starts the
        /// monitor service, skipping whichever of them is null.
        /// </summary>
        private sealed class StartMonitorServiceCallback:StartServiceCallback
        {
            private readonly string cmd;
            private readonly global::android.os.Parcelable prefs;
            public StartMonitorServiceCallback(string p, global::android.os.Parcelable parcelable)
            {
                this.cmd = p;
                this.prefs = parcelable;
            }
            public void onStartService(global::android.content.Intent intent)
            {
                if (cmd != null)
                {
                    intent.putExtra("monitor.service.cmd", cmd);
                }
                if (prefs != null)
                {
                    intent.putExtra("monitor.service.prefs", prefs);
                }
            }
        }
        private sealed class BackgroundTimerAlarmReceiver:AlarmReceiver
        {
            /// <summary>
            /// Starts the monitor service through the app's Services, using the intent's command
            /// and prefs extras, and returns null as the component name. The explicit cast throws
            /// InvalidCastException if context is not a FoodApp.
            /// </summary>
            public override global::android.content.ComponentName startWakefulService(global::android.content.Context context, global::android.content.Intent intent)
            {
                        ((FoodApp) context).Services.startMonitorService(new StartMonitorServiceCallback(intent.getStringExtra("monitor.service.cmd"), intent.getParcelableExtra("monitor.service.prefs")));
                return null;
            }
        }

        protected override bool isEKSStatisticsObserver()
        {
            return true;
        }

        protected override bool isABOStatisticsObserver()
        {
            return true;
        }

        /// <summary>
        /// The array doubles as the monitor for every read, write, Wait and PulseAll. Nothing ever
        /// resets a flag, so once both are true every later wait returns at once.
        /// </summary>
        private readonly bool[] statisticsChanged = new bool[2]; // eks, abo

        public void onNotifyEKSStatisticsChanged()
        {
            lock (statisticsChanged)
            {
                statisticsChanged[0] = true;
                // Wakes every thread blocked in waitForStatisticsChanged so that it rechecks both
                // flags.
                Monitor.PulseAll(statisticsChanged);
            }
        }

        public void onNotifyABOStatisticsChanged()
        {
            lock (statisticsChanged)
            {
                statisticsChanged[1] = true;
                Monitor.PulseAll(statisticsChanged);
            }
        }

        /// <summary>
        /// Sets both flags, so current waiters and all later calls to waitForStatisticsChanged or
        /// isStatisticsChanged return true.
        /// </summary>
        public void cancelWaitForStatistics()
        {
            lock (statisticsChanged)
            {
                statisticsChanged[0] = true;
                statisticsChanged[1] = true;
                Monitor.PulseAll(statisticsChanged);
            }
        }

        /// <summary>
        /// Waits at most twice WAIT_FOR_SERVICE_DELAY, and waits the second time only if exactly
        /// one flag is set. Example: EKS arrives during the first wait, so the thread waits again
        /// and returns true only if ABO arrives in time. If neither flag is set after the first
        /// wait, it returns false.
        /// </summary>
        public bool waitForStatisticsChanged()
        {
            lock (statisticsChanged)
            {
                if (statisticsChanged[0] && statisticsChanged[1])
                {
                    return true;
                }
                Monitor.Wait(statisticsChanged, TimeSpan.FromMilliseconds(com.selriro.brarivan.cloud.model.FoodAppConstant.WAIT_FOR_SERVICE_DELAY));
                if (statisticsChanged[0] && statisticsChanged[1])
                {
                    return true;
                }
                if (statisticsChanged[0] || statisticsChanged[1])
                {
                    // wait for second event
                    Monitor.Wait(statisticsChanged, TimeSpan.FromMilliseconds(com.selriro.brarivan.cloud.model.FoodAppConstant.WAIT_FOR_SERVICE_DELAY));
                }
                return statisticsChanged[0] && statisticsChanged[1];
            }
        }


        /// <summary>
        /// A non-blocking check of the same both-flags condition.
        /// </summary>
        public bool isStatisticsChanged()
        {
            lock (statisticsChanged)
            {
                return statisticsChanged[0] && statisticsChanged[1];
            }
        }
    }

}
