/*
 * Shows a filtered copy of the shared EKP search list, narrowed by free-text words and refreshed
 * when the selected EKL, LIF or LKD parents change. createAndFillFilteredModel builds the copy and
 * snapshots those parents; notifyDataSetChanged asks needsUpdate whether they moved, then either
 * re-runs the stored search through doPerformSearch0 or refills the whole list. After each fill a
 * no-results entry may be added, and a help entry offering the extended WST7 search once that
 * search has returned a non-empty result, whichever of the two arrives first. Swipe menu sets are
 * built once in the constructor according to isbspmeedit. commit removes the EKP_DML listener,
 * unregisters from the filtered model and drops it, after which the refresh and search paths
 * return early.
 */
using android.text;
using com.selriro.brarivan.app.transfer;
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.lists;
using com.selriro.brarivan.cloud.model;
using com.selriro.brarivan.j2pcl.util;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;


///////////////////////////////////////////////////////////
// TRANSACTIONS
///////////////////////////////////////////////////////////
namespace com.selriro.brarivan.cloud.transactions
{

    /// <summary>
    /// 
    /// <para>  Title: [WST7ViewDetails4EKPTransaction]</para>
    /// 
    /// </summary>
    public class WST7ViewDetails4EKPTransaction : WST7ViewDetails2Transaction<EKP, EKL>
        ,INotifyPropertyChanged, IBrarivanDataBeanContext, IDataBeanMenuActionHandler
        ,IObservedBrarivanDataBeanPropertyChannel, ServerEventListener
    {

        ////////////////////////////
        // SERVICE-ACTIVITY
        ////////////////////////////
        class WST7ViewDetails4EKPServiceActivity : DefaultServiceActivity<EKP, EKL>
        {
            private readonly FoodApp sellyapp;

            public WST7ViewDetails4EKPServiceActivity(FoodApp sellyapp)
                :base(sellyapp)
            {
                this.sellyapp = sellyapp;
            }
        }
        /////////////////////////////////////////////////////////


        ////////////////////////////////////////////
        // OBSERVED PROPERTIES
        ////////////////////////////////////////////
        private ObservableCollection<EKP> _observedEKPModel = null;
        /// <summary>
        /// Last search text. Set on every doPerformSearch0 call; while it is non-empty,
        /// notifyDataSetChanged re-filters with it instead of copying the whole source list.
        /// </summary>
        private string _observedArtSearch = null;
        ////////////////////////////////////////////

        ////////////////////////////////////////////
        // PROPERTIES
        ////////////////////////////////////////////
        private EKL filtermodelekl=null;
        /// <summary>
        /// With filtermodelekl, these are the parent snapshots taken at fill time. needsUpdate
        /// compares them with the current parents. While the LKD snapshot is null,
        /// getDataBeanMenuActions offers no actions.
        /// </summary>
        private LKD filtermodellkd=null;
        private LIF filtermodelell=null;
        /// <summary>
        /// Once OnFillFilteredEKLSelectModel has set this, every later fill or refresh also calls
        /// fillFilteredEKLSelectModel.
        /// </summary>
        private bool eklSelectModelRequiresUpdate=false;
        /// <summary>
        /// Index 0 means no-results handling has run for the current fill. Index 1 means a WST7
        /// search success has been seen. Index 2 holds whether addNoResultsInfo actually added its
        /// entry. resetEmptyResultMessageInfo clears all three.
        /// </summary>
        private readonly bool[] emptyResultMessagesReceived=new bool[3];

        /// <summary>
        /// Chooses basket (BSP_DML) swipe actions or EKP position actions, and is passed to
        /// addEKPPOSMEInfoHelp after every fill.
        /// </summary>
        private readonly bool isbspmeedit;

        // action - sets for more flexibility---------------------------------
        private readonly J2CVector<IFoodAppMenueAction> LEFT_CELL_SWIPED_ACTIONS_ADDED2BASKET;
        /// <summary>
        /// In EKP position mode this refers to the same vector as the ADDED2BASKET set.
        /// </summary>
        private readonly J2CVector<IFoodAppMenueAction> LEFT_CELL_SWIPED_ACTIONS_NOT_ADDED2BASKET;
        /// <summary>
        /// Menu action attached to the help entry that addEmptyResultMsg0 adds when the extended
        /// search has results.
        /// </summary>
        private readonly IFoodAppMenueAction WST4SEARCH_FIND_EXTENDED;
        ////////////////////////////////////////////

        public WST7ViewDetails4EKPTransaction(FoodApp sellyapp, EKP aselected, Type caller, string title,bool isbspmeedit)
            :base(sellyapp, TransactionType4FoodApp.WST7VIEWDETAILS4EKP_TRANSACTION, aselected, caller, title
                ,new WST7ViewDetails4EKPServiceActivity(sellyapp))
        {
            this.isbspmeedit = isbspmeedit;

            // action - sets for more flexibility---------------------------------
            FoodAppMenueAction EKP_FIN = new FoodAppMenueAction(ServerEventType4FoodAppConst.BSP_DML
                    , MenuActionDescriptor.ADD_2_COLDSTORE, sellyapp.Resources.getString("action_wst_add_2_coldstore"));
            FoodAppMenueAction EKP_ADD_2EKL = new FoodAppMenueAction(ServerEventType4FoodAppConst.EKP_DML
                    , MenuActionDescriptor.ADD_2_EKL_SELECT_DLG, sellyapp.Resources.getString("action_wst_add_2_ekl"));
            FoodAppMenueAction WST4SEARCH_FIN = new FoodAppMenueAction(ServerEventType4FoodAppConst.WST7_SEARCH
                    , MenuActionDescriptor.WST4SEARCH_FIND_ALTERNATIVE, sellyapp.Resources.getString("action_wst4search_find_alternative"));
            // Kept in a field so the help entry built later can offer the same alternative search
            // as the swipe menu.
            WST4SEARCH_FIND_EXTENDED = WST4SEARCH_FIN;
            // In basket mode the two sets differ only in that the not-added set leaves out BSP_RE.
            if (isbspmeedit)
            {
                FoodAppMenueAction BSP_ADD_2BASKET = new FoodAppMenueAction(ServerEventType4FoodAppConst.BSP_DML
                        , MenuActionDescriptor.INCR_BSP_ME, sellyapp.Resources.getString("action_wst_add_2_basket"));
                FoodAppMenueAction BSP_ME = new FoodAppMenueAction(ServerEventType4FoodAppConst.BSP_DML
                        , MenuActionDescriptor.SET_BSPME, sellyapp.Resources.getString("action_wst_add_x_2_basket"));
                FoodAppMenueAction BSP_RE = new FoodAppMenueAction(ServerEventType4FoodAppConst.BSP_DML
                        , MenuActionDescriptor.DELETE_BSP, sellyapp.Resources.getString("action_wst_remove_from_basket"));
                LEFT_CELL_SWIPED_ACTIONS_ADDED2BASKET = new J2CVector<IFoodAppMenueAction>(new IFoodAppMenueAction[] { BSP_ADD_2BASKET, BSP_ME, BSP_RE, EKP_ADD_2EKL, EKP_FIN, WST4SEARCH_FIN });
                LEFT_CELL_SWIPED_ACTIONS_NOT_ADDED2BASKET = new J2CVector<IFoodAppMenueAction>(new IFoodAppMenueAction[] { BSP_ADD_2BASKET, BSP_ME, EKP_ADD_2EKL, EKP_FIN, WST4SEARCH_FIN });
            }
            else
            {
                // In EKP position mode the actions edit the EKP position, and one list serves both
                // basket states.
                FoodAppMenueAction EKP_POSME = new FoodAppMenueAction(ServerEventType4FoodAppConst.EKP_DML
                        , MenuActionDescriptor.INCR_POS_ME, sellyapp.Resources.getString("action_wst_add_2_posekp"));
                FoodAppMenueAction EKP_ME = new FoodAppMenueAction(ServerEventType4FoodAppConst.EKP_DML
                        , MenuActionDescriptor.SET_POSME, sellyapp.Resources.getString("action_wst_add_x_2_posekp"));
                FoodAppMenueAction EKP_RE = new FoodAppMenueAction(ServerEventType4FoodAppConst.EKP_DML
                        , MenuActionDescriptor.DELETE_EKP, sellyapp.Resources.getString("action_wst_remove_from_ekp"));
                LEFT_CELL_SWIPED_ACTIONS_ADDED2BASKET = new J2CVector<IFoodAppMenueAction>(new IFoodAppMenueAction[] { EKP_POSME, EKP_ME, EKP_RE, EKP_ADD_2EKL, EKP_FIN, WST4SEARCH_FIN });
                LEFT_CELL_SWIPED_ACTIONS_NOT_ADDED2BASKET = LEFT_CELL_SWIPED_ACTIONS_ADDED2BASKET;
            }
        }

        protected internal override bool SearchModelObserver
        {
            get
            {
                // Always true for this transaction.
                return true;
            }
        }

        protected internal override SearchModelIf<EKP, EKL> SearchModel
        {
            get
            {
                // The shared source list; the filtered model built below holds the copy that is
                // actually shown.
                return sellyapp.PresentationModel.EKPSearchModel;
            }
        }

        protected internal override SearchModelIf<EKP, EKL> createAndFillFilteredModel()
        {
            // The transaction passes itself to the new model; filteredModel is only assigned from
            // this return value by the caller.
            EKPSearchModel filteredModel = new EKPSearchModel(sellyapp, this);
            // Snapshots the parents here so the first needsUpdate after this fill reports only
            // later changes.
            filtermodelekl = sellyapp.PresentationModel.EKPSearchModel.Parent;
            filtermodelell = sellyapp.PresentationModel.EKLSearchModel.Parent;
            filtermodellkd = filtermodelell != null ? filtermodelell.CurrentlySelectedLKD : null;
            // The transporter copies the whole source list together with its selection and parent.
            fillFilteredModel(filteredModel
                , new BeanTransporterAnonymousInnerClassHelper(SearchModel, filteredModel));
            filteredModel.addEKPPOSMEInfoHelp(isbspmeedit);
            if(eklSelectModelRequiresUpdate)
            {
                // Refills the EKL select model, but only after OnFillFilteredEKLSelectModel has
                // set the flag.
                fillFilteredEKLSelectModel();
            }
            return filteredModel;
        }

        // custom "BeanTransporter" class ---------------------------------
        private class BeanTransporterAnonymousInnerClassHelper : BeanTransporter<EKP>
        {
            private readonly SearchModelIf<EKP, EKL> srcModel;
            private readonly EKPSearchModel destModel;

            /// <summary>
            /// Both models are captured at construction, so a transporter always copies from the
            /// model that was current when it was created.
            /// </summary>
            public BeanTransporterAnonymousInnerClassHelper(SearchModelIf<EKP, EKL> srcModel, EKPSearchModel destModel)
            {
                this.srcModel = srcModel;
                this.destModel = destModel;
            }


            /// <summary>
            /// Ignores source and dest and copies all of srcModel into destModel, keeping the
            /// source's selected item and parent.
            /// </summary>
            public virtual void getFilteredList(J2CList<EKP> source, J2CList<EKP> dest)
            {
                destModel.addAll(srcModel.List,srcModel.Selected,srcModel.Parent);
            }
        }

        /// <summary>
        /// Clearing the flags lets the next fill add the no-results and extended-help entries
        /// again.
        /// </summary>
        private void resetEmptyResultMessageInfo()
        {
            emptyResultMessagesReceived[0]=false;
            emptyResultMessagesReceived[1]=false;
            emptyResultMessagesReceived[2]=false;
        }

        /// <summary>
        /// Nulling the snapshots makes the next needsUpdate return true whenever any current parent
        /// is non-null, which forces a refill after an EKP_DML event.
        /// </summary>
        internal void resetFilters()
        {
            filtermodelekl=null;
            filtermodelell=null;
            filtermodellkd=null;
            resetEmptyResultMessageInfo();
        }

        /// <summary>
        /// Compares each parent with its snapshot, treating both-null as equal and null versus
        /// non-null as changed. For example, a snapshot EKL A against a current EKL B returns true.
        /// Because the snapshots are refreshed before returning, a second call with no further
        /// change returns false, so each call consumes the change it reports.
        /// </summary>
        private bool needsUpdate()
        {
            EKL ekl = sellyapp.PresentationModel.EKPSearchModel.Parent;
            LIF ell = sellyapp.PresentationModel.EKLSearchModel.Parent;
            LKD lkd = filtermodelell != null ? filtermodelell.CurrentlySelectedLKD : null;
            bool result = false;
            result = result || (ekl == null && filtermodelekl != null) || (ekl != null && filtermodelekl == null) || (ekl != null && filtermodelekl != null && !ekl.Equals(filtermodelekl));
            result = result || (lkd == null && filtermodellkd != null) || (lkd != null && filtermodellkd == null) || (lkd != null && filtermodellkd != null && !lkd.Equals(filtermodellkd));
            result = result || (ell == null && filtermodelell != null) || (ell != null && filtermodelell == null) || (ell != null && filtermodelell != null && !ell.Equals(filtermodelell));
            // Refreshing here happens even when nothing changed, so the snapshot always matches
            // the parents seen by the latest call.
            filtermodelekl = sellyapp.PresentationModel.EKPSearchModel.Parent;
            filtermodelell = sellyapp.PresentationModel.EKLSearchModel.Parent;
            filtermodellkd = filtermodelell != null ? filtermodelell.CurrentlySelectedLKD : null;
            return result;
        }

        public override void notifyDataSetChanged(J2CList<EKP> observedList)
        {
            // Nothing is shown yet, or commit has already dropped the model.
            if (filteredModel == null)
            {
                return;
            }
            // The observer flag is saved before any early return so the finally block can restore
            // it.
            bool notifyObservers = ((EKPSearchModel)filteredModel).NotifyObservers;
            // Source list changes that leave all three parents unchanged do not touch the filtered
            // list.
            if(!needsUpdate())
            {
                return;
            }
            // While a search is active, the search is re-applied to the new source list, and
            // doPerformSearch0 handles notification itself.
            if(!TextUtils.isEmpty(_observedArtSearch))
            {
                doPerformSearch0(_observedArtSearch);
                return;
            }
            try
            {
                ((EKPSearchModel)filteredModel).NotifyObservers = false;
                // Flags are cleared before addEmptyResultMsg, which does nothing while index 0 is
                // still set.
                resetEmptyResultMessageInfo();
                ((EKPSearchModel)filteredModel).clear(SearchModel.Parent);
                fillFilteredModel((EKPSearchModel)filteredModel, new BeanTransporterAnonymousInnerClassHelper(SearchModel, (EKPSearchModel)filteredModel));
                addEmptyResultMsg(_observedArtSearch);
                ((EKPSearchModel)filteredModel).addEKPPOSMEInfoHelp(isbspmeedit);
                if(eklSelectModelRequiresUpdate)
                {
                    fillFilteredEKLSelectModel();
                }
                resetStatus();
                // Prefetching runs after the list is rebuilt so it works on the final contents.
                prefetchModelServices();
            }
            finally
            {
                ((EKPSearchModel)filteredModel).NotifyObservers = notifyObservers;
                ((EKPSearchModel)filteredModel).notifyDataHasChanged();
                // The finally block restores the observer flag and notifies even when the refill
                // throws.
                reEnableExtendedSearch(filteredModel.List);
                synchronizeGUI();
            }
        }

        /// <summary>
        /// Returns true if any of the searches changed something. With extendedSearch, the extended
        /// state is reset before the local filter runs, and the Prins and WST7 searches run after
        /// it. An exception goes to handleException, and the result keeps whatever earlier searches
        /// returned.
        /// </summary>
        public virtual bool doPerformSearch(string asearch,bool extendedSearch)
        {
            bool result = false;
            try
            {
                if(extendedSearch)
                {
                    resetExtendedSearch();
                }
                result |= doPerformSearch0(asearch);
                if(extendedSearch)
                {
                    result |= doPerformPrinsSearch(asearch,false,null);
                    result |= doPerformWST7Search(asearch,false,null);
                }
            }
            catch(Exception t)
            {
                sellyapp.handleException(t);
            }
            return result;
        }

        /// <summary>
        /// Returns false when there is no filtered model or the filtered result already matches the
        /// shown list, and true after rebuilding it.
        /// </summary>
        private bool doPerformSearch0(string asearch)
        {
            if (filteredModel == null)
            {
                return false;
            }
            // The text is stored before any checks, so a later notifyDataSetChanged re-applies it
            // even if this call changes nothing.
            _observedArtSearch = asearch;
            bool notifyObservers = ((EKPSearchModel)filteredModel).NotifyObservers;
            bool changed = false;
            try
            {
                // The cast requires the source list to actually be a List<EKP>; otherwise it
                // throws.
                List<EKP> vector = (List<EKP>)SearchModel.List;
                List<EKP> v = vector;
                // A null or empty search keeps v as the full source list, so the filtered list
                // returns to everything.
                if(!TextUtils.isEmpty(asearch))
                {
                    asearch = asearch.Trim().ToLower();
                    // Splitting with a null separator array splits on whitespace.
                    string[] words = asearch.Split((char[])null);
                    // Words combine with AND: each pass filters the previous pass's result. For
                    // example, "milk 1l" first keeps items matching milk, then keeps only those
                    // that also match 1l.
                    for (int i = 0; i < words.Length; i++)
                    {
                        string worduml = FoodAppUtils.replaceUml(words[i]);
                        // FindAll returns a new list, so the shared source list is not modified.
                        v = vector.FindAll(delegate(EKP aekp)
                        {
                            if(aekp == null)
                            {
                                return false;
                            }
                            // Remark and header rows never match a search.
                            if(aekp.RemarkOrHeader)
                            {
                                return false;
                            }
                            string name = FoodAppUtils.replaceUml(aekp.Name);
                            string diname = FoodAppUtils.replaceUml(aekp.LIFName);
                            string brand = FoodAppUtils.replaceUml(aekp.WST0 != null ? aekp.WST0.brand : null);
                            string ean = FoodAppUtils.replaceUml(aekp.WST0 != null ? aekp.WST0.ean : null);

                            // BSTNr is checked against the raw lowercased word; the other fields
                            // are checked against the umlaut-replaced word.
                            return ((!TextUtils.isEmpty(aekp.BSTNr) && aekp.BSTNr.ToLower().Contains(words[i])) ||
                                    name.Contains(worduml) ||
                                    brand.Contains(worduml) ||
                                    ean.Contains(worduml) ||
                                    diname.Contains(worduml));
                        }
                            );
                        vector = v;
                    }
                }

                // A rebuild is skipped when the counts are equal and every matched item is already
                // present. For example, five matches that are all found among five shown entries
                // return false and leave the model untouched.
                bool performSearch = !(v.Count == filteredModel.size());
                if(!performSearch)
                {
                    for(int i = 0; i < v.Count; i++)
                    {
                        if(filteredModel.getItem(v[i]) == null)
                        {
                            performSearch = true;
                            break;
                        }
                    }
                }
                if (!performSearch)
                {
                    return false;
                }
                changed = true;

                ((EKPSearchModel)filteredModel).NotifyObservers = false;
                resetEmptyResultMessageInfo();
                // The selection is read before clear so addAll can restore it.
                EKP currentlySelected = filteredModel.Selected;
                ((EKPSearchModel)filteredModel).clear(SearchModel.Parent);
                ((EKPSearchModel)filteredModel).addAll(v, currentlySelected, SearchModel.Parent);
                // Uses the stored text, because asearch was lowercased above.
                addEmptyResultMsg(_observedArtSearch);
                ((EKPSearchModel)filteredModel).addEKPPOSMEInfoHelp(isbspmeedit);
                resetStatus();
                prefetchModelServices();
            }
            finally
            {
                ((EKPSearchModel)filteredModel).NotifyObservers = notifyObservers;
                // Listeners are only notified when the list was rebuilt, but extended search is
                // re-enabled on every path.
                if(changed)
                {
                    ((EKPSearchModel)filteredModel).notifyDataHasChanged();
                    synchronizeGUI();
                }
                reEnableExtendedSearch(filteredModel.List);
            }
            return true;
        }

        /// <summary>
        /// Only the first success after a reset is handled. If no-results handling has already run
        /// and the extended WST7 result is non-empty, the help entry is added now. This covers the
        /// case where the search finished after the fill.
        /// </summary>
        public override void onNotifyWST7SearchSucceeded(string asearch,WSTSearchModel amodel, ELLSearchModel alifmodel
            ,LRZSearchModel alrzmodel,WGRSearchModel awgrmodel,WST7FISearch afiSearch)
        {
            base.onNotifyWST7SearchSucceeded(asearch,amodel, alifmodel,alrzmodel,awgrmodel,afiSearch);
            if(!emptyResultMessagesReceived[1])
            {
                emptyResultMessagesReceived[1]=true;
                if(emptyResultMessagesReceived[0] && !ExtendedWST7SearchModel.Empty)
                {
                    addEmptyResultMsg0(asearch,true);
                }
            }
        }

        /// <summary>
        /// Runs at most once per reset of the flags.
        /// </summary>
        private bool addEmptyResultMsg(string artSearch)
        {
            if(emptyResultMessagesReceived[0])
            {
                return false;
            }
            return addEmptyResultMsg0(artSearch,false);
        }

        /// <summary>
        /// Index 0 is set first, even when the model is null, so onNotifyWST7SearchSucceeded knows
        /// the fill has taken place.
        /// </summary>
        private bool addEmptyResultMsg0(string artSearch,bool onNotifyWST7Search)
        {
            emptyResultMessagesReceived[0]=true;
            if (filteredModel == null)
            {
                return false;
            }
            bool notifyObservers = ((EKPSearchModel)filteredModel).NotifyObservers;
            bool changed = false;
            try
            {
                ((EKPSearchModel)filteredModel).NotifyObservers = false;
                // Only the fill path adds the no-results info. The WST7 path relies on index 2 to
                // know whether that info is present.
                if(!onNotifyWST7Search)
                {
                    emptyResultMessagesReceived[2] = changed=((EKPSearchModel)filteredModel).addNoResultsInfo(artSearch);
                }
                // The help entry needs the no-results info to be shown and a non-empty extended
                // result. Checking both flags here and in onNotifyWST7SearchSucceeded adds it
                // once, whichever event comes second.
                if(changed || (onNotifyWST7Search && emptyResultMessagesReceived[2]))
                {
                    if(emptyResultMessagesReceived[1] && !ExtendedWST7SearchModel.Empty)
                    {
                        ((EKPSearchModel)filteredModel).add(new EKPHelp(FoodAppUtils.nextUniqueID(),FoodAppZoomTopics.ZOOM_EKP_EXT_RESULTS
                            ,sellyapp.Resources.getString("zoom_ekpnoresults_01"))
                            {MenueAction = WST4SEARCH_FIND_EXTENDED}
                            ,false);
                        changed=true;
                    }
                }
            }
            catch(Exception t)
            {
                // An exception is passed to handleException; the finally block still restores the
                // observer flag.
                sellyapp.handleException(t);
            }
            finally
            {
                ((EKPSearchModel)filteredModel).NotifyObservers = notifyObservers;
                if(changed)
                {
                    ((EKPSearchModel)filteredModel).notifyDataHasChanged();
                    synchronizeGUI();
                }
            }

            return changed;
        }

        /// <summary>
        /// The base commit runs first. Clearing filteredModel afterwards makes
        /// notifyDataSetChanged, doPerformSearch0 and addEmptyResultMsg0 return early.
        /// </summary>
        public override void commit()
        {
            base.commit();
            removeEKPDMLListener();
            if (filteredModel != null)
            {
                filteredModel.unregisterObserver(this);
                ((EKPSearchModel)filteredModel).dismissObservableViewModel();
                _observedEKPModel = null;
                filteredModel = null;
            }
        }

        //////////////////////////////////////////////////////
        // OBSERVED PROPERTIES
        //////////////////////////////////////////////////////

        public string ObservedArtSearch
        {
            get => _observedArtSearch;
            set=> _observedArtSearch=value;
        }

        /// <summary>
        /// Cached on first read, which requires filteredModel to be set at that time.
        /// </summary>
        public ObservableCollection<EKP> ObservedBrarivanArticleSearchModel
        {
            get
            {
                if (_observedEKPModel == null)
                {
                    _observedEKPModel = ((EKPSearchModel)filteredModel).ObservableViewModel;
                }
                return _observedEKPModel;
            }
        }

        public EKP ObservedBrarivanArticleSelected
        {
            get => filteredModel.Selected;
            // Assigning the property goes through onItemSelected, so selecting null or the current
            // item does nothing.
            set => onItemSelected(value);
        }

        /// <summary>
        /// A new selection updates the model, prefetches its services and resynchronizes the GUI.
        /// Exceptions go to handleException.
        /// </summary>
        private void onItemSelected(EKP aekp)
        {
            try
            {
                if (aekp == null)
                {
                    return;
                }
                if (aekp.Equals(filteredModel.Selected))
                {
                    return;
                }
                filteredModel.Selected = aekp;
                prefetchModelServices();
                synchronizeGUI();
            }
            catch (Exception t)
            {
                sellyapp.handleException(t);
            }
        }


        public override void OnDataBeanMenuAction(BrarivanDataBeanIf masterBean, BrarivanDataBeanIf childBean
           , IFoodAppMenueAction _action)
        {
            try
            {
                setCurrentDataBeanMenuAction(masterBean, childBean, _action);
                // Only a BrarivanArticle master bean supplies an EKP; any other bean passes null.
                BrarivanArticle sa = masterBean == null || !(masterBean is BrarivanArticle) ? null : (BrarivanArticle)masterBean;
                _OnDataBeanMenuAction(masterBean,childBean,_action,_observedEKPModel,sa != null ? sa.EKP0 : null,filtermodelell,filtermodelell,filtermodellkd);
            }
            catch (Exception t)
            {
                sellyapp.handleException(t);
            }
        }

        public override void ObservedPropertyChanged(BrarivanDataBeanIf _source, string property, object value)
        {
            try
            {
                // A source that is not a BrarivanArticle throws on the cast, and the catch block
                // hands that to handleException.
                if(_ObservedPropertyChanged((BrarivanArticle)_source, property, value,filtermodellkd))
                {
                    if(_observedEKPModel != null && _observedEKPModel.Contains(((BrarivanArticle)_source).EKP0))
                    {
                        // Assigning the same element through the indexer raises an
                        // ObservableCollection Replace notification, so a bound view redraws that
                        // row.
                        _observedEKPModel[_observedEKPModel.IndexOf(((BrarivanArticle)_source).EKP0)] = ((BrarivanArticle)_source).EKP0;
                    }
                }
            }
            catch (Exception t)
            {
                sellyapp.handleException(t);
            }
        }

        /// <summary>
        /// Returns null when there is no LKD snapshot, no source or no WST0. Only a left-cell swipe
        /// yields a set; every other event returns null.
        /// </summary>
        public override J2CList<IFoodAppMenueAction> getDataBeanMenuActions(BrarivanDataBeanIf _source,DataBeanMenuActionEvent eventsource)
        {
            if(filtermodellkd == null)
            {
                return null;
            }
            if(_source == null)
            {
                return null;
            }
            BrarivanArticle sa = (BrarivanArticle)_source;
            if(sa.WST0 == null)
            {
                return null;
            }
            J2CVector<IFoodAppMenueAction> result = null;
            if(eventsource == DataBeanMenuActionEvent.LEFTCELL_SWIPED)
            {
                // An Added2BasketME of zero or more counts as added, so zero selects the
                // ADDED2BASKET set.
                if(sa.Added2BasketME >= 0)
                {
                    result = LEFT_CELL_SWIPED_ACTIONS_ADDED2BASKET;
                }
                else
                {
                    result = LEFT_CELL_SWIPED_ACTIONS_NOT_ADDED2BASKET;
                }
            }
            return result;
        }

        //////////////////////////////////////////////////
        // ServerEventListener
        //////////////////////////////////////////////////

        protected override void OnFillFilteredEKLSelectModel(EKLSearchModel amodel)
        {
            // The filtered model's current parent EKL is removed from the select model after the
            // base fill, so it is not offered as a target.
            base.OnFillFilteredEKLSelectModel(amodel);
            amodel.remove(filteredModel.Parent);
            eklSelectModelRequiresUpdate=true;
        }

        /// <summary>
        /// Paired with removeEKPDMLListener, which commit calls.
        /// </summary>
        public void registerEKPDMLListener()
        {
            sellyapp.PresentationModel.registerServerEventListener(ServerEventType4FoodAppConst.EKP_DML, this);
        }

        public void removeEKPDMLListener()
        {
            sellyapp.PresentationModel.removeServerEventListener(ServerEventType4FoodAppConst.EKP_DML, this);
        }

        /// <summary>
        /// Null events and types other than EKP_DML are ignored. An EKP_DML event resets the
        /// filters so the next notifyDataSetChanged refills the list.
        /// </summary>
        public void handleServerEvent(ServerEvent e)
        {
            if (e == null)
            {
                return;
            }
            if (e.EventType == ServerEventType4FoodAppConst.EKP_DML)
            {
                resetFilters();
            }
        }

    }
}
