/*
 * Drives a cold store details screen whose records sit in a BSPSearchModel, loaded and changed
 * through a lazily created QuickOrderTransaction. A filtered model derived from it keeps only
 * beans of the selected BSPTGroupSelectable. notifyDataSetChanged rebuilds that filtered model
 * only when needsUpdate finds that the parent's LIF, LKD or the group differ from those recorded
 * at the last fill. Quick order notifications replace beans in place, by position, in both models
 * and the observable view collection. commit drops the quick order transaction and sets
 * filteredModel to null.
 */
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.lists;
using com.selriro.brarivan.cloud.model;
using com.selriro.brarivan.cloud.receiver;
using com.selriro.brarivan.j2pcl.math;
using com.selriro.brarivan.j2pcl.util;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;


namespace com.selriro.brarivan.cloud.transactions
{

    using LIF = com.selriro.brarivan.cloud.beans.LIF;
    using LKD = com.selriro.brarivan.cloud.beans.LKD;
    using BSPTGroupSelectable = com.selriro.brarivan.cloud.db.BSPTContract.BSTTGroupSelectable;
    using BSPSearchModel = com.selriro.brarivan.cloud.lists.BSPSearchModel;
    using FoodAppMenueAction = com.selriro.brarivan.cloud.model.FoodAppMenueAction;
    using IFoodAppMenueAction = com.selriro.brarivan.cloud.model.IFoodAppMenueAction;
    using MenuActionDescriptor = com.selriro.brarivan.cloud.model.MenuActionDescriptor;
    using ServerEventType4FoodAppConst = com.selriro.brarivan.cloud.model.ServerEventType4FoodAppConst;
    using QuickOrderObserver = com.selriro.brarivan.cloud.receiver.QuickOrderObserver;
    public class WST7ViewDetails4ColdStoreTransaction : WST7ViewDetails2Transaction<BSP, BST>, INotifyPropertyChanged, IBrarivanDataBeanContext, IDataBeanMenuActionHandler, IObservedBrarivanDataBeanPropertyChannel, QuickOrderObserverEx
    {

        /// <summary>
        /// Fixed to true for this transaction, overriding the base value.
        /// </summary>
        protected internal override bool SearchModelObserver
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// View collection cached by ObservedBrarivanArticleSearchModel, null until first read and
        /// again after commit; onNotifyQuickOrder0 writes into it by filtered model position, so
        /// its order must match filteredModel.
        /// </summary>
        private ObservableCollection<BSP> _observedBSPModel;

        /// <summary>
        /// all things lookup
        /// </summary>
        private BSPSearchModel quickOrderBSPModel = null;

       
        /// <summary>
        /// Set once in the constructor; when true, lookupColdstoreRecords also collects the group
        /// list and refreshes ObservedBSPTGroupSearchModel and its selection.
        /// </summary>
        private readonly bool isObservableBSPTGroupModel;

        /// <summary>
        /// The increment, set and delete actions returned for a left swipe; the same instance is
        /// handed out by every getDataBeanMenuActions call.
        /// </summary>
        private readonly J2CVector<IFoodAppMenueAction> LEFT_CELL_SWIPED_ACTIONS;

        /// <summary>
        /// Created on first access through the QuickOrderTransaction property, committed and
        /// cleared in commit.
        /// </summary>
        private QuickOrderTransaction _quickOrderTransaction = null;


        private readonly QuickOrderObserver quickOrderObserver;

        /// <summary>
        /// The menu actions are built once here, with labels read from the app resources.
        /// </summary>
        public WST7ViewDetails4ColdStoreTransaction(FoodApp sellyapp, BSP aselected, System.Type caller, string title, QuickOrderObserver quickOrderObserver, bool isObservableBSPTGroupModel) : base(sellyapp, TransactionType4FoodApp.WST7VIEWDETAILS4COLDSTORE_TRANSACTION, aselected, caller, title, null)
        {
            this.quickOrderObserver = quickOrderObserver;
            this.isObservableBSPTGroupModel = isObservableBSPTGroupModel;

            IFoodAppMenueAction ADD1_2_ITEM = new FoodAppMenueAction(ServerEventType4FoodAppConst.BSP_DML, MenuActionDescriptor.INCR_BSP_ME, sellyapp.Resources.getString("action_wst_add_1_2_coldstore"));
            IFoodAppMenueAction ADDx_ITEM = new FoodAppMenueAction(ServerEventType4FoodAppConst.BSP_DML, MenuActionDescriptor.SET_BSPME, sellyapp.Resources.getString("action_wst_add_x_2_coldstore"));
            IFoodAppMenueAction DELETE_ITEM = new FoodAppMenueAction(ServerEventType4FoodAppConst.BSP_DML, MenuActionDescriptor.DELETE_BSP, sellyapp.Resources.getString("action_wst_remove_from_coldstore"));

            LEFT_CELL_SWIPED_ACTIONS = new J2CVector<IFoodAppMenueAction>(new IFoodAppMenueAction[] { ADD1_2_ITEM, ADDx_ITEM, DELETE_ITEM });
        }


        /// <summary>
        /// Reloads all cold store records of abst into the unfiltered model and reselects the entry
        /// matching selbsp; a null abst leaves the model cleared. Exceptions go to
        /// sellyapp.handleException instead of propagating.
        /// </summary>
        public void lookupColdstoreRecords(BST abst, BSP selbsp)
        {
            try
            {
                quickOrderBSPModel.clear(abst);

                if (abst == null)
                {
                    return;
                }

                // A list to collect groups only when groups are observed, otherwise null is passed
                // to the fetch.
                J2CList<BSPTGroupSelectable> bsptGroup = isObservableBSPTGroupModel ? new J2CVector<BSPTGroupSelectable>() : null;
                // Notifications are switched off during the fetch, and the previous state is
                // restored in finally even if the fetch throws.
                bool currentStatus = quickOrderBSPModel.NotifyObservers;
                try
                {
                    quickOrderBSPModel.NotifyObservers = false;
                    this.QuickOrderTransaction.fetchColdstoreDBRecords(quickOrderBSPModel, false, bsptGroup);
                    // The selection becomes the model's own instance that matches selbsp.
                    quickOrderBSPModel.Selected = quickOrderBSPModel.getItem(selbsp);
                }
                finally
                {
                    quickOrderBSPModel.NotifyObservers = currentStatus;
                }

                // Reading ObservedBSPTGroupSearchModel creates the collection when absent, so the
                // second test holds whenever the first does.
                if (isObservableBSPTGroupModel && ObservedBSPTGroupSearchModel != null)
                {
                    // The current group is held aside and written back after the refill; while
                    // disableFilteredBSPTGroupSelected is true the ObservedBSPTGroupSelected
                    // setter only stores values and does not refilter.
                    BSPTGroupSelectable currentSelected = _observableBSPTGroupSelected; // saving instance
                    try
                    {
                        disableFilteredBSPTGroupSelected = true;
                        _observableBSPTGroupModel.Clear();
                        foreach (BSPTGroupSelectable _bsptGroup in bsptGroup)
                        {
                            _observableBSPTGroupModel.Add(_bsptGroup);
                        }
                        _observableBSPTGroupSelected = currentSelected;
                    }
                    finally
                    {
                        disableFilteredBSPTGroupSelected = false;
                    }


                    // A kept group missing from the new list is replaced by the first entry, or by
                    // null when the list is empty. Example: selected G, new list [A, B] gives A.
                    if (_observableBSPTGroupSelected != null && !_observableBSPTGroupModel.Contains(_observableBSPTGroupSelected))
                    { // since selected is dependent on list ensure observable selected conform to list
                        if (_observableBSPTGroupModel.Count > 0)
                        {
                            _observableBSPTGroupSelected = _observableBSPTGroupModel[0];
                        }
                        else
                        {
                            _observableBSPTGroupSelected = null;
                        }
                        OnPropertyChanged("ObservedBSPTGroupSelected");
                    }
                    else if (_observableBSPTGroupSelected == null)
                    { // in case the selection was foobar before
                        // With no previous selection the first group is taken if there is one; an
                        // empty list keeps null and raises no event.
                        if (_observableBSPTGroupModel.Count > 0)
                        {
                            _observableBSPTGroupSelected = _observableBSPTGroupModel[0];
                            OnPropertyChanged("ObservedBSPTGroupSelected");
                        }
                    }
                    else
                    {
                        // The kept group is still in the list, and the change event is raised in
                        // this case too.
                        OnPropertyChanged("ObservedBSPTGroupSelected");
                    }

                    // Clearing the recorded state makes needsUpdate report a change whenever a
                    // LIF, LKD or group is now set, so the following notifyDataSetChanged rebuilds
                    // the filtered model.
                    resetFilters();
                    notifyDataSetChanged(SearchModel.List);
                }
            }
            catch (Exception e)
            {
                sellyapp.handleException(e);
            }
        }


        /// <summary>
        /// Creates the unfiltered model on first read and returns that same instance afterwards; it
        /// is built with false where the filtered model passes true.
        /// </summary>
        protected internal override SearchModelIf<BSP, BST> SearchModel
        {
            get
            {
                if (quickOrderBSPModel == null)
                {
                    quickOrderBSPModel = new BSPSearchModel(sellyapp, this, false);
                }

                return quickOrderBSPModel;
            }
        }
        /// <summary>
        /// Parent LKD and LIF at the last filtered fill, compared by needsUpdate against the
        /// current values.
        /// </summary>
        private LKD filtermodellkd;
        private LIF filtermodelell;
        /// <summary>
        /// Group list exposed through ObservedBSPTGroupSearchModel.
        /// </summary>
        private ObservableCollection<BSPTGroupSelectable> _observableBSPTGroupModel;
        /// <summary>
        /// Group chosen by the view; _filteredBSPTGroupSelected holds the group the filtered model
        /// was last built with.
        /// </summary>
        private BSPTGroupSelectable _observableBSPTGroupSelected;
        private BSPTGroupSelectable _filteredBSPTGroupSelected;
        /// <summary>
        /// True only while lookupColdstoreRecords refills the group list.
        /// </summary>
        private bool disableFilteredBSPTGroupSelected = false;

        /// <summary>
        /// Builds a new filtered model from SearchModel and records the parent's LIF, LKD and
        /// current group as filter state, so a following needsUpdate with unchanged values returns
        /// false.
        /// </summary>
        protected internal override SearchModelIf<BSP, BST> createAndFillFilteredModel()
        {
            BSPSearchModel retVal = new BSPSearchModel(sellyapp, this, true);

            BST parent = SearchModel.Parent;
            filtermodelell = parent != null ? parent.getLIF(sellyapp.PresentationModel.ELLLocalDBSearchModel.List) : null;
            filtermodellkd = parent != null ? parent.getLKD(sellyapp.PresentationModel.ELLLocalDBSearchModel.List) : null;

            // The helper captures the group as it is now; a later group change takes effect only
            // through a new fill in notifyDataSetChanged.
            fillFilteredModel(retVal, new BeanTransporterAnonymousInnerClassHelper(SearchModel, retVal, _observableBSPTGroupSelected, sellyapp, this));
            _filteredBSPTGroupSelected = ObservedBSPTGroupSelected;
            return retVal;
        }

        /// <summary>
        /// Moves beans from the unfiltered model to the filtered one, limited to the group captured
        /// at construction.
        /// </summary>
        private class BeanTransporterAnonymousInnerClassHelper : BeanTransporter<BSP>
        {
            private readonly SearchModelIf<BSP, BST> srcModel;

            private readonly BSPSearchModel destModel;

            private readonly BSPTGroupSelectable _observableBSPTGroupSelected;

            private readonly FoodApp sellyapp;

            private readonly IBrarivanDataBeanContext _dataBeanContext;

            public BeanTransporterAnonymousInnerClassHelper(SearchModelIf<BSP, BST> srcModel, BSPSearchModel destModel, BSPTGroupSelectable _observableBSPTGroupSelected, FoodApp sellyapp, IBrarivanDataBeanContext _dataBeanContext)
            {
                this.srcModel = srcModel;
                this.destModel = destModel;
                this._observableBSPTGroupSelected = _observableBSPTGroupSelected;
                this.sellyapp = sellyapp;
                this._dataBeanContext = _dataBeanContext;
            }

            /// <summary>
            /// For a real group, the source model is copied into a temporary model, and each bean
            /// whose quickOrderGrpType and quickOrderGrpId equal the group's type and _id is added
            /// to dest. Otherwise the whole source model is added to destModel. The source argument
            /// is not read.
            /// </summary>
            public virtual void getFilteredList(J2CList<BSP> source, J2CList<BSP> dest)
            {
                // Filters unless the group is null or is a dummy that also has isallgroups set.
                if (_observableBSPTGroupSelected != null && (!_observableBSPTGroupSelected.isdummy || !_observableBSPTGroupSelected.isallgroups))
                {
                    BSPSearchModel model = new BSPSearchModel(sellyapp, _dataBeanContext, true);
                    model.addAll(srcModel.List, srcModel.Selected, srcModel.Parent, true);
                    foreach (BSP bsp in model.List)
                    {
                        if (_observableBSPTGroupSelected.type.Equals(bsp.quickOrderGrpType) && _observableBSPTGroupSelected._id.Equals(bsp.quickOrderGrpId))
                        {
                            dest.Add(bsp);
                        }
                    }
                }
                else
                {
                    destModel.addAll(srcModel.List, srcModel.Selected, srcModel.Parent, true);
                }
            }
        }

        /// <summary>
        /// Returns true when the parent's current LKD or LIF, or the selected group, differs from
        /// what the filtered model was built with; null on one side only counts as a difference.
        /// With setFilter true the current values are recorded whatever the result. Example:
        /// recorded group A, selected B gives true.
        /// </summary>
        private bool needsUpdate(bool setFilter)
        {

            BST parent = SearchModel.Parent;
            LIF iflmodel = parent != null ? parent.getLIF(sellyapp.PresentationModel.ELLLocalDBSearchModel.List) : null;
            LKD ilkd = parent != null ? parent.getLKD(sellyapp.PresentationModel.ELLLocalDBSearchModel.List) : null;

            bool retVal = false;

            // Each later test runs only while no difference has been found.
            if (!retVal)
            {
                retVal |= ilkd == null && filtermodellkd != null || (ilkd != null && filtermodellkd == null) || (ilkd != null && filtermodellkd != null && !ilkd.Equals(filtermodellkd));
            }

            if (!retVal)
            {
                retVal |= iflmodel == null && filtermodelell != null || (iflmodel != null && filtermodelell == null) || (iflmodel != null && filtermodelell != null && !iflmodel.Equals(filtermodelell));
            }

            if (!retVal)
            {
                retVal |= (_filteredBSPTGroupSelected != null && !_filteredBSPTGroupSelected.Equals(_observableBSPTGroupSelected)) || (_filteredBSPTGroupSelected == null && _observableBSPTGroupSelected != null);

            }

            if (setFilter)
            {
                filtermodelell = iflmodel;
                filtermodellkd = ilkd;
                _filteredBSPTGroupSelected = _observableBSPTGroupSelected;
            }
            return retVal;
        }

        /// <summary>
        /// Forgets the recorded filter state, so the next needsUpdate compares against nulls.
        /// </summary>
        internal void resetFilters()
        {
            filtermodelell = null;
            filtermodellkd = null;
            _filteredBSPTGroupSelected = null;
        }


        /// <summary>
        /// The observedList argument is not read; SearchModel is the source. The notify state is
        /// saved before the check and restored in finally, followed by one notifyDataHasChanged and
        /// one GUI sync for the whole rebuild.
        /// </summary>
        public override void notifyDataSetChanged(J2CList<BSP> observedList)
        {
            // No filtered model exists, for example after commit has set it to null.
            if (filteredModel == null)
            {
                return;
            }
            bool currentStatus = ((BSPSearchModel)filteredModel).NotifyObservers;

            // Passing true also records the current filter values, so a second call with nothing
            // changed returns here.
            if (!needsUpdate(true))
            {
                return;
            }

            try
            {
                ((BSPSearchModel)filteredModel).NotifyObservers = false; // prevent notify loop
                ((BSPSearchModel)filteredModel).clear(SearchModel.Parent); // don't trigger requery - OnColdStore2Expanded does this
                // The group captured here is the one needsUpdate has just recorded.
                fillFilteredModel(filteredModel, new BeanTransporterAnonymousInnerClassHelper(SearchModel, (BSPSearchModel) filteredModel, _observableBSPTGroupSelected, sellyapp, this));
                resetStatus();
                prefetchModelServices();
            }
            finally
            {
                ((BSPSearchModel)filteredModel).NotifyObservers = currentStatus; // restore status quo
                ((BSPSearchModel)filteredModel).notifyDataHasChanged();
                reEnableExtendedSearch(filteredModel.List);

                synchronizeGUI();
            }
        }

        /// <summary>
        /// Delegates clearing to the quick order transaction; failures go to handleException.
        /// </summary>
        public virtual void doColdstoreClearRecords(LIF aell, LKD alkd)
        {
            try
            {
                this.QuickOrderTransaction.doColdstoreClearRecords(aell, alkd);
            }
            catch (Exception e)
            {
                sellyapp.handleException(e);
            }
        }

        /// <summary>
        /// Returns false when the search throws or when no filtered model exists.
        /// </summary>
        public virtual bool doPerformSearch(string asearch, int hkft)
        {
            bool retVal = false;
            try
            {
                retVal |= doPerformSearch0(asearch, hkft);
            }
            catch (Exception e)
            {
                sellyapp.handleException(e);
            }
            return retVal;
        }

        /// <summary>
        /// Creates the quick order transaction on first use, with this as context and BigDecimal
        /// one as the last argument; commit discards it, so the next access builds a new one.
        /// </summary>
        private QuickOrderTransaction QuickOrderTransaction
        {
            get
            {

                if (_quickOrderTransaction == null)
                {
                    _quickOrderTransaction = new QuickOrderTransaction(sellyapp, this, true, BigDecimal.valueOf(1L));
                }

                return _quickOrderTransaction;
            }
        }

        /// <summary>
        /// Starts a quick order on the unfiltered model's parent with the selected group, or with
        /// null when that group is the dummy all-groups entry.
        /// </summary>
        private bool doPerformSearch0(string asearch, int hkft)
        {
            if (filteredModel == null)
            {
                return false;
            }

            // the dummy "all groups" entry is not passed on
            BSPTGroupSelectable bsptgroup = _observableBSPTGroupSelected;
            if (bsptgroup != null && bsptgroup.isdummy && bsptgroup.isallgroups)
            {
                bsptgroup = null; // prevent write foobar to db
            }

            this.QuickOrderTransaction.onQuickOrder(quickOrderBSPModel.Parent, asearch, hkft, bsptgroup);

            reEnableExtendedSearch(filteredModel.List);

            synchronizeGUI();

            return true;
        }

        /// <param name="changedbsp"></param>
        public void onNotifyQuickOrderEx(BSP[] changedbsp, string[] originalSearch)
        {
            try
            {
                // Each changed bean is replaced in place; when onNotifyQuickOrder0 refuses, the
                // whole record set is reloaded with that bean selected. originalSearch is indexed
                // in step with changedbsp, so it must be at least as long.
                for (int i = 0; i < changedbsp.Length; i++)
                {
                    if (!onNotifyQuickOrder0(changedbsp[i], originalSearch[i]))
                    {
                        lookupColdstoreRecords(quickOrderBSPModel.Parent, changedbsp[i]);
                    }
                }
                // Only the last changed bean becomes the selection and is forwarded, with the last
                // search string, to the external observer.
                if (changedbsp.Length > 0)
                {
                    ObservedBrarivanArticleSelected = filteredModel.getItem(changedbsp[changedbsp.Length - 1]);

                    if (quickOrderObserver != null)
                    {
                        quickOrderObserver.onNotifyQuickOrder(changedbsp[changedbsp.Length - 1], originalSearch[originalSearch.Length - 1]);
                    }
                }
            }
            catch (Exception t)
            {
                sellyapp.handleException(t);
            }
        }

        /// <summary>
        /// Replaces the stored instance in both models and the view collection and keeps the old
        /// Ordinal. Returns false without changes when either model lacks the bean or the filtered
        /// entry is a remark or header.
        /// </summary>
        private bool onNotifyQuickOrder0(BSP changedbsp, string originalSearch)
        {
            BSP oldbsp0 = SearchModel.getItem(changedbsp);
            int searchModelPos = SearchModel.getItemPos(changedbsp);

            if (oldbsp0 == null)
            { // inanity catch
                return false;
            }

            BSP oldbsp = filteredModel.getItem(changedbsp);
            // The position comes from the filtered model's own instance and can differ from
            // searchModelPos when a group filter is active.
            int filterModelPos = filteredModel.getItemPos(oldbsp);

            if (oldbsp == null)
            { // inanity catch, probably never reached
                return false;
            }

            if (oldbsp.RemarkOrHeader)
            { // no way a quick order inject alters a HEADING_BSP !
                return false;
            }

            /// preserve ordinal field
            changedbsp.Ordinal = oldbsp0.Ordinal;

            /// replace bsp with updated instance
            filteredModel.List[filterModelPos] = changedbsp;
            SearchModel.List[searchModelPos] = changedbsp;
            if (_observedBSPModel != null)
            {
                // The view collection is written at the filtered position, which relies on it
                // mirroring filteredModel order.
                _observedBSPModel[filterModelPos] = changedbsp;
            }
            return true;
        }

        /// <summary>
        /// Notifications without results are ignored.
        /// </summary>
        public void onNotifyQuickOrderNoResultsEx(ITransactionStatus[] status)
        {

        }

        /// <summary>
        /// Removes each non-null bean from the view collection, the filtered model and the
        /// unfiltered model, checking membership first; with clearallbsps set, the records are
        /// reloaded with no selection instead.
        /// </summary>
        public void onNotifyBSPTRemovedOrderEx(BSP[] bsps, bool clearallbsps)
        {
            if (!clearallbsps)
            {
                foreach (BSP remBSP in bsps)
                {
                    if (remBSP != null)
                    {
                        if (_observedBSPModel != null && _observedBSPModel.Contains(remBSP))
                        {
                            _observedBSPModel.Remove(remBSP);
                        }
                        if (filteredModel.getItem(remBSP) != null)
                        {
                            filteredModel.remove(remBSP);
                        }
                        if (SearchModel.getItem(remBSP) != null)
                        {
                            SearchModel.remove(remBSP);
                        }
                    }
                }
                return;
            }

            lookupColdstoreRecords(quickOrderBSPModel.Parent, null);
        }


        /// <summary>
        /// The quick order transaction is committed after the base commit and then dropped. The
        /// filtered model is detached from this observer and its view model dismissed, and both
        /// fields are nulled.
        /// </summary>
        public override void commit()
        {
            base.commit();
            if (_quickOrderTransaction != null)
            {
                _quickOrderTransaction.commit();
                _quickOrderTransaction = null;
            }
            if (filteredModel != null)
            {
                filteredModel.unregisterObserver(this);
                ((BSPSearchModel)filteredModel).dismissObservableViewModel();
                _observedBSPModel = null;
                filteredModel = null;
            }
        }

        /// <summary>
        /// Fetched once from the filtered model and cached until commit; requires filteredModel to
        /// be set.
        /// </summary>
        public ObservableCollection<BSP> ObservedBrarivanArticleSearchModel
        {
            get
            {
                if (_observedBSPModel == null)
                {
                    _observedBSPModel = ((BSPSearchModel)filteredModel).ObservableViewModel;
                }
                return _observedBSPModel;
            }
        }

        /// <summary>
        /// Returns the filtered model's selection; setting goes through onItemSelected, which
        /// ignores null and the already selected bean.
        /// </summary>
        public BSP ObservedBrarivanArticleSelected
        {
            get
            {
                return filteredModel.Selected;
            }
            set
            {
                onItemSelected(value);
            }
        }
        private void onItemSelected(BSP absp)
        {
            try
            {

                if (absp == null)
                {
                    return;
                }
                if (absp.Equals(filteredModel.Selected))
                {
                    return;
                }

                // Only a real change reaches the model and triggers the prefetch and GUI sync.
                filteredModel.Selected = absp;

                prefetchModelServices();

                synchronizeGUI();

            }
            catch (Exception e)
            {
                sellyapp.handleException(e);
            }
        }

        /// <summary>
        /// Empty here, as is prefetchModelServices, so the calls from notifyDataSetChanged and
        /// onItemSelected do nothing in this class.
        /// </summary>
        public override void resetStatus()
        {
        }

        protected internal override void prefetchModelServices()
        {
        }

        /// <param name="alist"></param>
        protected override void reEnableExtendedSearch(J2CList<BSP> alist)
        {
        }

        /// <summary>
        /// Creates the group collection on first read, bound to this transaction as data bean
        /// context.
        /// </summary>
        public ObservableCollection<BSPTGroupSelectable> ObservedBSPTGroupSearchModel
        {
            get
            {
                if (_observableBSPTGroupModel == null)
                {
                    _observableBSPTGroupModel = new ObservableBSPTContractCollection(this);
                }
                return _observableBSPTGroupModel;
            }
        }

        /// <summary>
        /// The setter stores the group and, unless a group list refill is running, refilters when
        /// needsUpdate(false) sees a change; false leaves recording to notifyDataSetChanged.
        /// </summary>
        public BSPTGroupSelectable ObservedBSPTGroupSelected
        {
            get
            {
                return _observableBSPTGroupSelected;
            }
            set
            {
                _observableBSPTGroupSelected = value;
                if (disableFilteredBSPTGroupSelected)
                {
                    return;
                }
                if (needsUpdate(false))
                {
                    notifyDataSetChanged(SearchModel.List);
                }
            }
        }

        /// <summary>
        /// Observable group list that also carries the data bean context it was created with.
        /// </summary>
        private sealed class ObservableBSPTContractCollection : ObservableCollection<BSPTGroupSelectable>, IBrarivanDataBeanBindable
        {
            private readonly IBrarivanDataBeanContext _dataBeanContext;
            public IBrarivanDataBeanContext DataBeanContext
            {
                get
                {
                    return _dataBeanContext;
                }
            }
            public ObservableBSPTContractCollection(IBrarivanDataBeanContext _dataBeanContext)
            {
                this._dataBeanContext = _dataBeanContext;
            }
        }

        /// <summary>
        /// Sets the quantity on the article's bean and, only when the database update succeeds,
        /// writes the bean back at its position in each model that holds it; a null article or bean
        /// does nothing.
        /// </summary>
        protected override void doBSPDml(BrarivanArticle article, SearchModelIf<BSP, BST> searchModel, LKD alkd, int bspme)
        {
            if (article == null)
            {
                return;
            }
            BSP bsp = article.BSP0;
            if (bsp == null)
            {
                return;
            }
            bsp.setME(bspme);
            if (this.QuickOrderTransaction.updateBSPT2DB(quickOrderBSPModel.Parent, bsp))
            {
                if (filteredModel.getItem(bsp) != null)
                {
                    filteredModel.List[filteredModel.getItemPos(bsp)] = bsp;
                }

                if (SearchModel.getItem(bsp) != null)
                {
                    SearchModel.List[SearchModel.getItemPos(bsp)] = bsp;
                }
            }
        }

        /// <summary>
        /// Removal is delegated to the quick order transaction's database removal.
        /// </summary>
        protected override void removeBSPOnServer(BSP absp)
        {
            this.QuickOrderTransaction.removeBSPTfromDB(absp);
        }

        /// <summary>
        /// Records the action, then forwards it with the article's bean, the recorded LIF and the
        /// parent's current LIF and LKD.
        /// </summary>
        public override void OnDataBeanMenuAction(BrarivanDataBeanIf masterBean, BrarivanDataBeanIf childBean, IFoodAppMenueAction _action)
        {
            try
            {
                setCurrentDataBeanMenuAction(masterBean, childBean, _action);
                BrarivanArticle masterArticle = masterBean != null && (masterBean is BrarivanArticle) ? (BrarivanArticle)masterBean : null;
                _OnDataBeanMenuAction(masterBean, childBean, _action, _observedBSPModel, masterArticle != null ? masterArticle.BSP0 : null, filtermodelell, quickOrderBSPModel.Parent.getLIF(sellyapp.PresentationModel.ELLLocalDBSearchModel.List), quickOrderBSPModel.Parent.getLKD(sellyapp.PresentationModel.ELLLocalDBSearchModel.List));
            }
            catch (Exception e)
            {
                sellyapp.handleException(e);
            }
        }

        /// <summary>
        /// When the shared handler reports a change, the bean is written back to its own slot,
        /// which raises a replace notification on the ObservableCollection.
        /// </summary>
        public override void ObservedPropertyChanged(BrarivanDataBeanIf _source, string property, object value)
        {
            try
            {
                if (_ObservedPropertyChanged((BrarivanArticle)_source, property, value, quickOrderBSPModel.Parent.getLKD(sellyapp.PresentationModel.ELLLocalDBSearchModel.List)))
                {
                    if (_observedBSPModel != null && _observedBSPModel.Contains(((BrarivanArticle)_source).BSP0))
                    {
                        _observedBSPModel[_observedBSPModel.IndexOf(((BrarivanArticle)_source).BSP0)] = ((BrarivanArticle)_source).BSP0;
                    }
                }
            }
            catch (Exception e)
            {
                sellyapp.handleException(e);
            }
        }
        /// <summary>
        /// Offers actions only when the parent has an LKD and the article has a WST0; only left
        /// swipes get the shared list, other events get null.
        /// </summary>
        public override J2CList<IFoodAppMenueAction> getDataBeanMenuActions(BrarivanDataBeanIf _source, DataBeanMenuActionEvent eventsource)
        {
            if (quickOrderBSPModel.Parent.getLKD(sellyapp.PresentationModel.ELLLocalDBSearchModel.List) == null)
            {
                return null;
            }
            if (_source == null)
            {
                return null;
            }
            if (((BrarivanArticle)_source).WST0 == null)
            {
                return null;
            }
            J2CVector<IFoodAppMenueAction> retVal = null;
            if (eventsource == DataBeanMenuActionEvent.LEFT_CELL_SWIPED)
            {
                retVal = LEFT_CELL_SWIPED_ACTIONS;
            }
            return retVal;
        }
    }
}
