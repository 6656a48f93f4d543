/*
 * Keeps a filtered copy of the shared LRZ search model with a blank placeholder entry at index 0,
 * and rebuilds that copy whenever the shared model reports a change. Picking an entry through
 * ObservedLRZSelected stores it in both the filtered and the shared model. It then runs a search
 * through a details view transaction, which is created on first use and also supplies the article
 * collections and the search text. After each rebuild or selection, property-change events for the
 * search text, the selection and the visibility flag tell the user interface to refresh. commit
 * and rollback pass the call on to the details transaction and detach the filtered model, so later
 * selections are ignored.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using com.selriro.brarivan.app.transfer;
using com.selriro.brarivan.cloud.lists;
using com.selriro.brarivan.j2pcl.math;
using com.selriro.brarivan.j2pcl.util;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.app;

namespace com.selriro.brarivan.cloud.transactions
{
    public class PRD4LRZDetails4LRZTransaction : WST4WGRDetailsTransaction<LRZ, ERZ, ABO>, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Only getViewDetailsTransaction creates this. ObservedArtSearch and doPerformSearch check
        /// for null instead, so they do nothing until an article property or
        /// getViewDetailsTransaction has been used.
        /// </summary>
        private WST7ViewDetails4PRD4LRZTransaction viewDetailsTransaction;
        private const string LOGTAG = "PRD4LRZDetails4LRZTransaction";
        public PRD4LRZDetails4LRZTransaction(FoodApp sellyapp, LRZ aselected, Type caller, string title) : base(sellyapp, TransactionType4FoodApp.PRD4LRZDETAILS4LRZ_TRANSACTION, aselected, caller, title)
        {
        }

        protected internal virtual LRZ4ERZSearchModel getLRZ4ERZSearchModel()
        {
            return sellyapp.PresentationModel.LRZ4ERZSearchModel;
        }

        protected internal override SearchModelIf<LRZ, ERZ> SearchModel
        {
            get
            {
                return getLRZ4ERZSearchModel();
            }
        }

        /// <summary>
        /// The copy is built from the shared model's list, selection and parent, and then gets a
        /// zero-valued placeholder with single-space text at index 0. For example, three shared
        /// entries give a four-entry list whose first entry is the placeholder.
        /// </summary>
        protected internal override SearchModelIf<LRZ, ERZ> createAndFillFilteredModel()
        {
            LRZ4ERZSearchModel ret = new LRZ4ERZSearchModel(sellyapp, null);
            ret.addAll(getLRZ4ERZSearchModel().List, getLRZ4ERZSearchModel().Selected, getLRZ4ERZSearchModel().Parent);
            ret.List.Insert(0, new LRZ(BigDecimal.ZERO, " "));
            return ret;
        }

        /// <summary>
        /// Returns early before the filtered model is created or after it is released. Observers
        /// are switched off while clear and addAll run, so the rebuild fires no per-step events.
        /// The finally block turns them back on and sends one change, even if the rebuild throws.
        /// Unlike at creation, the placeholder is added only when the rebuilt list is non-empty, so
        /// an empty shared list gives an empty filtered list.
        /// </summary>
        public override void notifyDataSetChanged(J2CList<LRZ> observedList)
        {
            if (filteredModel == null)
            {
                return;
            }
            LRZ4ERZSearchModel fmodel = (LRZ4ERZSearchModel)filteredModel;
            try
            {
                fmodel.NotifyObservers = false;
                fmodel.clear(getLRZ4ERZSearchModel().Parent);
                fmodel.addAll(getLRZ4ERZSearchModel().List, getLRZ4ERZSearchModel().Selected, getLRZ4ERZSearchModel().Parent);
                if (!fmodel.Empty)
                {
                    fmodel.List.Insert(0, new LRZ(BigDecimal.ZERO, " "));
                }
            }
            finally
            {
                filteredModel.NotifyObservers = true;
                filteredModel.notifyDataHasChanged();
                synchronizeGUI();
            }
        }

        /// <summary>
        /// Order is base commit, then the details transaction is committed and dropped, then the
        /// filtered model stops observing this instance and its observable view model is dismissed.
        /// </summary>
        public override void commit()
        {
            base.commit();
            if (viewDetailsTransaction != null)
            {
                viewDetailsTransaction.commit();
                viewDetailsTransaction = null;
            }
            if (filteredModel != null)
            {
                filteredModel.unregisterObserver(this);
                ((LRZ4ERZSearchModel)filteredModel).dismissObservableViewModel();
                filteredModel = null;
            }
        }

        /// <summary>
        /// Same teardown order as commit, but with rollback on the base and on the details
        /// transaction.
        /// </summary>
        public override void rollback()
        {
            base.rollback();
            if (viewDetailsTransaction != null)
            {
                viewDetailsTransaction.rollback();
                viewDetailsTransaction = null;
            }
            if (filteredModel != null)
            {
                filteredModel.unregisterObserver(this);
                ((LRZ4ERZSearchModel)filteredModel).dismissObservableViewModel();
                filteredModel = null;
            }
        }

        /// <summary>
        /// With clearSearchToo, the search text is cleared first. Then the shared model is emptied
        /// and notified and the details filters are reset before the event is sent, so old results
        /// are gone before the request runs. Failures go to handleException.
        /// </summary>
        private void executeRequest(DefaultServerEvent sevent, bool clearSearchToo)
        {
            try
            {
                if (clearSearchToo && viewDetailsTransaction != null)
                {
                    viewDetailsTransaction.ObservedArtSearch = null;
                }
                getLRZ4ERZSearchModel().clear(false);
                getLRZ4ERZSearchModel().notifyDataHasChanged();
                if (viewDetailsTransaction != null)
                {
                    viewDetailsTransaction.resetFilters();
                }
                sellyapp.executeRequest(sevent);
            }
            catch (Exception e)
            {
                sellyapp.handleException(e);
            }
        }

        protected internal override bool SearchModelObserver
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Ignored when the filtered model is missing or the bean is null. The selection is written
        /// to both models so they stay in step. The search uses the current search text, with
        /// extendedSearch on and forceExtendedSearch off. Search failures go to handleException,
        /// and the GUI is still synchronized afterwards.
        /// </summary>
        public virtual void executeSelection(LRZ bean)
        {
            if (filteredModel == null)
            {
                return;
            }
            if (bean == null)
            {
                return;
            }
            filteredModel.Selected = bean;
            getLRZ4ERZSearchModel().Selected = bean;
            try
            {
                doPerformSearch(ObservedArtSearch, true, false, bean);
            }
            catch (Exception e)
            {
                sellyapp.handleException(e);
            }
            synchronizeGUI();
        }

        public WST7ViewDetails4PRD4LRZTransaction getViewDetailsTransaction()
        {
            if (viewDetailsTransaction == null)
            {
                viewDetailsTransaction = getViewDetailsTransaction0();
            }
            return viewDetailsTransaction;
        }

        /// <summary>
        /// Seeded with whatever the PRD4LRZ search model has selected at creation time. Later
        /// changes to that selection do not replace the cached instance.
        /// </summary>
        protected internal virtual WST7ViewDetails4PRD4LRZTransaction getViewDetailsTransaction0()
        {
            return new WST7ViewDetails4PRD4LRZTransaction(sellyapp, sellyapp.PresentationModel.PRD4LRZSearchModel.Selected, null, null);
        }

        public override ObservableCollection<ABO> ObservedBrarivanArticleSearchModel
        {
            get
            {
                return getViewDetailsTransaction().ObservedBrarivanArticleSearchModel;
            }
        }

        public override ABO ObservedBrarivanArticleSelected
        {
            get
            {
                return getViewDetailsTransaction().ObservedBrarivanArticleSelected;
            }
            set
            {
                getViewDetailsTransaction().ObservedBrarivanArticleSelected = value;
            }
        }

        public ObservableCollection<BrarivanArticle> ObservedBrarivanArticleExtendedSearchModel
        {
            get
            {
                return getViewDetailsTransaction().ObservedBrarivanArticleExtendedSearchModel;
            }
        }

        public BrarivanArticle ObservedBrarivanArticleExtendedSearchSelected
        {
            get
            {
                return getViewDetailsTransaction().ObservedBrarivanArticleExtendedSearchSelected;
            }
            set
            {
                getViewDetailsTransaction().ObservedBrarivanArticleExtendedSearchSelected = value;
            }
        }

        /// <summary>
        /// Reads straight from the filtered model. Writes go through onItemSelected, which skips
        /// null values and values equal to the current selection.
        /// </summary>
        public LRZ ObservedLRZSelected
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

        /// <summary>
        /// This type always reports no selection and discards assigned values; the same holds for
        /// ObservedLKDSelected below.
        /// </summary>
        public override LIF ObservedELLSelected
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        public override LKD ObservedLKDSelected
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        /// <summary>
        /// Nothing happens when no handler is attached.
        /// </summary>
        public void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Reads and writes pass through only once the details transaction exists. Before that, the
        /// getter returns null and assigned text is discarded.
        /// </summary>
        public string ObservedArtSearch
        {
            get
            {
                return viewDetailsTransaction != null ? viewDetailsTransaction.ObservedArtSearch : null;
            }
            set
            {
                if (viewDetailsTransaction != null)
                {
                    viewDetailsTransaction.ObservedArtSearch = value;
                }
            }
        }

        /// <summary>
        /// Returns false without searching when the details transaction has not been created.
        /// </summary>
        public virtual bool doPerformSearch(string asearch, bool extendedSearch, bool forceExtendedSearch, LRZ alrz)
        {
            return viewDetailsTransaction != null ? viewDetailsTransaction.doPerformSearch(asearch, extendedSearch, forceExtendedSearch, alrz) : false;
        }

        /// <summary>
        /// Returning on an equal value stops a rebinding of the same item from running the search
        /// again. Exceptions from the selection path go to handleException instead of reaching the
        /// caller.
        /// </summary>
        private void onItemSelected(LRZ alrz)
        {
            try
            {
                if (alrz == null || filteredModel == null)
                {
                    return;
                }
                if (alrz.Equals(filteredModel.Selected))
                {
                    return;
                }
                filteredModel.Selected = alrz;
                executeSelection(alrz);
            }
            catch (Exception e)
            {
                sellyapp.handleException(e);
            }
        }

        /// <summary>
        /// The strings must match the property names exactly, or bound views will not refresh.
        /// </summary>
        private void synchronizeGUI()
        {
            OnPropertyChanged("ObservedArtSearch");
            OnPropertyChanged("ObservedLRZSelected");
            OnPropertyChanged("ObservedLRZVisible");
        }
        /// <summary>
        /// This is the filtered model's collection, so it includes the placeholder entry when the
        /// list is non-empty.
        /// </summary>
        public ObservableCollection<LRZ> ObservedLRZSearchModel
        {
            get
            {
                return LRZSearchModel.ObservableViewModel;
            }
        }
        public virtual LRZ4ERZSearchModel LRZSearchModel
        {
            get
            {
                return (LRZ4ERZSearchModel)filteredModel;
            }
        }

        public bool ObservedLRZVisible
        {
            get
            {
                return ObservedLRZSearchModel.Count > 1 ? true : false;
            }
            set
            {
            }
        }
    }

}
