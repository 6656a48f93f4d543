/*
 * Single parameterless run() unit of work, consumed by Executor.execute and extended by
 * RPCRunnable.
 */
namespace com.selriro.brarivan.j2pcl.lang
{
    public interface Runnable
    {
        void run();
    }

}
