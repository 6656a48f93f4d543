/*
 * Generic contract whose compareTo compares this object with another object of type T.
 */
namespace com.selriro.brarivan.j2pcl.lang
{
    public interface Comparable<T> {
     int compareTo(T o);
    }
}
