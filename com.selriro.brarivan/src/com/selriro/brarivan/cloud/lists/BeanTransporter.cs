/*
 * Has the same shape as BeanFilter, but both lists keep the same bean type E.
 */
using com.selriro.brarivan.cloud.beans;

namespace com.selriro.brarivan.cloud.lists
{
    using com.selriro.brarivan.j2pcl.util;
    
    public interface BeanTransporter<E> where E : BrarivanDataBeanIf
    {
        void getFilteredList(J2CList<E> src, J2CList<E> dest);
    }
}
