/*
 * Extends the generic search model for LGP items under an LGB parent, with optional grouping and
 * optional incremental loading. When splitting is enabled, addAll groups items by lgoname and then
 * by an LGB built from lgbId and lgbname, keeping the first-seen order. It feeds the base model a
 * header per lgoname, a subheader per LGB with a nonzero id, and then that LGB's items. With
 * incremental loading, the view model is an inner class that reads this model's counts and handler
 * to report and fetch more items.
 */
using System;
using System.Collections.Generic;
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.lists;
using com.selriro.brarivan.cloud.model;
using com.selriro.brarivan.j2pcl.math;
using com.selriro.brarivan.j2pcl.util;

namespace com.selriro.brarivan.cloud.lists
{
	public class LGPSearchModel : DefaultSearchModel<LGP, LGB>
	{
	    /// <summary>
	    /// RealArtCount, FetchOffset, FetchCount and IncrementalLoadingHandler drive HasMoreItems
	    /// and LoadMoreItemsAsync in the inner view model.
	    /// </summary>
	    public int RealArtCount { get; set; }
	    public int FetchOffset { get; set; }
	    public int FetchCount { get; set; }
	    public WST4WGRSearchModel.IIncrementalLoadingHandler<LGP> IncrementalLoadingHandler { get; set; }

	    private bool IsSupportIncrementalLoading { get; set; }
        private bool IsSupportWGRSplitting { get; set; }

        public LGPSearchModel(FoodApp foodApp, IBrarivanDataBeanContext _dataBeanContext, bool supportIncrementalLoading, bool supportWGRSplitting) : base(foodApp, _dataBeanContext)
        {
            IsSupportIncrementalLoading = supportIncrementalLoading;
            IsSupportWGRSplitting = supportWGRSplitting;
        }

        public void addAll(ICollection<LGP> asList, LGP selected, LGB pk, bool splitWgr)
        {
            if (!IsSupportWGRSplitting)
            {
                base.addAll(asList, selected, pk);
                return;
            }

            if (splitWgr == false)
            {
                base.addAll(asList, selected, pk);
                return;
            }

            // wgrOrder keeps lgoname values in first-seen order. The two tables map each lgoname
            // to its items per LGB and to its LGB order.
            J2CList<String> wgrOrder = new J2CVector<String>();
            Hashtable<String, Hashtable<LGB, J2CList<LGP>>> wgrLgpLists = new Hashtable<String, Hashtable<LGB, J2CList<LGP>>>();
            Hashtable<String, J2CList<LGB>> wgrLgbLists = new Hashtable<string, J2CList<LGB>>();

            foreach (LGP foodmenu in asList)
            {
                // Null or whitespace names fall back to empty, so all such items share one group
                // whose header text is empty.
                String lgoName = (!String.IsNullOrWhiteSpace(foodmenu.lgoname)) ? foodmenu.lgoname : "";


                // A new LGB is built for each item, so finding an existing bucket in lgpTable
                // relies on how LGB compares for equality.
                LGB lgb = new LGB(foodmenu.lgbId, (!String.IsNullOrWhiteSpace(foodmenu.lgbname)) ? foodmenu.lgbname : "", null, null, null);

                Hashtable<LGB, J2CList<LGP>> lgpTable = null;
                J2CList<LGP> lgpList;
                J2CList<LGB> lgbList;

                if (!wgrOrder.Contains(lgoName))
                {
                    wgrOrder.add(lgoName);
                    wgrLgpLists[lgoName] = lgpTable = new Hashtable<LGB, J2CList<LGP>>();
                    wgrLgbLists[lgoName] = lgbList = new J2CVector<LGB>();
                }
                else
                {
                    lgpTable = wgrLgpLists[lgoName];
                    lgbList = wgrLgbLists[lgoName];
                }
                // A null lookup result starts a new bucket for this LGB in the current group.
                if ((lgpList = lgpTable[lgb]) == null)
                {
                    // An LGB with id zero moves to the front of its group's order, so ids arriving
                    // as 5, 0, 7 are ordered 0, 5, 7.
                    if (BigDecimal.ZERO.Equals(lgb.id))
                    {
                        lgbList.Insert(0, lgb);
                    }
                    else
                    {
                        lgbList.add(lgb);
                    }
                    lgpTable[lgb] = lgpList = new J2CVector<LGP>();
                }
                lgpList.add(foodmenu);
            }

            foreach (String lgoName in wgrOrder)
            {
                Hashtable<LGB, J2CList<LGP>> lgpTable = wgrLgpLists[lgoName];
                // Adds one header row per lgoname, carrying the group name and dummyWST, with
                // select false so it is not selected.
                base.add(new LGP(null, lgoName, BigDecimal.ONE, FoodAppConstant.dummyWST, null, null, null, null, null, null, -1, null), false);

                foreach (LGB lgb in wgrLgbLists[lgoName])
                {
                    J2CList<LGP> foodmenuList = lgpTable[lgb];
                    if (foodmenuList != null)
                    {
                        // Items under an LGB with id zero follow the group header directly. Other
                        // LGBs get a subheader such as "Drinks: Hot", built from the lgoname and
                        // the LGB name.
                        if (!BigDecimal.ZERO.Equals(lgb.id))
                        {
                            base.add(new LGP(null, lgoName + ": " + lgb.Name, BigDecimal.ONE, FoodAppConstant.dummyWST, lgb.id, lgb.lgoId, null, null, null, null, -1, null), false);
                        }
                        // base.addAll is called once per bucket, each time with the same selected
                        // and pk.
                        base.addAll(foodmenuList, selected, pk);
                    }
                }
            }
        }

        /// <summary>
        /// The loading-aware view model is used only when incremental loading was enabled at
        /// construction.
        /// </summary>
        protected override ObservableSearchModel<LGP> createObservableViewModel(SearchModelList<LGP> _items)
	    {
	        if (!IsSupportIncrementalLoading)
	        {
	            return base.createObservableViewModel(_items);
	        }
            return new ObservableReloadingSearchModel(this, _items, DataBeanContext);
	    }

	    protected class ObservableReloadingSearchModel : ObservableSearchModel<LGP>, ISupportIncrementalLoading
	    {
	        private LGPSearchModel lgpSearchModel;
	        
	        public ObservableReloadingSearchModel(LGPSearchModel lgpSearchModel, SearchModelList<LGP> _items, IBrarivanDataBeanContext _dataBeanContext) : base(_items, lgpSearchModel.getFoodApp(), _dataBeanContext)
	        {
	            this.lgpSearchModel = lgpSearchModel;
	        }


            /// <summary>
            /// True only when all three counts are positive (offset non-negative), a handler is
            /// set, and FetchCount is below RealArtCount. For example, RealArtCount 120 with
            /// FetchCount 50 gives true, while FetchCount 120 gives false.
            /// </summary>
            public bool HasMoreItems
            {
                get
                {
                    if (lgpSearchModel.RealArtCount <= 0)
                        return false;
                    if (lgpSearchModel.FetchOffset < 0)
                        return false;
                    if (lgpSearchModel.FetchCount <= 0)
                        return false;
                    if (lgpSearchModel.IncrementalLoadingHandler == null)
                        return false;
                    return (lgpSearchModel.FetchCount < lgpSearchModel.RealArtCount);
                }
            }

            /// <summary>
            /// The count argument is not used. The stored offset, count and total are passed to the
            /// handler instead.
            /// </summary>
            public LoadMoreItemsResult LoadMoreItemsAsync(uint count)
            {
                if (lgpSearchModel.IncrementalLoadingHandler == null)
                    throw new InvalidOperationException("WST4WGRSearchModel.IncrementalLoadingHandler must not be null.");
                return lgpSearchModel.IncrementalLoadingHandler.fetchMoreItems(lgpSearchModel.FetchOffset, lgpSearchModel.FetchCount, lgpSearchModel.RealArtCount);
            }
	    }

	    /// <summary>
	    /// p1 becomes FetchOffset and p2 becomes FetchCount, which the inner view model reads.
	    /// </summary>
	    internal void setRequestRange(int p1, int p2)
	    {
            FetchOffset = p1;
            FetchCount = p2;
	    }

	    /// <summary>
	    /// Returns false whatever artSearch holds and adds no row.
	    /// </summary>
	    public bool addNoResultsInfo(String artSearch)
	    {
	        return false;
	    }

        public bool LGP_IS_ALL_SUPPLIER { get; set; }
        public LIF LGP_SEARCH_SUPPLIER { get; set; }
        public string ArtSearch { get; set; }
	}
}
