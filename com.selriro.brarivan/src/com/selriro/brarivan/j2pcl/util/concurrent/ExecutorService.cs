/*
 * Adds submit for Runnable tasks on top of Executor's execute, so implementers supply both entry
 * points.
 */
using weldedex.brarivan.toolkit;
using weldedex.brarivan.transfer;

using com.selriro.brarivan.j2pcl.lang;
using com.selriro.brarivan.j2pcl.util;

namespace com.selriro.brarivan.j2pcl.util.concurrent
{
    public interface ExecutorService : Executor
    {
        void submit(Runnable task);
    }
}
