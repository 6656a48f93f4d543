/*
 * Character sink that appends a CharSequence, a start-to-end slice of one, or a single char; each
 * call returns an Appendable.
 */
using weldedex.brarivan.toolkit;

namespace com.selriro.brarivan.j2pcl.lang
{
    public interface Appendable {
    
        Appendable append(CharSequence csq);
        Appendable append(CharSequence csq, int start, int end);
        Appendable  append(char c);
    }
}
