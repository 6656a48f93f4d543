/*
 * Contract for running a Runnable command through execute.
 */
using com.selriro.brarivan.j2pcl.lang;

using weldedex.brarivan.toolkit;


namespace com.selriro.brarivan.j2pcl.util.concurrent
{
    public interface Executor
    {
        void execute(Runnable command);
    }
}
