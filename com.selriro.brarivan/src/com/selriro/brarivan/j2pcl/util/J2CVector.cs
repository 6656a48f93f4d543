/*
 * Wraps List<E> in Java-style vector methods (get, add, remove, size and the like), each
 * forwarding to the matching List member, and implements J2CList<E> explicitly. Indexing follows
 * List rules, so a bad position throws ArgumentOutOfRangeException.
 */
using System.Collections.Generic;
using System.Linq;

namespace com.selriro.brarivan.j2pcl.util
{
    public class J2CVector<E> : List<E>, J2CList<E>
    {
        public J2CVector()
        {
        }
        public J2CVector(int capacity) : base(capacity)
        {
        }
        public J2CVector(IEnumerable<E> collection) : base(collection)
        {
        }
        public E get(int location)
        {
            return this[location];
        }
        public virtual void clear()
        {
            Clear();
        }
        public virtual void add(E item)
        {
            Add(item);
        }
        /// <summary>
        /// Inserts before pos, shifting later elements up; pos equal to Count appends.
        /// </summary>
        public virtual void add(int pos, E item)
        {
            Insert(pos, item);
        }
        public virtual void addAll(ICollection<E> collection)
        {
            AddRange(collection);
        }
        public virtual int size()
        {
            return Count;
        }
        public virtual bool Empty
        {
            get
            {
                return Count == 0;
            }
        }
        /// <summary>
        /// Reads the element before removing it, so the removed value is returned; for example, on
        /// [a, b, c] remove(1) returns b and leaves [a, c].
        /// </summary>
        public virtual E remove(int location)
        {
            E value = this[location];
            RemoveAt(location);
            return value;
        }
        /// <summary>
        /// Removes only the first equal element and returns false when none matches.
        /// </summary>
        public virtual bool remove(E @object)
        {
            return Remove(@object);
        }
        /// <summary>
        /// The arr argument is not used; a new array of the current elements is returned each time.
        /// </summary>
        public virtual E[] toArray(E[] arr)
        {
            return this.ToArray();
        }
        /// <summary>
        /// Inside an explicit interface implementation, this.AddRange resolves to
        /// List&lt;E&gt;.AddRange, not to this method, so it does not recurse; the same holds for
        /// ToArray and GetRange below.
        /// </summary>
        void J2CList<E>.AddRange(IEnumerable<E> collection)
        {
            this.AddRange(collection);
        }
        E[] J2CList<E>.ToArray()
        {
            return this.ToArray();
        }
        List<E> J2CList<E>.GetRange(int index, int count)
        {
            return this.GetRange(index, count);
        }
    }
}
