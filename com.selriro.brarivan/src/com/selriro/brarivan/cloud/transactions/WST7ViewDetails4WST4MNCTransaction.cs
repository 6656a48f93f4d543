/*
 * Keeps a private filtered copy of the app-wide WST4MNC article search model for a detail view,
 * and rebuilds it only when the ids of the shared list change. The shared model feeds the copy
 * through createAndFillFilteredModel and later through notifyDataSetChanged, and a
 * semicolon-joined id fingerprint decides whether a rebuild is needed. Searches can widen into
 * extended Prins and WST7 searches, whose results are poured back into the shared model.
 * Left-swipe menu actions either copy an article into the BSP4FI list or start a WST7 search for
 * alternatives. commit detaches the filtered model and clears the cached observable collection.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections.ObjectModel;

using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.model;
using com.selriro.brarivan.cloud.lists;
using com.selriro.brarivan.j2pcl.math;
using com.selriro.brarivan.j2pcl.util;
using System.ComponentModel;

namespace com.selriro.brarivan.cloud.transactions
{

    /// <summary>
    /// Transaction over BrarivanArticle rows with an MNC parent, and also the raiser of
    /// property-change events for the bound view.
    /// </summary>
    public class WST7ViewDetails4WST4MNCTransaction 
        : WST7ViewDetails2Transaction<BrarivanArticle, MNC>,
        INotifyPropertyChanged
    {
        /// <summary>
        /// Service activity handed to the base constructor; it only passes the app on and keeps its
        /// own reference to it.
        /// </summary>
        private class WST7ViewDetails4WST4MNCServiceActivity : DefaultServiceActivity<BrarivanArticle, MNC>
        {
            private readonly FoodApp sellyapp;
            public WST7ViewDetails4WST4MNCServiceActivity(FoodApp sellyapp)
                : base(sellyapp)
            {
                this.sellyapp = sellyapp;
            }
        }

        /// <summary>
        /// Fingerprint of the shared list's ids from the last check, written on every call to
        /// checkAndSetCRCId.
        /// </summary>
        private string crcWSTId = "";

        public WST7ViewDetails4WST4MNCTransaction(FoodApp sellyapp, BrarivanArticle aselected, Type caller, string title)
            : base(sellyapp, TransactionType4FoodApp.WST7VIEWDETAILS4WST4MNC_TRANSACTION, aselected, caller, title,
            new WST7ViewDetails4WST4MNCServiceActivity(sellyapp))
        {
            // Both actions carry the BSP_DML event id, so _OnDataBeanMenuAction routes them into
            // its BSP_DML case and tells them apart by descriptor.
            FoodAppMenueAction A = new FoodAppMenueAction(ServerEventType4FoodAppConst.BSP_DML, MenuActionDescriptor.ADD_2_BSP4MNC, sellyapp.Resources.getString("action_wst_add_2_fi_list"));
            FoodAppMenueAction B = new FoodAppMenueAction(ServerEventType4FoodAppConst.BSP_DML, MenuActionDescriptor.WST4MNC_FIND_ALTERNATIVE, sellyapp.Resources.getString("action_wst4mnc_find_alternative"));
            LEFT_CELL_SWIPED_ACTIONS = new J2CVector<IFoodAppMenueAction>(new IFoodAppMenueAction[]{
                A, B });
        }


        /// <summary>
        /// One shared vector, returned as is by getDataBeanMenuActions for every left swipe.
        /// </summary>
        private readonly J2CVector<IFoodAppMenueAction> LEFT_CELL_SWIPED_ACTIONS;

		/// <summary>
		/// Always true, so the base treats this transaction as an observer of its search model.
		/// </summary>
		protected internal override bool SearchModelObserver
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// The app-wide model that the filtered copy is built from and refreshed from.
		/// </summary>
		protected internal override SearchModelIf<BrarivanArticle, MNC> SearchModel
		{
			get
			{
				return sellyapp.PresentationModel.WST4MNCSearchModel;
			}
		}

		protected internal override SearchModelIf<BrarivanArticle, MNC> createAndFillFilteredModel()
		{
			// The fingerprint is recorded here so the next notifyDataSetChanged rebuilds only if
			// the shared list's ids differ from those copied now.
			WST4MNCSearchModel resultModel = new WST4MNCSearchModel(sellyapp, this);
            checkAndSetCRCId();
			fillFilteredModel(resultModel, new BeanTransporterAnonymousInnerClassHelper(SearchModel, resultModel));
			return resultModel;
		}

        /// <summary>
        /// Ignores the source and dest lists it is given and copies the captured shared model's
        /// list, selection and parent into the captured filtered model.
        /// </summary>
        private class BeanTransporterAnonymousInnerClassHelper : BeanTransporter<BrarivanArticle>
        {
            private readonly SearchModelIf<BrarivanArticle, MNC> srcModel;
            private readonly WST4MNCSearchModel destModel;

            public BeanTransporterAnonymousInnerClassHelper(SearchModelIf<BrarivanArticle, MNC> srcModel, WST4MNCSearchModel destModel)
            {
                this.srcModel = srcModel;
                this.destModel = destModel;
            }

            public virtual void getFilteredList(J2CList<BrarivanArticle> source, J2CList<BrarivanArticle> dest)
            {
                destModel.addAll(srcModel.List, srcModel.Selected, srcModel.Parent);
            }
        }

        /// <summary>
        /// Joins the ids of non-null items with ";" in list order and returns true when the result
        /// equals the stored fingerprint. For ids 5 and 7 this gives "5;7"; if the stored value was
        /// also "5;7" it returns true. The new string is stored in every case, so a second call
        /// with no list change returns true.
        /// </summary>
        private bool checkAndSetCRCId()
        {
            StringBuilder builder = new StringBuilder();
            foreach (var item in SearchModel.List)
            {
                if (item != null)
                {
                    if (builder.Length > 0)
                    {
                        builder.Append(";");
                    }
                    // Each item is cast through object to WST to reach its id, so an item that is
                    // not a WST throws InvalidCastException.
                    builder.Append(((WST)(object)item).id.toPlainString());
                }
            }
            bool tp = builder.ToString().Equals(crcWSTId);
            crcWSTId = builder.ToString();

            return tp;
        }

        internal void resetFilters()
        {
        }

		/// <summary>
		/// Has the side effect of updating the fingerprint, so calling it twice in a row returns
		/// false the second time unless the list changes in between.
		/// </summary>
		private bool needsUpdate()
		{
			return !checkAndSetCRCId();
		}

        /// <summary>
        /// Returns early without a rebuild when there is no filtered model or the fingerprint is
        /// unchanged; the finally block below therefore runs only after a rebuild attempt.
        /// </summary>
        public override void notifyDataSetChanged(J2CList<BrarivanArticle> observedList)
        {
            if (filteredModel == null)
            {
                return;
            }
            bool localObserverState = ((WST4MNCSearchModel)filteredModel).NotifyObservers;
            BrarivanArticle tselected = ((WST4MNCSearchModel)filteredModel).Selected;
            if (!needsUpdate())
            {
                return;
            }
            try
            {
                ((WST4MNCSearchModel)filteredModel).NotifyObservers = false;
                ((WST4MNCSearchModel)filteredModel).clear(SearchModel.Parent);
                // The selection is taken from the shared model after the clear, so the rebuilt
                // copy follows the shared selection.
                tselected = sellyapp.PresentationModel.WST4MNCSearchModel.Selected;
                ((WST4MNCSearchModel)filteredModel).addAll(SearchModel.List, tselected, SearchModel.Parent);
            resetStatus();
                prefetchModelServices();
            }
            finally
            {
                ((WST4MNCSearchModel)filteredModel).NotifyObservers = localObserverState;
                ((WST4MNCSearchModel)filteredModel).notifyDataHasChanged();
                // Runs even if the rebuild throws, so notifications come back on with their
                // earlier setting and one change event plus a GUI sync follow the batch.
                this.reEnableExtendedSearch(filteredModel.List);
                synchronizeGUI();
            }
        }

		/// <summary>
		/// Each step's success is ORed into the result, so one successful step yields true. If a
		/// step throws, the exception goes to the app handler and any true already collected is
		/// still returned.
		/// </summary>
		public virtual bool doPerformSearch(string asearch, bool extendedSearch, int hkft)
		{
			bool result = false;
			try
			{
				if (extendedSearch)
				{
					// Cleared before the new searches so extended results from an earlier query
					// are not mixed in.
					resetExtendedSearch();
				}

				result |= doPerformSearch0(asearch, hkft);

				if (extendedSearch)
				{
                    result |= doPerformPrinsSearch(asearch, false, null);
                    // Only the id, the search text and the last argument (100) are set, and the id
                    // is a fresh unique number for each call.
                    result |= doPerformWST7Search(asearch, true, new WST7FISearch(BigDecimal.valueOf(FoodAppUtils.nextUniqueID()), (string)null, (string)null, (string)null, (string)null, (string)null, (BigDecimal)null, (string)null, asearch, 100));
				}
			}
			catch (Exception x)
			{
				sellyapp.handleException(x);
			}
			return result;
		}

		/// <summary>
		/// Returns false only when no filtered model exists yet; the search text and hkft are not
		/// used here.
		/// </summary>
		private bool doPerformSearch0(string asearch, int hkft)
		{
			if (filteredModel == null)
			{
				return false;
			}
			this.reEnableExtendedSearch(filteredModel.List);
			synchronizeGUI();
			return true;
		}

		public override void commit()
		{
			base.commit();
			if (filteredModel != null)
			{
				// Stops receiving updates and drops the cached observable collection, so a later
				// getter call reads from whatever filtered model exists then.
				filteredModel.unregisterObserver(this);
				((WST4MNCSearchModel)filteredModel).dismissObservableViewModel();
				_observedBrarivanArticleModel = null;
				filteredModel = null;
			}
		}

        private ObservableCollection<BrarivanArticle> _observedBrarivanArticleModel;

        /// <summary>
        /// Fetched lazily from the filtered model and cached until commit clears it.
        /// </summary>
        public ObservableCollection<BrarivanArticle> ObservedBrarivanArticleSearchModel
        {
            get 
            {
                if (_observedBrarivanArticleModel == null)
				{
					_observedBrarivanArticleModel = ((WST4MNCSearchModel)filteredModel).ObservableViewModel;
				}

				return _observedBrarivanArticleModel;
			}
		}

		public BrarivanArticle ObservedBrarivanArticleSelected
		{
			get
			{
				return filteredModel.Selected;
			}
            // Assignment goes through onItemSelected, which ignores null and repeats of the
            // current selection.
            set
            {
                onItemSelected(value);
            }
        }

		private void onItemSelected(BrarivanArticle abean)
		{
			try
			{
				if (abean == null)
				{
					return;
				}
				// Stops here when the bean is already selected, so prefetch and GUI sync run only
				// on a real change.
				if (abean.Equals(filteredModel.Selected))
				{
					return;
				}
				filteredModel.Selected = abean;
				prefetchModelServices();
				synchronizeGUI();
			}
			catch (Exception x)
			{
				sellyapp.handleException(x);
			}
		}


		public override void onNotifyWST7SearchSucceeded(string asearch, WSTSearchModel amodel, ELLSearchModel alifmodel, LRZSearchModel alrzmodel, WGRSearchModel awgrmodel, WST7FISearch afiSearch)
		{
			base.onNotifyWST7SearchSucceeded(asearch, amodel, alifmodel, alrzmodel, awgrmodel, afiSearch);

            // Notifications on the shared model are paused while it is cleared and refilled, then
            // restored and fired once in the finally block.
            bool localObserverState = sellyapp.PresentationModel.WST4MNCSearchModel.NotifyObservers;
			try
			{
				sellyapp.PresentationModel.WST4MNCSearchModel.NotifyObservers = false;
				sellyapp.PresentationModel.WST4MNCSearchModel.clear(sellyapp.PresentationModel.WST4MNCSearchModel.Parent);
				sellyapp.PresentationModel.WST4MNCSearchModel.addAll(this.ExtendedWST7SearchModel.List, this.ExtendedWST7SearchModel.Selected, sellyapp.PresentationModel.WST4MNCSearchModel.Parent);
				// Which dependent models are refreshed depends on the narrowest filter set: with
				// wgrids set nothing is refreshed, with lifids only WGR, with lrzids LIF and WGR,
				// and otherwise LRZ, LIF and WGR.
				if (afiSearch != null && afiSearch.wgrids == null)
				{
					if (afiSearch.lifids != null)
					{
						updateWGR4ExtendedSearchModel(awgrmodel);
					}
					else if (afiSearch.lrzids != null)
					{
						updateLIF4ExtendedSearchModel(alifmodel);
						updateWGR4ExtendedSearchModel(awgrmodel);
					}
					else
					{
						updateLRZ4ExtendedSearchModel(alrzmodel);
						updateLIF4ExtendedSearchModel(alifmodel);
						updateWGR4ExtendedSearchModel(awgrmodel);
					}
				}
			}
			catch (Exception x2)
			{
					sellyapp.handleException(x2);
			}
			finally
			{
                sellyapp.PresentationModel.WST4MNCSearchModel.NotifyObservers = localObserverState;
                sellyapp.PresentationModel.WST4MNCSearchModel.notifyDataHasChanged();
			}
		}

		public override void OnDataBeanMenuAction(BrarivanDataBeanIf masterBean, BrarivanDataBeanIf childBean, IFoodAppMenueAction _action)
		{
			try
			{
				// The action is recorded before dispatch; any exception from either call goes to
				// the app handler.
				setCurrentDataBeanMenuAction(masterBean, childBean, _action);
				this._OnDataBeanMenuAction(masterBean, childBean, _action);
			}
			catch (System.Exception x)
			{
				sellyapp.handleException(x);
			}
		}

		private void _OnDataBeanMenuAction(BrarivanDataBeanIf masterBean, BrarivanDataBeanIf childBean, IFoodAppMenueAction _action)
		{
			// Actions whose id is not a ServerEventType4FoodApp, or events without a master bean,
			// are ignored.
			ServerEventType4FoodApp eventType = _action.Id as ServerEventType4FoodApp;
			if (eventType == null)
			{
				return;
			}
			if (masterBean == null)
			{
				return;
			}
            // Can be null when the master bean is not a BrarivanArticle; each case checks this
            // separately.
            BrarivanArticle bspBean = masterBean as BrarivanArticle;
			ServerEventType4FoodAppEnum enumtype = eventType.enumValue();
			switch (enumtype)
			{
				case com.selriro.brarivan.cloud.model.ServerEventType4FoodAppEnum.BSP_DML:
					if (_action.Descriptor == MenuActionDescriptor.ADD_2_BSP4MNC)
					{
						this.resetFilters();
                        if (bspBean != null && childBean != null)
                        {
                            copyBSP4MNC2FI(bspBean, (MNC)childBean);
                        }
					}
					else if (_action.Descriptor == MenuActionDescriptor.WST4MNC_FIND_ALTERNATIVE)
					{
						this.resetFilters();
						this.resetExtendedSearch();
						if (bspBean != null && bspBean.WST0 != null && sellyapp.PresentationModel.CurrentWST7FISearch != null)
						{
							OnPropertyChanged("onDoPerformWST7Search");
							// Reuses the current search text and passes the article's WST0 id as
							// the sixth argument of the search request.
							doPerformWST7Search(sellyapp.PresentationModel.CurrentWST7FISearch.search, true, new WST7FISearch(
                                BigDecimal.valueOf(FoodAppUtils.nextUniqueID()), null, null, null, null, bspBean.WST0.id.toPlainString(), null, null, sellyapp.PresentationModel.CurrentWST7FISearch.search, 100));
						}
					}
					// Writing the same element back at its index makes the ObservableCollection
					// raise a Replace notification, so the bound row redraws.
					if (_observedBrarivanArticleModel == null || !_observedBrarivanArticleModel.Contains(bspBean))
					{
						break;
					}
					if (_observedBrarivanArticleModel != null)
					{
							_observedBrarivanArticleModel[_observedBrarivanArticleModel.IndexOf(bspBean)] = bspBean;
					}
					break;
				case com.selriro.brarivan.cloud.model.ServerEventType4FoodAppEnum.PRDABO_P_ABO_DML:
					toggleABO(bspBean);
					break;
				case com.selriro.brarivan.cloud.model.ServerEventType4FoodAppEnum.PRDABO_P_ABO_DML_ACKN:
					acknowledgeIngredients(bspBean != null ? bspBean.PRD0 : null);
					break;
				case com.selriro.brarivan.cloud.model.ServerEventType4FoodAppEnum.ESP_DML_WITHINEKSDETAIL_FRAGMENT:
					// The ESP branch needs an article and an EKS child with a wst; the descriptor
					// then picks toggle or acknowledge.
					EKS eksBean = childBean as EKS;
                    if (bspBean == null)
                    {
                        return;
                    }
                    if (eksBean != null && eksBean.wst != null)
					{
						if (_action.Descriptor == MenuActionDescriptor.TOGGLE_ACTION)
						{
                            doESPDml((BSP4MNC)bspBean.BSP0, bspBean.WST0, eksBean);
						}
						else if (_action.Descriptor == MenuActionDescriptor.ACKN_ACTION)
						{
							doESPAccept((BSP4MNC)bspBean.BSP0, bspBean.WST0, eksBean);
						}
					}
					break;
				case com.selriro.brarivan.cloud.model.ServerEventType4FoodAppEnum.ESA_DML_WITHINEKSDETAIL_FRAGMENT:
					EKS eksBean2 = childBean as EKS;
                    if (bspBean == null)
                    {
                        return;
                    }
                    if (eksBean2 != null && eksBean2.wst != null)
					{
						doESADml((BSP4MNC)bspBean.BSP0, eksBean2);
					}
					break;
			}
		}

        /// <summary>
        /// Builds a BSP with a fresh unique id, quantity -1, used quantity zero and the MNC as
        /// master and mnc id. It wraps that BSP in a BSP4MNC with the same id narrowed to int, adds
        /// it to the BSP4FI model and selects it in the BSP4MNC model.
        /// </summary>
        private void copyBSP4MNC2FI(BrarivanArticle bean, MNC amnc)
        {
            if (bean == null)
            {
                return;
            }
            // The id is drawn before the MNC null check, so an early return still uses up one
            // unique id.
            long bsp4mncid = FoodAppUtils.nextUniqueID();
            if (amnc == null)
            {
                return;
            }
            BSP abspBean = new BSP(
                0/*int bsppk*/, BigDecimal.valueOf(bsp4mncid)/*BigDecimal beanid*/,
                bean.Name/*string abspname*/, bean.WST0/*WST awst*/, amnc.id/*BigDecimal asysmasterid*/,
                BigDecimal.valueOf(-1)/*BigDecimal aquantity*/,
                null/*string abspinfo*/, BigDecimal.ZERO/*BigDecimal qtyused*/, amnc.id/*BigDecimal amncid*/,
                BigDecimal.ZERO/*BigDecimal aupdated*/,
                amnc.Name /* amncname */, null /*QTY */, null /*PRS */);
            // we have to produce a BSP4MNC and then add this to the m_bsp4fimodel.filteredModel
            BSP4MNC a2BSP4MNC = new BSP4MNC((int)bsp4mncid, abspBean, BigDecimal.ZERO, amnc.id, amnc.Name, false);
            sellyapp.PresentationModel.BSP4FISearchModel.add(a2BSP4MNC, true);
            sellyapp.PresentationModel.BSP4FISearchModel.notifyDataHasChanged();

            sellyapp.PresentationModel.BSP4MNCSearchModel.Selected = a2BSP4MNC;

            string message = sellyapp.Resources.getString("wst4mnc_item_has_been_added_2_bsp4mnc");
            // The resource text is expected to hold a "{0}" placeholder, which is replaced with
            // the new entry's name.
            message = message.Replace("{0}", a2BSP4MNC.Name);
            this.ObservedTransactionStatus = new TransactionInfoMessage(message);
        }

		
		public override void ObservedPropertyChanged(BrarivanDataBeanIf _source, string property, object value)
		{
			try
			{
				// The source is cast to BrarivanArticle, and its row is refreshed only when
				// _ObservedPropertyChanged returns true and the item is in the cached collection.
				if (_ObservedPropertyChanged((BrarivanArticle)_source, property, value, null))
				{
					if (_observedBrarivanArticleModel != null && _observedBrarivanArticleModel.Contains((BrarivanArticle)_source))
					{
						_observedBrarivanArticleModel[_observedBrarivanArticleModel.IndexOf((BrarivanArticle)_source)] = (BrarivanArticle)_source;
					}
				}
			}
			catch (System.Exception x)
			{
				sellyapp.handleException(x);
			}
		}

		/// <summary>
		/// Returns null for a null source, for an article without WST0 and for any event other than
		/// a left swipe.
		/// </summary>
		public override J2CList<IFoodAppMenueAction> getDataBeanMenuActions(BrarivanDataBeanIf _source, DataBeanMenuActionEvent eventsource)
		{
			if (_source == null)
			{
				return null;
			}
            if (((BrarivanArticle)_source).WST0 == null)
            {
                return null;
            }
            J2CVector<IFoodAppMenueAction> allowedActions = null;
			if (eventsource == DataBeanMenuActionEvent.ON_LEFT_SWIPE_CELL)
			{
				allowedActions = LEFT_CELL_SWIPED_ACTIONS;
			}
            return allowedActions;
		}
	}


}
