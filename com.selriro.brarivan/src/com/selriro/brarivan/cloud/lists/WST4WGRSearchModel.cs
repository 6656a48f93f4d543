/*
 * Search model for WST items under a WGR parent that can add header rows to its list and support
 * incremental loading in the view. Its addAll overload either adds items unchanged, inserts a
 * header at each change of wgrName, or splits the list into a promoted and a non-promoted section,
 * each with its own header. With incremental loading, the observable view model asks
 * IncrementalLoadingHandler for more items using FetchOffset, FetchCount and RealArtCount, the
 * first two set by setRequestRange. removeWSTRemarkOrHeaderEntries removes the header rows again,
 * and addEmptyResultMsg adds a no-results entry.
 */
using System;
using System.Collections.Generic;
using com.selriro.brarivan.j2pcl.lang;
using com.selriro.brarivan.j2pcl.util;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.consumer;
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.model;

namespace com.selriro.brarivan.cloud.lists
{
    public class WST4WGRSearchModel : DefaultSearchModel<WST, WGR>
    {
        /// <summary>
        /// Compared with FetchCount by HasMoreItems. Zero or less means no more items can be
        /// loaded.
        /// </summary>
        public int RealArtCount
        {
            get;
            set;
        }

        public int FetchOffset
        {
            get;
            set;
        }

        public int FetchCount
        {
            get;
            set;
        }

        public IIncrementalLoadingHandler<WST> IncrementalLoadingHandler { get; set; }
        /// <summary>
        /// Implemented by the caller to load the next batch. It receives the model's current
        /// offset, count and real count.
        /// </summary>
        public interface IIncrementalLoadingHandler<T>
        {
            LoadMoreItemsResult fetchMoreItems(int offset, int count, int realcount); // this is the only method to implement
        }

        /// <summary>
        /// Both are fixed at construction. Incremental loading decides which observable container
        /// is created, and splitting gates header insertion and removal.
        /// </summary>
        private bool IsSupportIncrementalLoading { get; set; }
        private bool IsSupportWGRSplitting { get; set; }

        public WST4WGRSearchModel(IBrarivanDataBeanContext _dataBeanContext, bool supportIncrementalLoading, bool supportWGRSplitting, FoodApp foodApp)
            : base(foodApp, _dataBeanContext)
        {
            IsSupportIncrementalLoading = supportIncrementalLoading;
            IsSupportWGRSplitting = supportWGRSplitting;
        }

        /// <summary>
        /// Chooses one of three layouts. Without splitting support, or with splitWgr false and
        /// pswGrouped 0 or less, items are added unchanged. splitWgr takes precedence over
        /// pswGrouped.
        /// </summary>
        public void addAll(J2CList<WST> asList, WST selected, WGR pk, bool splitWgr, int pswGrouped)
        {
            if (!IsSupportWGRSplitting)
            {
                addAll(asList, selected, pk);
                return;
            }

            if (!splitWgr && pswGrouped <= 0)
            {
                addAll((ICollection<WST>)asList, selected, pk);
                return;
            }

            if (splitWgr)
            {
                J2CVector<WST> newwstlist = new J2CVector<WST>();
                IEnumerator<WST> it = asList.GetEnumerator();

                // Placeholder that differs from the first real name, so the first item with a
                // wgrName opens a group.
                string lastwgrname = "$$$$dummy$$$$"; //invalid name
                int group = 0;
                // A header or remark cannot be selected. Such a selection is dropped, and the
                // first item of the first group takes its place.
                WST newselected = (selected == null || selected.RemarkOrHeader) ? null : selected;

                while (it.MoveNext())
                {
                    // Items without a wgrName get no header and do not reset lastwgrname. Example:
                    // names A, A, B, null, B yield header 0, A, A, header 1, B, null, B.
                    string wgrname = it.Current.wgrName;
                    if (wgrname == null)
                    {
                        newwstlist.Add(it.Current);
                    }
                    else if (wgrname.Equals(lastwgrname))
                    {
                        newwstlist.Add(it.Current);
                    }
                    else
                    {
                        // A new name opens a group: its header, built from this item and the
                        // running group number, goes in front of the item.
                        lastwgrname = wgrname;
                        // add the header, its not selectable but will appear selected
                        newwstlist.Add(new WST4WGRHeader(group, it.Current));
                        newwstlist.Add(it.Current);
                        if (newselected == null)
                            newselected = it.Current;

                        group++;
                    }
                }

                // and add a list with the headers to the list;
                // headers are not uniquly identfied therefore its not
                // possible to find and select a selected header item in the list
                base.addAll(newwstlist, newselected, pk);
                return;
            }

            // Two sections in asList order: the first pswGrouped items under the promoted header
            // (group 0), then the rest under the not-promoted header (group 1). Example: 10 items
            // with pswGrouped 3 give header, items 0 to 2, header, items 3 to 9.
            J2CVector<WST> newlist = new J2CVector<WST>();
            if (pswGrouped > 0)
            {
                newlist.Add(new WST4WGRHeader(0, FoodAppConstant.dummyWST, getFoodApp().Resources.getString("wst4wgr_promoted_header")));
                newlist.AddRange(asList.GetRange(0, pswGrouped));
            }
            // The second header is left out when every item is promoted. Afterwards, a missing
            // selection or one that is a header or remark becomes asList[0].
            if (asList.Count - pswGrouped > 0)
            {
                newlist.Add(new WST4WGRHeader(1, FoodAppConstant.dummyWST, getFoodApp().Resources.getString("wst4wgr_not_promoted_header")));
                newlist.AddRange(asList.GetRange(pswGrouped, asList.Count - pswGrouped));
            }

            // and add a list with the headers to the list;
            // headers are not uniquly identfied therefore its not
            // possible to find and select a selected header item in the list
            base.addAll(newlist, (selected == null || selected.RemarkOrHeader) ? asList[0] : selected, pk);
        }

        /// <summary>
        /// With incremental loading, the returned container reads its fetch values from this model
        /// on every call.
        /// </summary>
        protected override ObservableSearchModel<WST> createObservableViewModel(SearchModelList<WST> _items)
        {
            if (!IsSupportIncrementalLoading)
            {
                // return the observable container, no callback required, losts will be laoded once
                return base.createObservableViewModel(_items);
            }

            // special callback to support incremental loading
            return new ObservableReloadingSearchModel(this, _items, DataBeanContext);
        }

        protected class ObservableReloadingSearchModel : ObservableSearchModel<WST>, ISupportIncrementalLoading
        {
            private WST4WGRSearchModel wST4WGRSearchModel;

            public ObservableReloadingSearchModel(WST4WGRSearchModel wST4WGRSearchModel, SearchModelList<WST> _items, IBrarivanDataBeanContext _dataBeanContext)
                : base(_items, wST4WGRSearchModel.getFoodApp(), _dataBeanContext)
            {
                this.wST4WGRSearchModel = wST4WGRSearchModel;
            }

            /// <summary>
            /// True only when RealArtCount and FetchCount are positive, FetchOffset is not
            /// negative, a handler is set and FetchCount is still below RealArtCount. Example: 120
            /// real and 50 fetched reports more items; 120 fetched reports none.
            /// </summary>
            public bool HasMoreItems
            {
                get
                {
                    if (wST4WGRSearchModel.RealArtCount <= 0)
                        return false;
                    if (wST4WGRSearchModel.FetchOffset < 0)
                        return false;
                    if (wST4WGRSearchModel.FetchCount <= 0)
                        return false;
                    if (wST4WGRSearchModel.IncrementalLoadingHandler == null)
                        return false;
                    return wST4WGRSearchModel.FetchCount < wST4WGRSearchModel.RealArtCount;
                }
            }

            /// <summary>
            /// The requested count is not passed on. The handler gets the model's FetchOffset,
            /// FetchCount and RealArtCount instead, and a missing handler throws.
            /// </summary>
            public LoadMoreItemsResult LoadMoreItemsAsync(uint count)
            {
                if (wST4WGRSearchModel.IncrementalLoadingHandler == null)
                    throw new InvalidOperationException("WST4WGRSearchModel.IncrementalLoadingHandler must not be null.");
                
                return wST4WGRSearchModel.IncrementalLoadingHandler.fetchMoreItems(wST4WGRSearchModel.FetchOffset, wST4WGRSearchModel.FetchCount, wST4WGRSearchModel.RealArtCount);
            }
        }

        /// <summary>
        /// p1 becomes FetchOffset and p2 becomes FetchCount, the values later read by HasMoreItems
        /// and LoadMoreItemsAsync.
        /// </summary>
        internal void setRequestRange(int p1, int p2)
        {
            this.FetchOffset = p1;
            this.FetchCount = p2;
        }


        /// <summary>
        /// Does nothing unless splitting is supported. It walks from the end so removals do not
        /// shift unvisited positions, and observer notification is off during the loop. The
        /// previous setting is restored even on failure, no notification is sent afterwards, and
        /// removing a selected header also clears the selection.
        /// </summary>
        internal void removeWSTRemarkOrHeaderEntries()
        {
            if (!IsSupportWGRSplitting)
                return;
            bool oldNotificationValue = this.NotifyObservers;
            try
            {
                this.NotifyObservers = false;
                for (int i = this.size() - 1; i >= 0; i--)
                {
                    WST resultbean = this.getItem(i);
                    if (resultbean != null && resultbean.RemarkOrHeader)
                        this.remove(resultbean);
                }
            }
            finally
            {
                this.NotifyObservers = oldNotificationValue;
            }
        }

        /// <summary>
        /// Puts a no-results help entry at position 0 through List, so selection and observers are
        /// untouched, and returns whether one was added. A non-blank wgrmsg is always used.
        /// Otherwise the entry is added only when no non-null item is a real result, which includes
        /// an empty list, with the trimmed artSearch placed into the message when it is given.
        /// </summary>
        public bool addEmptyResultMsg(string wgrmsg, string artSearch)
        {
            if (!String.IsNullOrWhiteSpace(wgrmsg))
            {
                this.List.Insert(0, new WSTHelp(FoodAppUtils.nextUniqueID(), FoodAppInfoTopics.INFO_WST_NO_RESULTS,
                                                                    wgrmsg));
                return true;
            }
            else
            {
                bool bIsEmptyResultList = true;
                foreach (var item in this.List)
                {
                    if (item != null && !item.RemarkOrHeader)
                    {
                        bIsEmptyResultList = false;
                        break;
                    }
                }
                if (bIsEmptyResultList)
                {
                    this.List.Insert(0, new WSTHelp(FoodAppUtils.nextUniqueID(), FoodAppInfoTopics.INFO_WST_NO_RESULTS,
                        string.IsNullOrWhiteSpace(artSearch) ? getFoodApp().Resources.getString("info_wstnoresults_01") : getFoodApp().Resources.getString("info_wstnoresults_x_01").Replace("{0}", artSearch.Trim())));
                    return true;
                }
            }
            return false;
        }
    }

}
