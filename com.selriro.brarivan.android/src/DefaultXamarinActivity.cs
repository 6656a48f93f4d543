/*
 * Base activity that ties each page to the app. The constructor makes itself the app's current
 * activity, and ApplicationContext and getFoodApp return the static app instance. startActivity
 * also asks the deferred page creator, if one exists, to build the page for the target class after
 * the base call. It lazily creates one PrepareServerTransaction per activity and keeps a list of
 * supported modules that can be replaced.
 */
using global::android.content;
using com.selriro.brarivan.app.common;
using com.selriro.brarivan.cloud;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.model;
using com.selriro.brarivan.cloud.transactions;
using com.selriro.brarivan.j2pcl.util;
using System.Collections.Generic;
using com.selriro.brarivan.cloud.app;

namespace com.selriro.brarivan.android
{
    public abstract class DefaultXamarinActivity : DefaultActivity
    {
        private PrepareServerTransaction _prepareServerTransaction;

        /// <summary>
        /// Starts null. currentInstance dereferences it, so it must be assigned before that method
        /// is called.
        /// </summary>
        public static FoodApp STATIC_FOODAPP_INSTANCE0 = null;

        private readonly J2CList<IBrarivanPingActivity> _supportedModules;

        protected DefaultXamarinActivity(FoodApp sellyapp) : base()
        {
            _supportedModules = new J2CVector<IBrarivanPingActivity>();
            // Registers on the app passed in, not on the static instance read by getFoodApp.
            sellyapp.CurrentActivity = this;
        }

        public override Context ApplicationContext
        {
            get
            {
                return getFoodApp();
            }
        }

        public override void startActivity(Intent intent)
        {
            base.startActivity(intent);
            DefaultPageCreationManager.getDeferredPageCreator()?.create(intent.Component.ClassType, intent);
        }

        public static FoodApp getFoodApp()
        {
			return STATIC_FOODAPP_INSTANCE0;
        }

        public static DefaultXamarinActivity currentInstance()
        {
            // The cast throws InvalidCastException when the app's current activity is not a
            // DefaultXamarinActivity.
            return (DefaultXamarinActivity) STATIC_FOODAPP_INSTANCE0.CurrentActivity;
        }

        public PrepareServerTransaction getPrepareServerTransaction()
        {
            // Created on the first call from brarivanApp and reused by every later call.
            if(_prepareServerTransaction == null)
            {
                _prepareServerTransaction = new PrepareServerTransaction(brarivanApp);
            }
            return _prepareServerTransaction;
        }

        public J2CList<IBrarivanPingActivity> getSupportedModules()
        {
            return _supportedModules;
        }

        /// <summary>
        /// Clears and refills the same list, so a reference obtained from getSupportedModules sees
        /// the new contents.
        /// </summary>
        protected void setSupportedModules(IEnumerable<IBrarivanPingActivity> collection)
        {
            _supportedModules.clear();
            _supportedModules.AddRange(collection);
        }

        /// <summary>
        /// The base returns null for every name; subclasses override it to resolve a module.
        /// </summary>
        public virtual IBrarivanPingActivity getActivity(string typeName)
        {
            return null;
        }

        public virtual void skipNextDataLoadingProgress()
        {
            // NOP
        }

        public virtual void delayNextDataProgressOff(long delay)
        {
            // NOP
        }

    }
}
