/*
 * Thread-pool factory whose methods both return null, so callers get no executor.
 */
namespace com.selriro.brarivan.j2pcl.util.concurrent
{
    public class Executors
    {
        public static ExecutorService newFixedThreadPool(int size)
        {
            return null;
        }
        public static ExecutorService newCachedThreadPool()
        {
            return null;
        }
    }
}
