/*
 * Contract that exposes one parameterless close() operation.
 */
namespace com.selriro.brarivan.j2pcl.lang
{
    public interface Closeable {
    
        void close();
    }
}
