/*
 * Single-method contract for objects whose pending data can be pushed out with flush().
 */
using weldedex.brarivan.toolkit;

namespace com.selriro.brarivan.j2pcl.io
{
    public interface Flushable
    {
        void flush();
    }
}
