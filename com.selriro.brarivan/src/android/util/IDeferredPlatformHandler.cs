namespace android.util
{
    using System.Threading.Tasks;
    using System;
    using android.content;
    using com.selriro.brarivan.j2pcl.lang;

    /// <summary>
    /// Factory to create and provide access to the IDeferredPlatformHandler on a specified platfrom.
    /// </summary>
    public interface IDeferredPlatformHandlerFactory
    {
        IDeferredPlatformHandler instance( Context ctx );
    }
    /// <summary>
    /// Application Interface to a platfrom specilized IDeferredPlatformHandler.
    /// </summary>
    public interface IDeferredPlatformHandler
    {
        string CacheDir { get; }

        string getDBFile(string dbname);

        void startJNLP(Intent intent, String host, String uri, String jnlpname);
        IDeferredPreferences getNamedSettings(String name);

        IDeferredNotification getToastNotification(String atxt, int duration, string param);
        IDeferredNotification getTileNotification();

        Task writeErrorToFile(String appName, String msg);

        void executeThread(Runnable runnable);

        void RunOnUIThread(Runnable[] runnables);
        IDeferredScanner getScanner();
        void startThreadsNow();
    }
}
