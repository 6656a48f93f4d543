/*
 * Base application context for a process, either the primary GUI process or a service process. The
 * constructor picks the looper by process role and creates a ContextHelper bound to the process
 * name. Resources, package manager, system services, preferences and random numbers come from that
 * helper. Thread and UI work go through the deferred platform handler, which a subclass supplies.
 * Broadcast and receiver calls are mostly inert here: registering returns an Intent without
 * registering anything, sending and unregistering do nothing, and stopping a service reports
 * false.
 */
using android.content;
using android.content.pm;
using android.content.res;
using android.os;
using android.preference;
using android.util;
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.j2pcl.lang;
using System;

namespace com.selriro.brarivan.android
{
    public abstract class DefaultFoodApp : FoodApp
    {
        private readonly MainLooper looper;
        private readonly DefaultLog defaultLog;
        private readonly ContextHelper contextHelper;
        private IDeferredPlatformHandler _deferredPlatformHandler;

        protected abstract IDeferredPlatformHandler DeferredPlatformHandlerOverride { get; }

        protected DefaultFoodApp(string processname, bool primaryProcess)
        {
            MainLooper looper;
            // A non-primary process runs posted tasks directly on its looper thread. The primary
            // process hands each batch to RunOnUIThread instead.
            if (!primaryProcess)
            {
                looper = new ServiceMainLooper(this);
            }
            else
            {
                looper = new GUIMainLooper(this);
            }
            this.looper = looper;
            this.defaultLog = new DefaultLog(this);
            this.contextHelper = new ContextHelper(this, processname);
            // A placeholder activity is set so that code reading CurrentActivity gets a non-null
            // value before any real activity exists.
            CurrentActivity = new MyDummyActivity( this );
        }

        protected override Looper getAppLooper()
        {
            return looper;
        }

        public override Context ApplicationContext
        {
            get
            {
                return this;
            }
        }

        public sealed override IDeferredPlatformHandler DeferredPlatformHandler
        {
            get
            {
                // The handler is read on first use and not in the constructor. This lets a
                // subclass such as ServiceApp return a value built from fields it assigns only
                // after this base constructor has run. If the override returns null, it is asked
                // again on every access.
                if (_deferredPlatformHandler == null)
                {
                    _deferredPlatformHandler = DeferredPlatformHandlerOverride;
                }
                return _deferredPlatformHandler;
            }
        }

        public override PackageManager PackageManager
        {
            get
            {
                return contextHelper.packageManager;
            }
        }

        public override string PackageName
        {
            get
            {
                // The package name is fixed and does not depend on the process name.
                return "com.selriro.brarivan.cloud";
            }
        }

        public override Resources Resources
        {
            get
            {
                return contextHelper.resources;
            }
        }

        public override string getString(Int32 i)
        {
            return this.Resources.getString(i);
        }

        public override string getString(string resid)
        {
            return this.Resources.getString(resid);
        }

        public override Object getSystemService(string str)
        {
            return contextHelper.getService(str);
        }

        public override Intent registerReceiver(BroadcastReceiver br, IntentFilter @if)
        {
            // No receiver is stored. The caller always gets a fresh Intent aimed at this app's own
            // runtime type, so registered receivers never fire through this context.
            return new Intent(this, this.GetType());
        }

        public override void sendBroadcast(Intent i)
        {
        }

        public override ComponentName startService(Intent i)
        {
            // ContextHelper does the actual start. The result is the component already set on the
            // incoming intent, which may be null if none was set.
            contextHelper.startService(i);
            return i.Component;
        }

        public override bool stopService(Intent i)
        {
            return false;
        }

        public override void unregisterReceiver(BroadcastReceiver br)
        {
        }

        public override SharedPreferences getSharedPreferences(string str, Int32 i)
        {
            return contextHelper.getSharedPreferences(str);
        }

        public override void sendServiceBroadcast2Receiver(Intent i)
        {
            Services.sendServiceBroadcast2Receiver(i);
        }

        public override SharedPreferences getDefaultSharedPreferences()
        {
            return contextHelper.getDefaultSharedPreferences();
        }

        public override void setDefaultSharedPreferencesValues(int resId, bool readAgain)
        {
            contextHelper.setDefaultSharedPreferencesValues(resId, readAgain);
        }

        public override int getNextRandom(int maxval)
        {
            return contextHelper.getNextRandom(maxval);
        }

        /// <summary>
        /// Both executeThread and RunOnUIThread rely on DeferredPlatformHandler, so the override
        /// must be able to supply a handler before any looper posts work.
        /// </summary>
        public override void executeThread(Runnable runnable)
        {
            DeferredPlatformHandler.executeThread(runnable);
        }

        public override void RunOnUIThread(Runnable[] runnables)
        {
            DeferredPlatformHandler.RunOnUIThread(runnables);

        }

        public void startThreadsNow()
        {
            DeferredPlatformHandler.startThreadsNow();
        }
    }
}
