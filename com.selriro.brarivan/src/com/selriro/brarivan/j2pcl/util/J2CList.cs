/*
 * List contract that extends IList<E> with lower-case accessors (get, add, size, clear, remove),
 * plus AddRange, GetRange, array conversion and an Empty flag.
 */
using System.Collections.Generic;

using System.Collections;

using weldedex.brarivan.toolkit;

namespace com.selriro.brarivan.j2pcl.util
{
    public interface J2CList<E> : IList<E>
    {
        void clear();
        E get(int location);
        void AddRange(IEnumerable<E> collection);
        void addAll(ICollection<E> collection);
        void add(E @object);
        void add(int location, E @object);

        bool Empty { get; }
        int size();
        /// <summary>
        /// Two remove overloads: removing by index returns the element, while removing by object
        /// returns a bool.
        /// </summary>
        E remove(int location);
        bool remove(E @object);
        E[] toArray(E[] arr);
        E[] ToArray();
        List<E> GetRange(int index, int count);
    }
}
