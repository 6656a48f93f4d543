/*
 * Keeps a paged, filtered copy of the shared article search model for a detail view and keeps it
 * in step as further pages arrive. createAndFillFilteredModel seeds a private WST4WGRSearchModel
 * from the shared model and records the WGR, LST, LIF and LKD parents it was built for.
 * notifyDataSetChanged compares those parents to decide between rebuilding the copy and appending
 * the new page. fetchMoreItems runs after ObservedBrarivanArticleSearchModel registers this object
 * as the loading handler, and it lets only one page request be in flight. The
 * emptyResultMessagesReceived flags decide when a help entry for the extended search is added,
 * whichever of the two results arrives first.
 */
using System;
using System.Collections.ObjectModel;

namespace com.selriro.brarivan.cloud.transactions
{
    using com.selriro.brarivan.app.transfer;
    using com.selriro.brarivan.cloud.app;
    using com.selriro.brarivan.cloud.beans;
    using com.selriro.brarivan.cloud.lists;
    using com.selriro.brarivan.cloud.model;
    using com.selriro.brarivan.j2pcl.util;
    using weldedex.brarivan.transfer;

    /// <summary>
    /// WST7ViewDetails4WST4WGRTransaction shows the articles of the currently selected WGR. It keeps its own
    /// WST4WGRSearchModel as filtered model, rebuilds it when the WGR, LST, LIF or LKD filter changes and
    /// appends further pages, which are requested through the incremental loading handler.
    /// <p>
    /// Left cell swipes offer the basket, cold store, ekl and alternative search actions.
    /// If the result stays empty, a help entry pointing to the extended search is added.
    /// </summary>
    public class WST7ViewDetails4WST4WGRTransaction : WST7ViewDetails2Transaction<WST, WGR>, WST4WGRSearchModel.IIncrementalLoadingHandler<WST>, IBrarivanDataBeanContext, IDataBeanMenuActionHandler, IObservedBrarivanDataBeanPropertyChannel
    {
        /// <summary>
        /// Service activity that only keeps the app reference it also hands to the base activity.
        /// </summary>
        private class WST7ViewDetails4WST4WGRServiceActivity : DefaultServiceActivity<WST, WGR>
        {
            private readonly FoodApp sellyapp;
            public WST7ViewDetails4WST4WGRServiceActivity(FoodApp sellyapp) : base(sellyapp)
            {
                this.sellyapp = sellyapp;
            }
        }

        /// <summary>
        /// Transporter given to fillFilteredModel; the grouping settings are captured when it is
        /// built, so a later change to them does not affect this fill.
        /// </summary>
        private class BeanTransporterAnonymousInnerClassHelper : BeanTransporter<WST>
        {
            private readonly SearchModelIf<WST, WGR> srcModel;
            private readonly WST4WGRSearchModel destModel;
            private readonly bool isGrouped;
            private readonly int pswGrouped;
            public BeanTransporterAnonymousInnerClassHelper(SearchModelIf<WST, WGR> srcModel, WST4WGRSearchModel destModel, bool isGrouped, int pswGrouped)
            {
                this.srcModel = srcModel;
                this.destModel = destModel;
                this.isGrouped = isGrouped;
                this.pswGrouped = pswGrouped;
            }

            /// <summary>
            /// Ignores both list arguments and copies the captured source model's list, selection
            /// and parent into destModel, grouped as captured.
            /// </summary>
            public virtual void getFilteredList(J2CList<WST> source, J2CList<WST> dest)
            {
                this.destModel.addAll(srcModel.List, srcModel.Selected, srcModel.Parent, this.isGrouped, this.pswGrouped);
            }
        }
        /// <summary>
        /// Cached observable view of the filtered model, created lazily by
        /// ObservedBrarivanArticleSearchModel and cleared by commit; while it is null,
        /// notifyDataSetChanged appends nothing to it.
        /// </summary>
        private ObservableCollection<WST> _observedWSTModel;
        /// <summary>
        /// @since 1.5.0.59
        /// 
        ///</summary>
        private WGR filtermodelwgr;

        /// <summary>
        /// @since 1.5.0.59
        /// 
        ///</summary>
        private LST filtermodellst;

        /// <summary>
        /// @since 1.5.0.59
        /// 
        ///</summary>
        private LKD filtermodellkd;

        /// <summary>
        /// @since 1.5.0.59
        /// 
        ///</summary>
        private LIF filtermodelell;

        /// <summary>
        /// The left cell swipe actions of this transaction, 
        /// if the given item is already added to the basket:
        /// 
        /// - add 1 to basket, 
        /// - add n to basket,
        /// - remove from basket, 
        /// - add to ekl,
        /// - add to cold store, and
        /// - find alternative
        /// 
        /// Otherwise this:
        /// 
        /// - add 1 to basket, 
        /// - add n to basket,
        /// - add to ekl,
        /// - add to cold store, and
        /// - find alternative
        /// 
        ///</summary>
        private readonly J2CVector<IFoodAppMenueAction> LEFT_CELL_SWIPED_ACTIONS_ADDED2BASKET, LEFT_CELL_SWIPED_ACTIONS_NOT_ADDED2BASKET;

        /// <summary>
        /// Shared by both swipe lists and by the help entry that addEmptyResultMsg0 adds, so they
        /// all trigger the same alternative search.
        /// </summary>
        private readonly IFoodAppMenueAction WST4SEARCH_FIND_EXTENDED;

        /// <summary>
        /// indices:
        /// 0 => wgrmsg
        /// 1 => normal
        /// 2 => extended
        /// 
        ///</summary>
        private readonly bool[] emptyResultMessagesReceived = new bool[3];
        /// <summary>
        /// One-element array that serves as lock object and as the slot for the pending page
        /// request; a non-null, unfinished event there means a page is still in flight.
        /// </summary>
        private readonly ServerEvent[] fetchMoreItemsBusy = new ServerEvent[1];

        /// <summary>
        /// Each action is built once and the same instances are placed in both swipe lists; the
        /// lists differ only in the remove-from-basket entry.
        /// </summary>
        public WST7ViewDetails4WST4WGRTransaction(FoodApp sellyapp, WST aselected, System.Type caller, string title) : base(sellyapp, TransactionType4FoodApp.WST7VIEWDETAILS4WST4WGR_TRANSACTION, aselected, caller, title, new WST7ViewDetails4WST4WGRServiceActivity(sellyapp))
        {
            IFoodAppMenueAction addTo1BasketWST = new FoodAppMenueAction(ServerEventType4FoodAppConst.BSP_DML, MenuActionDescriptor.INCR_BSP_ME, sellyapp.Resources.getString("action_wst_add_2_basket"));
            IFoodAppMenueAction addToNBasketWST = new FoodAppMenueAction(ServerEventType4FoodAppConst.BSP_DML, MenuActionDescriptor.SET_BSPME, sellyapp.Resources.getString("action_wst_add_x_2_basket"));
            IFoodAppMenueAction removeFromBasketWST = new FoodAppMenueAction(ServerEventType4FoodAppConst.BSP_DML, MenuActionDescriptor.DELETE_BSP, sellyapp.Resources.getString("action_wst_remove_from_basket"));
            IFoodAppMenueAction add2ColdstoreWST = new FoodAppMenueAction(ServerEventType4FoodAppConst.BSP_DML, MenuActionDescriptor.ADD_2_COLDSTORE, sellyapp.Resources.getString("action_wst_add_2_coldstore"));
            IFoodAppMenueAction add2WST7Selected = new FoodAppMenueAction(ServerEventType4FoodAppConst.EKP_DML, MenuActionDescriptor.ADD_2_EKL_SELECT_DLG, sellyapp.Resources.getString("action_wst_add_2_ekl"));
            WST4SEARCH_FIND_EXTENDED = new FoodAppMenueAction(ServerEventType4FoodAppConst.WST7_SEARCH, MenuActionDescriptor.WST4SEARCH_FIND_ALTERNATIVE, sellyapp.Resources.getString("action_wst4search_find_alternative"));
            LEFT_CELL_SWIPED_ACTIONS_ADDED2BASKET = new J2CVector<IFoodAppMenueAction>(new IFoodAppMenueAction[] {addTo1BasketWST, addToNBasketWST, removeFromBasketWST, add2WST7Selected, add2ColdstoreWST, WST4SEARCH_FIND_EXTENDED});

            LEFT_CELL_SWIPED_ACTIONS_NOT_ADDED2BASKET = new J2CVector<IFoodAppMenueAction>(new IFoodAppMenueAction[] {addTo1BasketWST, addToNBasketWST, add2WST7Selected, add2ColdstoreWST, WST4SEARCH_FIND_EXTENDED});
        }
        /// <summary>
        /// Always true, so this transaction is registered as an observer of the search model.
        /// </summary>
        protected internal override bool SearchModelObserver
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// The app-wide model that receives every fetched page; the filtered model is only ever
        /// filled from it.
        /// </summary>
        protected internal override SearchModelIf<WST, WGR> SearchModel
        {
            get
            {
                return sellyapp.PresentationModel.WST4WGRSearchModel;
            }
        }
        /// <summary>
        /// The paging counters are copied first so the append checks in notifyDataSetChanged start
        /// from the shared model's current state.
        /// </summary>
        protected internal override SearchModelIf<WST, WGR> createAndFillFilteredModel()
        {
            WST4WGRSearchModel ols = new WST4WGRSearchModel(this, true, true, sellyapp);
            ols.RealArtCount = sellyapp.PresentationModel.WST4WGRSearchModel.RealArtCount;
            ols.FetchOffset = sellyapp.PresentationModel.WST4WGRSearchModel.FetchOffset;
            ols.FetchCount = sellyapp.PresentationModel.WST4WGRSearchModel.FetchCount;

            // Records the filter parents the model is built for, so the first needsUpdate call
            // compares against this state rather than null.
            filtermodelwgr = sellyapp.PresentationModel.WST4WGRSearchModel.Parent;
            filtermodellst = sellyapp.PresentationModel.WGRSearchModel.Parent;
            filtermodelell = sellyapp.PresentationModel.LSTSearchModel.Parent;
            // The LKD is read from the selected LIF and stays null when no LIF is set.
            filtermodellkd = filtermodelell != null ? filtermodelell.CurrentlySelectedLKD : null;

            fillFilteredModel(ols, new BeanTransporterAnonymousInnerClassHelper(SearchModel, ols, sellyapp.PresentationModel.WGRSearchModel.IsGrouped, sellyapp.PresentationModel.WGRSearchModel.PSWGrouped));
            return ols;
        }
        /// <summary>
        /// @since 1.5.0.59 resets the last filtering parameters and the empty result flags
        /// 
        ///</summary>
        internal void resetFilters()
        {
            // After this, the next needsUpdate returns true whenever any current parent is
            // non-null, which forces a full rebuild.
            this.filtermodelwgr = null;
            this.filtermodellst = null;
            this.filtermodelell = null;
            this.filtermodellkd = null;
            // Clearing the flags lets addEmptyResultMsg add its message again and restarts the
            // extended-search coordination.
            this.emptyResultMessagesReceived[0] = false;
            this.emptyResultMessagesReceived[1] = false;
            this.emptyResultMessagesReceived[2] = false;
        }
        /// <summary>
        /// @since 1.5.0.59
        /// 
        ///</summary>
        private bool needsUpdate()
        {
            // Each check is true when exactly one side is null or when both are set and not Equal;
            // once one filter differs the remaining checks are skipped.
            WGR wgrFlt = sellyapp.PresentationModel.WST4WGRSearchModel.Parent;
            LST lstFlt = sellyapp.PresentationModel.WGRSearchModel.Parent;
            LIF lfiFlt = sellyapp.PresentationModel.LSTSearchModel.Parent;
            // The LKD is taken from the stored LIF, not the current one, so this check catches a
            // changed LKD selection on the same LIF object.
            LKD lkdFlt = filtermodelell != null ? filtermodelell.CurrentlySelectedLKD : null;

            bool ret = false;
            if (!ret)
                ret |= (wgrFlt == null && filtermodelwgr != null) || (wgrFlt != null && filtermodelwgr == null) || ((wgrFlt != null && filtermodelwgr != null) ? !wgrFlt.Equals(filtermodelwgr) : false);
            if (!ret)
                ret |= (lstFlt == null && filtermodellst != null) || (lstFlt != null && filtermodellst == null) || ((lstFlt != null && filtermodellst != null) ? !lstFlt.Equals(filtermodellst) : false);
            if (!ret)
                ret |= (lkdFlt == null && filtermodellkd != null) || (lkdFlt != null && filtermodellkd == null) || ((lkdFlt != null && filtermodellkd != null) ? !lkdFlt.Equals(filtermodellkd) : false);
            if (!ret)
                ret |= (lfiFlt == null && filtermodelell != null) || (lfiFlt != null && filtermodelell == null) || ((lfiFlt != null && filtermodelell != null) ? !lfiFlt.Equals(filtermodelell) : false);

            // The stored filters are overwritten on every call, so a second call with no further
            // change returns false; for example, stored WGR A and current WGR B give true, and the
            // next call gives false.
            this.filtermodelwgr = sellyapp.PresentationModel.WST4WGRSearchModel.Parent;
            this.filtermodellst = sellyapp.PresentationModel.WGRSearchModel.Parent;
            this.filtermodelell = sellyapp.PresentationModel.LSTSearchModel.Parent;
            // The same LIF object that was just stored is read again through the model, so the
            // stored LKD matches filtermodelell.
            this.filtermodellkd = filtermodelell != null ? sellyapp.PresentationModel.LSTSearchModel.Parent.CurrentlySelectedLKD : null;

            return ret;
        }
        /// <summary>
        /// Rebuilds the filtered model from the search model if a filter changed or a fresh fetch started,
        /// otherwise the newly fetched page is appended to the filtered and the observed model.
        /// </summary>
        public override void notifyDataSetChanged(J2CList<WST> observedList)
        {
            // No filtered model exists before createAndFillFilteredModel or after commit, so
            // notifications are ignored then.
            if (filteredModel == null)
                return;
            // The notify flag and selection are saved before observers are muted; the finally
            // block restores the flag even on an early return.
            bool savedNotify = ((WST4WGRSearchModel)filteredModel).NotifyObservers;
            WST savedWST = ((WST4WGRSearchModel)filteredModel).Selected;
            // Called before the try so the stored filters are updated even when one of the sync
            // checks returns early.
            bool needsUpdate = this.needsUpdate();
            try
            {
                ((WST4WGRSearchModel)filteredModel).NotifyObservers = false;

                // A changed filter or a fetch offset of zero or less means a fresh result, so the
                // copy is cleared and takes the shared selection; needsUpdate is forced true so
                // the observable view is not appended to and a full notify follows.
                if (needsUpdate || sellyapp.PresentationModel.WST4WGRSearchModel.FetchOffset <= 0)
                {
                    ((WST4WGRSearchModel)filteredModel).clear(SearchModel.Parent);
                    savedWST = sellyapp.PresentationModel.WST4WGRSearchModel.Selected;

                    needsUpdate |= true;
                }
                else
                {
                    // Appending needs the same RealArtCount on both models and a strictly larger
                    // FetchCount on the shared one; for example, 50 filtered and 100 shared
                    // appends, while 50 and 50 reports an error and returns without changing
                    // anything.
                    if (((WST4WGRSearchModel)this.filteredModel).RealArtCount != sellyapp.PresentationModel.WST4WGRSearchModel.RealArtCount)
                    {
                        sellyapp.handleException(new Exception("WST7ViewDetails4WST4WGRTransaction: FilteredModel.RealArtCount out of sync!"));
                        return;
                    }
                    if (((WST4WGRSearchModel)this.filteredModel).FetchCount >= sellyapp.PresentationModel.WST4WGRSearchModel.FetchCount)
                    {
                        sellyapp.handleException(new Exception("WST7ViewDetails4WST4WGRTransaction: FilteredModel.FetchCount out of sync!"));
                        return;
                    }
                }

                ((WST4WGRSearchModel)filteredModel).RealArtCount = sellyapp.PresentationModel.WST4WGRSearchModel.RealArtCount;
                ((WST4WGRSearchModel)filteredModel).FetchOffset = sellyapp.PresentationModel.WST4WGRSearchModel.FetchOffset;
                ((WST4WGRSearchModel)filteredModel).FetchCount = sellyapp.PresentationModel.WST4WGRSearchModel.FetchCount;

                // BUG #196464 ==>>
                for (int idx = SearchModel.List.Count - 1; idx >= 0; idx--)
                {
                    // Walks backwards so RemoveAt does not shift entries not yet visited; it drops
                    // every article the filtered model already holds from the shared list, so only
                    // the new ones are added and none appears twice.
                    if (filteredModel.getItem(SearchModel.List[idx]) != null)
                    {
                        SearchModel.List.RemoveAt(idx);
                    }
                }
                // <<== BUG 196464

                ((WST4WGRSearchModel)filteredModel).removeWSTRemarkOrHeaderEntries();
                ((WST4WGRSearchModel)filteredModel).addAll(SearchModel.List, savedWST, SearchModel.Parent, false, 0);

                // With grouping active, the whole list is rebuilt through a grouped addAll so the
                // groups cover every loaded page, not only the newest one.
                if (sellyapp.PresentationModel.WGRSearchModel.IsGrouped || sellyapp.PresentationModel.WGRSearchModel.PSWGrouped > 0)
                {
                    J2CVector<WST> temp = new J2CVector<WST>();
                    temp.addAll(((WST4WGRSearchModel)filteredModel).List);

                    ((WST4WGRSearchModel)filteredModel).clear(SearchModel.Parent);
                    ((WST4WGRSearchModel)filteredModel).addAll(temp, savedWST, SearchModel.Parent, sellyapp.PresentationModel.WGRSearchModel.IsGrouped, sellyapp.PresentationModel.WGRSearchModel.PSWGrouped);
                }
                // Only the tail past the observable view's current count is added; for example, 50
                // observed items and 80 filtered items add indices 50 to 79, and null items are
                // skipped.
                if (this._observedWSTModel != null && !needsUpdate)
                {
                    for (int toAdd = ((WST4WGRSearchModel)filteredModel).size(), idx = this._observedWSTModel.Count; idx < toAdd; idx++)
                    {
                        WST wst = ((WST4WGRSearchModel)filteredModel).getItem(idx);
                        if (wst != null)
                            this._observedWSTModel.Add(wst);
                    }
                }
                // A rebuild resets the status and an append only initializes it.
                if (needsUpdate)
                {
                    resetStatus();
                }
                else
                {
                    initializeStatus();
                }
                // Runs for both the rebuild and the append path.
                prefetchModelServices();
            }
            finally
            {
                ((WST4WGRSearchModel)filteredModel).NotifyObservers = savedNotify;
                // Only a rebuild raises the full data-changed notification and re-enables the
                // extended search; an append has already reached the view through the observable
                // view.
                if (needsUpdate)
                {
                    ((WST4WGRSearchModel)filteredModel).notifyDataHasChanged();
                    reEnableExtendedSearch(filteredModel.List);
                }
                // Runs in the finally block, so the GUI is synchronized even after an early
                // return.
                synchronizeGUI();
            }
        }
        /// <summary>
        /// @since 2.1.1.29 @ApplicationSandbox NO_PG
        ///</summary>
        public override void onNotifyWST7SearchSucceeded(string asearch, WSTSearchModel amodel, ELLSearchModel alifmodel, LRZSearchModel alrzmodel, WGRSearchModel awgrmodel, WST7FISearch afiSearch)
        {
            // Only the first success after a reset is handled. If the empty-result message already
            // exists and the extended search found articles, the help entry is added now through
            // addEmptyResultMsg0.
            base.onNotifyWST7SearchSucceeded(asearch, amodel, alifmodel, alrzmodel, awgrmodel, afiSearch);
            if (!this.emptyResultMessagesReceived[1])
            {
                this.emptyResultMessagesReceived[1] = true;
                if (this.emptyResultMessagesReceived[0] && !ExtendedWST7SearchModel.Empty)
                {
                    this.addEmptyResultMsg0(null, asearch, true);
                }
            }
        }

        /// <summary>
        /// @since 2.1.1.29
        /// 
        ///</summary>
        public bool addEmptyResultMsg(string wgrmsg, string artSearch)
        {
            // Only the first call after resetFilters adds the message; later calls return false.
            if (this.emptyResultMessagesReceived[0])
                return false;
            return addEmptyResultMsg0(wgrmsg, artSearch, false);
        }
        /// <summary>
        /// @since 2.1.1.29
        /// 
        ///</summary>
        private bool addEmptyResultMsg0(string wgrmsg, string artSearch, bool onNotifyWST7Search)
        {
            // The flag is set even when no filtered model exists, so later calls do not retry.
            this.emptyResultMessagesReceived[0] = true;

            if (filteredModel == null)
                return false;
            bool savedNotify = ((WST4WGRSearchModel)filteredModel).NotifyObservers;
            bool ret = false;
            try
            {
                ((WST4WGRSearchModel)filteredModel).NotifyObservers = false;

                // The model's own message is added only on the direct call, and its result is kept
                // in flag 2 so the notification path knows whether a message exists.
                if (!onNotifyWST7Search)
                {
                    this.emptyResultMessagesReceived[2] = ret = ((WST4WGRSearchModel)filteredModel).addEmptyResultMsg(wgrmsg, artSearch);
                }
                // The help entry needs both an added message and an extended search with articles.
                // Message first: flag 1 is still false, so no help yet. When the search later
                // succeeds, it calls back with onNotifyWST7Search true, flag 2 is true, and the
                // help is added.
                if (ret || (onNotifyWST7Search && this.emptyResultMessagesReceived[2]))
                {
                    if (this.emptyResultMessagesReceived[1] && !ExtendedWST7SearchModel.Empty)
                    {
                        WSTHelp help;
                        ((WST4WGRSearchModel)filteredModel).add(help = new WSTHelp(FoodAppUtils.nextUniqueID(), FoodAppZoomTopics.ZOOM_WST_EXT_RESULTS, sellyapp.Resources.getString("zoom_wstnoresults_01")), false);
                        help.MenueAction = WST4SEARCH_FIND_EXTENDED;
                        ret = true;
                    }
                }
            }
            catch (Exception e)
            {
                // Errors from adding the message or the help entry are passed to the app handler,
                // and the finally block still restores the notify flag.
                sellyapp.handleException(e);
            }
            finally
            {
                ((WST4WGRSearchModel)filteredModel).NotifyObservers = savedNotify;
                // Observers and the GUI are notified only when an entry was actually added.
                if (ret)
                {
                    ((WST4WGRSearchModel)filteredModel).notifyDataHasChanged();
                    synchronizeGUI();
                }
            }
            return ret;
        }
        /// <summary>
        /// This will call unregisterObserver if filteredModel != null.
        /// </summary>
        public override void commit()
        {
            // The base commit runs first; the filtered model is then detached and dropped.
            base.commit();

            // unregister from the filteredModel; after that set filteredModel to null 
            if (this.filteredModel != null)
            {
                // The model stops notifying this object, its observable view is dismissed and it
                // stops calling fetchMoreItems, so notifyDataSetChanged returns early afterwards.
                filteredModel.unregisterObserver(this);
                ((WST4WGRSearchModel)filteredModel).dismissObservableViewModel();
                ((WST4WGRSearchModel)filteredModel).IncrementalLoadingHandler = null;

                this._observedWSTModel = null;

                this.filteredModel = null;
            }
        }

        public ObservableCollection<WST> ObservedBrarivanArticleSearchModel
        {
            get
            {
                // Reading this property makes this object the loading handler, so page requests
                // start only once a view binds to the collection; it expects filteredModel to be
                // set.
                if (((WST4WGRSearchModel) filteredModel).IncrementalLoadingHandler != this)
                {
                    ((WST4WGRSearchModel) filteredModel).IncrementalLoadingHandler = this;
                }
                if (this._observedWSTModel == null)
                {
                    this._observedWSTModel = ((WST4WGRSearchModel)filteredModel).ObservableViewModel;
                }
                return this._observedWSTModel;
            }
        }
        /// <summary>
        /// ObservedProperty @ApplicationSandbox = NO_TC, NO_PG
        /// </summary>
        public WST ObservedBrarivanArticleSelected
        {
            // Setting delegates to onItemSelected, which ignores null and unchanged values;
            // getting reads the filtered model's selection.
            set
            {
                onItemSelected(value);
            }
            get
            {
                return filteredModel.Selected;
            }
        }
        /// <summary>
        /// @since 2.2.0.33
        /// </summary>
        private void onItemSelected(WST awst)
        {
            try
            {
                // Skipping null and the current selection avoids a redundant prefetch and GUI
                // sync.
                if (awst == null)
                    return;
                if (awst.Equals(filteredModel.Selected))
                    return;

                filteredModel.Selected = awst;
                prefetchModelServices();
                synchronizeGUI();
            }
            catch (Exception e)
            {
                sellyapp.handleException(e);
            }
        }
        /// <summary>
        /// 
        /// @since 2.1.1.37
        /// @since 2.1.3.0
        ///</summary>
        public override void OnDataBeanMenuAction(BrarivanDataBeanIf masterBean, BrarivanDataBeanIf childBean, IFoodAppMenueAction _action)
        {
            try
            {
                // The action is recorded before it runs; the WST passed on comes from the master
                // bean only when that bean is a BrarivanArticle and is null otherwise.
                setCurrentDataBeanMenuAction(masterBean, childBean, _action);
                BrarivanArticle sa = masterBean is BrarivanArticle ? (BrarivanArticle)masterBean : null;
                // The stored filters are passed, not the current parents, so the action uses the
                // state the view was last built or checked for.
                _OnDataBeanMenuAction(masterBean, childBean, _action, this._observedWSTModel, sa != null ? sa.WST0 : null, this.filtermodelell, filtermodelell, filtermodellkd);
            }
            catch (Exception e)
            {
                this.sellyapp.handleException(e);
            }
        }
        /// <summary>
        /// 
        /// @since 2.1.1.37
        ///</summary>
        public override void ObservedPropertyChanged(BrarivanDataBeanIf _source, string property, object value)
        {
            try
            {
                // When the helper reports a change, the article is written back at its own index;
                // this raises a replace event in the ObservableCollection, so bound views redraw
                // that row.
                if (_ObservedPropertyChanged((BrarivanArticle)_source, property, value, filtermodellkd))
                {
                    if (this._observedWSTModel != null
                        && this._observedWSTModel.Contains(((BrarivanArticle)_source).WST0)
                        )
                        this._observedWSTModel[this._observedWSTModel.IndexOf(((BrarivanArticle)_source).WST0)] = ((BrarivanArticle)_source).WST0;
                }
            }
            catch (Exception e)
            {
                this.sellyapp.handleException(e);
            }
        }

        public override J2CList<IFoodAppMenueAction> getDataBeanMenuActions(BrarivanDataBeanIf _source, DataBeanMenuActionEvent eventsource)
        {
            // No actions are offered until an LKD has been recorded, or for a null source or an
            // article without WST0; the cast expects the source to be a BrarivanArticle.
            if (filtermodellkd == null)
                return null;
            if (_source == null) return null;
            BrarivanArticle sa = (BrarivanArticle)_source;
            if (sa.WST0 == null) return null;

            J2CVector<IFoodAppMenueAction> aactionlist = null;
            // Only left swipes get actions; any other event source returns null.
            switch (eventsource)
            {
                case DataBeanMenuActionEvent.LEFT_CELL_SWIPED:
                    // Zero counts as added to the basket, so any value of zero or more offers the
                    // remove entry as well.
                    if (sa.Added2BasketME >= 0)
                    {
                        aactionlist = LEFT_CELL_SWIPED_ACTIONS_ADDED2BASKET;
                    }
                    else
                    {
                        aactionlist = LEFT_CELL_SWIPED_ACTIONS_NOT_ADDED2BASKET;
                    }
                    break;
            }
            return aactionlist;
        }

        /// <summary>
        /// @since 2.1.2.7 @NOT_CLASSICAL
        /// 
        ///</summary>
        public LoadMoreItemsResult fetchMoreItems(int offset, int count, int realcount)
        {
            // Checking and setting the slot under one lock lets only one page request be in
            // flight; a call made while it is pending gets an empty result and sends nothing.
            lock (fetchMoreItemsBusy)
            {
                if (fetchMoreItemsBusy[0] != null && !fetchMoreItemsBusy[0].IsFinished)
                {
                    return dummyFetchMoreItems0(offset, count, realcount);
                }
                fetchMoreItemsBusy[0] = new DefaultServerEvent(new Property[] {new Property("SORTIMENT", "SET_REQUEST_RANGE", "PAGEDOWN")}, ServerEventType4FoodAppConst.WST4WGR_SEARCHED_FROMWST4WGRDETAILS);
            }
            // The request is executed outside the lock, so waiting callers are not held up while
            // it is sent.
            return fetchMoreItems0(offset, count, realcount);
        }
        /// <summary>
        /// All parameters are ignored; it only reports zero loaded items.
        /// </summary>
        private LoadMoreItemsResult dummyFetchMoreItems0(int offset, int count, int realcount)
        {
            return new LoadMoreItemsResult()
            {
                Count = 0
            };
        }
        /// <summary>
        /// The WST4WGR consumer is enabled before the request is executed, and the slot is read
        /// again under the lock.
        /// </summary>
        private LoadMoreItemsResult fetchMoreItems0(int offset, int count, int realcount)
        {
            sellyapp.PresentationModel.enableWST4WGRConsumer();
            try
            {
                ServerEvent apage = null;
                lock (fetchMoreItemsBusy)
                {
                    apage = fetchMoreItemsBusy[0];
                }
                if (apage != null)
                    sellyapp.executeRequest(apage);
            }
            catch (Exception e)
            {
                // A failing request is passed to the app handler and the method still returns a
                // result.
                sellyapp.handleException(e);
            }
            // The result always reports zero items and does not wait for the request's data.
            return new LoadMoreItemsResult()
            {
                Count = 0
            };
        }
    }
}
