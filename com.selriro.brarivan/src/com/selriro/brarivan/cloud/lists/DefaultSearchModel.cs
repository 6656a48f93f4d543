/*
 * Keeps one ordered list of data beans together with a selected item, a parent bean and paging
 * state, and passes changes on to registered observers. Callers fill or clear the list through
 * add, addAll and the clear overloads, and none of these notify anyone. notifyDataHasChanged must
 * be called afterwards to reach observers, and it does nothing while NotifyObservers is false.
 * ObservableViewModel lazily builds an ObservableCollection copy of the list and registers it as
 * an observer. On each notification that copy is brought in line with the list and raises one
 * Reset event. The Selected setter only keeps items that the list contains.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using com.selriro.brarivan.j2pcl.lang;
using com.selriro.brarivan.j2pcl.util;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.consumer;
using com.selriro.brarivan.cloud.model;
using com.selriro.brarivan.cloud.app;
using System.ComponentModel;

namespace com.selriro.brarivan.cloud.lists
{
	/*
	 * The cloud layer accessing CloudSearch(Bean) via a DefaultSearchModel. This DefaultSearchModel holds not only a
	 * List, but also additional system data around as parent, search and paging status.
	 * The DefaultSearchModel is designed from within a databinding and UI background, the code inside an Activity
	 * accessing the DefaultSearchModel (to get list pages and selected items) must not aware of the UI part though,
	 * means that this code must not contain any hard platform dependency code (like Android SDK).
	 */
    public abstract class DefaultSearchModel<E, F> : AbstractDefaultSearchModel<E, F>, IBrarivanDataBeanBindable where E : BrarivanDataBeanIf where F : BrarivanDataBeanIf
    {
        private readonly FoodApp foodApp;
		private readonly IBrarivanDataBeanContext _dataBeanContext;
		public IBrarivanDataBeanContext DataBeanContext { 
			get{ 
				return _dataBeanContext; 
			}
		}

        protected DefaultSearchModel(FoodApp foodApp, IBrarivanDataBeanContext _dataBeanContext)
        {
            this.foodApp = foodApp;
			this._dataBeanContext = _dataBeanContext;
        }

        public FoodApp getFoodApp()
        {
            return foodApp;
        }

        /// <summary>
        /// Backing list for every operation here. List exposes this same instance, so edits made
        /// through List bypass selection handling and observer notification.
        /// </summary>
        private readonly SearchModelList<E> listItems = new SearchModelArrayList<E>();

        /// <summary>
        /// size() returns the item count, which the implementation below takes from Count.
        /// </summary>
        public interface SearchModelList<H> : J2CList<H> where H : BrarivanDataBeanIf
        {
            int size();
        }

        public override J2CList<E> List
        {
            get { return listItems; }
        }

        /// <summary>
        /// Concrete list used for listItems. The explicit J2CList members forward to the inherited
        /// AddRange, ToArray and GetRange of the same names.
        /// </summary>
        private sealed class SearchModelArrayList<G> : J2CArrayList<G>, SearchModelList<G> where G : BrarivanDataBeanIf
        {
            internal const long serialVersionUID = 8991967555170730480L;

            public SearchModelArrayList()
            {

            }

            public int size()
            {
                return Count;
            }

            void J2CList<G>.AddRange(IEnumerable<G> collection)
            {
                AddRange(collection);
            }

            G[] J2CList<G>.ToArray()
            {
                return ToArray();
            }

            List<G> J2CList<G>.GetRange(int index, int count)
            {
                return GetRange(index, count);
            }
        }

        /// <summary>
        /// When false, notifyDataHasChanged returns without calling any observer.
        /// removeWSTRemarkOrHeaderEntries in the WST model turns it off while it deletes several
        /// entries.
        /// </summary>
        private bool notifyObservers = true;
        /// <summary>
        /// Page counter starting at 1, set back to 1 whenever paging is switched off.
        /// </summary>
        private int currentPage = 1;

		public override E Selected { 
			get { 
				return selected;
			}
			// A value is looked up with IndexOf, and the list's own element at that position is
			// stored, so an equal but different instance passed in is replaced by the list's
			// instance. Values not in the list, like null, clear the selection.
			set{
				if (value == null) {
					selected = default(E);
					return;
				}
				
				int pos = listItems.IndexOf (value);
				
				if (pos < 0 || pos >= listItems.size()) {
					selected = default(E);
				} else {
					selected = listItems.get(pos);
				}
			}
		}
        private E selected;

        public override void clear()
        {
            clear(false);
        }

        /// <summary>
        /// Turns paging off first, which also puts CurrentPage back to 1, then empties the list and
        /// clears the selection. The parent is kept unless clearParentToo is true.
        /// </summary>
        public override void clear(bool clearParentToo)
        {
            this.PagingEnabled = false;
            this.listItems.clear();
            this.Selected = default(E);
            if (clearParentToo) {
                this.parentBean = default(F);
            }
        }

        /// <summary>
        /// Full reset including the parent, followed by installing pk as the new parent.
        /// </summary>
        public override void clear(F pk)
        {
            clear(true);
            this.parentBean = pk;
        }

        /// <summary>
        /// Items are appended after any existing ones. The selection is set only afterwards because
        /// the Selected setter ignores items not yet in the list. No observer is notified here.
        /// </summary>
        public override void addAll(ICollection<E> asList, E selected, F pk)
        {
            listItems.addAll(asList);
			this.Selected = selected;
            this.parentBean = pk;
        }

        /// <summary>
        /// Appends abean and, if select is true, selects it. Observers are not notified.
        /// </summary>
        public override void add(E abean, bool select)
        {
            listItems.add(abean);
			if (select) {
				this.Selected = abean;
			}
        }

        private bool pagingEnabled;

        public override bool PagingEnabled
        {
            get { return pagingEnabled; }
            set {
                pagingEnabled = value;
                if (!value)
                    currentPage = 1;
            }
        }

        public override int CurrentPage {
            get { return currentPage; }
            set { currentPage = value; }
        }

        /// <summary>
        /// Derived only: with CurrentPage 3 this reports 4, and the counter does not advance.
        /// </summary>
        public override int NextPage {
            get { return currentPage + 1; }
        }

        public override E getItem(int pos){
            if (pos < 0 || pos >= listItems.size())
                return default(E);
            return listItems.get(pos);
        }

        /// <summary>
        /// Returns the list's own element equal to item, or default when item is null or not
        /// contained.
        /// </summary>
        public override E getItem(E item)
        {
            if (item == null)
                return default(E);
            int pos = listItems.IndexOf(item);
            if (pos < 0)
                return default(E);
            return listItems.get(pos);
        }
		
		/// <summary>
		/// Recomputed by IndexOf on each read, so it stays right after inserts shift positions. It
		/// is -1 when nothing is selected or the selected item is no longer in the list.
		/// </summary>
		public override int SelectedPos { 
			get { 
				if (selected == null) return -1;
				int pos = listItems.IndexOf (selected);
				if (pos < 0 || pos >= listItems.size()) {
					return -1;
				}
				return pos;
			}
		}

        public override int getItemPos(E element){
            if (element == null)
                return -1;
            int pos = listItems.IndexOf(element);
            if (pos < 0 || pos >= listItems.size())
                return -1;
            return pos;
        }

		/// <summary>
		/// Calls each observer with the live list while holding the observers lock. The loop runs
		/// over a ToArray snapshot, so it stays valid if an observer registers or unregisters
		/// during its callback on the same thread.
		/// </summary>
		public override void notifyDataHasChanged ()
		{
			if (!notifyObservers)
				return;
			lock (observers) {
				foreach (DataConsumerObserver<E> observer in observers.ToArray()) {
					observer.notifyDataSetChanged (listItems);
				}
			}
		}

		public override void unregisterObserver(DataConsumerObserver<E> observer){
			lock (observers) {
                if (observer != null)
                    observers.Remove(observer);
			}
        }

		/// <summary>
		/// Null and duplicate registrations are ignored, so an observer is called at most once per
		/// notification.
		/// </summary>
		public override void registerObserver(DataConsumerObserver<E> observer){
			lock (observers) {
                if (observer != null && !observers.Contains (observer))
                    observers.Add (observer);
			}
        }
		
		/// <summary>
		/// When the removed element is the selected one, the selection is cleared before removal,
		/// so this path never leaves Selected pointing at a removed item.
		/// </summary>
		public override bool remove(E element)
		{
            if (element == null)
                return false;
			if (element.Equals(selected)) {
				this.Selected = default(E);
			}
			return listItems.remove(element);
		}

        public override bool Empty
        {
            get { return listItems.Empty; }
        }

        public override int size()
        {
            return listItems.size();
        }

        /// <summary>
        /// Also serves as the lock object for register, unregister and notify.
        /// </summary>
        private readonly J2CList<DataConsumerObserver<E>> observers = new J2CArrayList<DataConsumerObserver<E>>();

		private F parentBean;

		public override F Parent { 
			get { 
				return parentBean;
			}
		}
		
		public override bool NotifyObservers {
			get { 
				return notifyObservers;
			}
			set {
				notifyObservers = value;
			}
		}

        /// <summary>
        /// UI-facing copy of the model's list. The base constructor copies the items once, and
        /// later changes reach it only through notifyDataSetChanged.
        /// </summary>
        protected class ObservableSearchModel<H> : ObservableCollection<H>, DataConsumerObserver<H>, IBrarivanDataBeanBindable where H : BrarivanDataBeanIf
        {
            private readonly FoodApp ctx;
			private readonly IBrarivanDataBeanContext _dataBeanContext;
			public IBrarivanDataBeanContext DataBeanContext{ 
				get{ return _dataBeanContext; }
			}

            private bool notificationEnabled = true;
            public ObservableSearchModel(SearchModelList<H> listItems, FoodApp actx, IBrarivanDataBeanContext _dataBeanContext)
                : base(listItems)
            {
                this.ctx = actx;
				this._dataBeanContext = _dataBeanContext;
            }

            /// <summary>
            /// Mutes the per-item events raised while syncing, then raises a single Reset. Any
            /// exception goes to the app's handleException. The finally block re-enables events
            /// even on failure, so the collection never stays muted.
            /// </summary>
            public void notifyDataSetChanged(J2CList<H> observedList)
            {

                try
                {
                    notificationEnabled = false;

                    _notifyDataSetChanged(observedList);

                    notificationEnabled = true;
                    this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                }
                catch (Exception any)
                {
                    ctx.handleException(any);
                }
                finally
                {
                    notificationEnabled = true;
                }
            }

            /// <summary>
            /// Brings this collection to the observed list's content in place: overlapping
            /// positions are overwritten, extra source items are appended and any surplus is
            /// removed from the end. Example: with 5 held and 3 observed, positions 0 to 2 are
            /// overwritten and indexes 4 then 3 are removed. With 2 held and 4 observed, positions
            /// 0 and 1 are overwritten and items 2 and 3 are appended.
            /// </summary>
            private void _notifyDataSetChanged(J2CList<H> observedList)
            {
                int count1 = Count;
                int count2 = observedList.Count;

                for (int i = 0; i < count2 && i < count1; i++)
                {
                    this[i] = observedList.get(i);
                }

                if (count1 < count2)
                {
                    for (int i = count1; i < count2; i++)
                    {
                        this.Add(observedList.get(i));
                    }
                }
                else if (count1 > count2)
                {
                    int j = count1 - 1;
                    for (int i = 0; i < (count1 - count2); i++)
                    {
                        this.RemoveAt(j);
                        j--;
                    }
                }
            }

            /// <summary>
            /// Swallowed while a sync is running, so bound views see only the final Reset.
            /// </summary>
            protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
            {
                if (!notificationEnabled)
                    return;
                base.OnCollectionChanged(e);
            }

            protected override void OnPropertyChanged(PropertyChangedEventArgs e)
            {
                if (!notificationEnabled)
                    return;
                base.OnPropertyChanged(e);
            }
        }

        private ObservableSearchModel<E> _observableSearchModel;

        /// <summary>
        /// Created from the current list on first access and registered as an observer. Later
        /// accesses return the same instance until dismissObservableViewModel drops it.
        /// </summary>
        public ObservableCollection<E> ObservableViewModel
        {
            get
            {
                if (_observableSearchModel != null)
                    return _observableSearchModel;

                _observableSearchModel = this.createObservableViewModel(listItems);
                this.registerObserver(_observableSearchModel);

                return _observableSearchModel;
            }
        }

        /// <summary>
        /// Unregisters the view model so it stops receiving updates. The next ObservableViewModel
        /// access then builds and registers a fresh one.
        /// </summary>
        public void dismissObservableViewModel()
        {
            if (_observableSearchModel == null)
                return;
            unregisterObserver(_observableSearchModel);
            _observableSearchModel = null;
        }

        /// <summary>
        /// Hook for subclasses to supply a different observable container. ObservableViewModel
        /// registers whatever is returned as an observer.
        /// </summary>
        protected virtual ObservableSearchModel<E> createObservableViewModel(SearchModelList<E> _items)
        {
			return new ObservableSearchModel<E>(_items, foodApp, DataBeanContext);
		}

    }
}
