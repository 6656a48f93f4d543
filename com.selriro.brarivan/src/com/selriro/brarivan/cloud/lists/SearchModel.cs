/*
 * Paged list model. SearchModel covers clearing, paging, the selected position and observer
 * notification. SearchModelIf adds a typed J2CList of beans E held under a parent bean F, with
 * selection, lookup by position or element, and observer registration.
 */
using System.Collections.Generic;
using com.selriro.brarivan.cloud.consumer;
using com.selriro.brarivan.cloud.beans;
namespace com.selriro.brarivan.cloud.lists
{
    using android.content;
    using android.os;

    using com.selriro.brarivan.j2pcl.util;

    using com.selriro.brarivan.cloud.adapter;
    using com.selriro.brarivan.cloud.beans;
    using com.selriro.brarivan.cloud.callbacks;
    using com.selriro.brarivan.cloud.consumer;

    public interface SearchModel
    {
        void clear();

        bool PagingEnabled { get; set; }

        int NextPage { get; }

        int CurrentPage { get; set; }

        int SelectedPos { get; }

        void notifyDataHasChanged();

        bool Empty { get; }

        int size();

        /// <summary>
        /// Besides the parameterless clear and clear(F), this overload also chooses whether the
        /// parent is cleared.
        /// </summary>
        void clear(bool clearParentToo);

        /// <summary>
        /// A settable switch for observer notification; notifyDataHasChanged is the explicit
        /// trigger.
        /// </summary>
        bool NotifyObservers { get; set; }
    }

    // Implements central data handling for brandshop application

    public interface SearchModelIf<E, F> : SearchModel where E : BrarivanDataBeanIf where F : BrarivanDataBeanIf
    {
        J2CList<E> List { get; }
        E Selected { get; set; }
        /// <summary>
        /// Takes the element to select and the parent key together with the items.
        /// </summary>
        void addAll(ICollection<E> asList, E selected, F pk);
        void add(E abean, bool select);
        E getItem(int pos);
        E getItem(E item);
        int getItemPos(E element);
        /// <summary>
        /// Returns a bool telling whether the element was removed.
        /// </summary>
        bool remove(E element);
        void unregisterObserver(DataConsumerObserver<E> observer);
        void registerObserver(DataConsumerObserver<E> observer);
        F Parent { get; }
        void clear(F pk);
    }
}
