/*
 * Base for workers that receive serialized intents across a .NET remoting boundary. A worker
 * creates its service on the first intent, then passes each intent to it. Any broadcast the
 * service sent while handling the intent is returned to the caller in serialized form.
 */
using android.content;
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.services;

namespace com.selriro.brarivan.android
{
    public abstract class RemoteWorker : MarshalByRefObject, IsolatedWorker
    {
        protected RemoteService service;
        protected ServiceApp serviceApp;
        /// <summary>
        /// Subclasses must set both service and serviceApp here, because OnHandleIntent uses them
        /// right after this call.
        /// </summary>
        protected abstract void initialize(Intent i);

        public DefaultIntentSerializable OnHandleIntent(DefaultIntentSerializable i) {
            Intent intent = i.createIntent();

            // Creation is lazy, so the first intent's component decides which package context the
            // service is bound to for the life of this worker.
            if (service == null) {
                initialize(intent);
                try {
                    service.onCreate();
                } catch (System.Exception t) {
                    // A failed onCreate is reported but not rethrown, and the same intent is still
                    // passed to the service below.
                    serviceApp.handleException(t);
                }
            }
            try
            {
                service.onHandleIntentPub(intent);

                // getBroadcast also clears the stored broadcast, so each one is returned with only
                // one handled intent. If nothing was sent, or handling threw, the caller gets
                // null.
                var broadcast = serviceApp.getBroadcast();
                if (broadcast != null)
                {
                    return new DefaultIntentSerializable(broadcast);
                }
            }
            catch (System.Exception t)
            {
                serviceApp.handleException(t);
            }
            return null;
        }

        public override object InitializeLifetimeService()
        {
            // A null lease keeps this remoted object alive for as long as its host domain exists,
            // instead of letting it expire after the default lease time.
            return null;
        }


    }
}
