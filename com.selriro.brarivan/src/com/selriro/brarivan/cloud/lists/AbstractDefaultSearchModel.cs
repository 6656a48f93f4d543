/*
 * Declares, without implementing, what a list-backed search model of E items must supply: filling
 * and clearing the list, selection by item or position, paging, and observer registration with
 * change notification. F is the parent key type taken by clear and addAll and exposed as Parent.
 * Both type arguments must implement BrarivanDataBeanIf.
 */
using System.Collections.Generic;
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.consumer;
using com.selriro.brarivan.j2pcl.util;

namespace com.selriro.brarivan.cloud.lists
{
	public abstract class AbstractDefaultSearchModel<E, F> : SearchModelIf<E, F>, SearchModel where E : BrarivanDataBeanIf where F : BrarivanDataBeanIf
	{

		/// <summary>
		/// Public sentinel value -1, which lies outside every zero-based list position.
		/// </summary>
		public const int INVALID_LIST_POS = -1;

	    public abstract J2CList<E> List { get; }
	    public abstract E Selected { get; set; }

	    public abstract void clear();

		public abstract void clear(bool clearParentToo);

		/// <summary>
		/// This overload takes a parent key, unlike the bool overload, which decides whether the
		/// parent is cleared as well.
		/// </summary>
		public abstract void clear (F pk);

		public abstract void addAll (ICollection<E> asList, E selected, F pk);

		public abstract void add (E abean, bool select);

	    public abstract bool PagingEnabled { get; set; }

	    public abstract int CurrentPage { get; set; }

		public abstract int NextPage { get; }

		public abstract E getItem (int pos);

		public abstract E getItem (E item);

		public abstract int SelectedPos { get; }

		public abstract int getItemPos (E element);

		public abstract void notifyDataHasChanged ();

		public abstract void unregisterObserver (DataConsumerObserver<E> observer);

		public abstract void registerObserver (DataConsumerObserver<E> observer);

		public abstract bool remove (E element);

		public abstract bool Empty { get; }

		public abstract int size ();

		public abstract F Parent { get; }

		public abstract bool NotifyObservers { get; set; }
	}
}
