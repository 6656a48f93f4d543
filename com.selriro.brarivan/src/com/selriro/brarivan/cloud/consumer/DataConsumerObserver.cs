/*
 * Observer told that a list of beans changed; it receives the whole observed list, not a delta.
 */
using com.selriro.brarivan.cloud.beans;
namespace com.selriro.brarivan.cloud.consumer
{
    using com.selriro.brarivan.j2pcl.util;

    public interface DataConsumerObserver<E> where E : BrarivanDataBeanIf
    {
        void notifyDataSetChanged(J2CList<E> observedList);
    }
}
