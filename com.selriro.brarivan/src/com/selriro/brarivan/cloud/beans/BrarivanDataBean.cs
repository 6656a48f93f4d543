/*
 * Base data-bean contracts: every bean has an observer channel and a long sort key. The generic
 * bean also adds Parcelable, Cloneable and a typed cloneBean.
 */
using System;
using Type = System.Type;
using com.selriro.brarivan.j2pcl.lang;
using android.os;

namespace com.selriro.brarivan.cloud.beans
{
    using System;

    public interface BrarivanDataBeanIf
    {
        IObservedBrarivanDataBeanPropertyChannel ObservedPropertyChannel { get; set; }
        
        long Sort { get; set; }
    }

    public interface BrarivanDataBean<E> : Parcelable, Cloneable, BrarivanDataBeanIf
    {
        E cloneBean();
    }
}
