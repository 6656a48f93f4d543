/*
 * Shows the detail list for an extended article search by mirroring the app-wide extended search
 * model into a private filtered model and keeping the two in step. A search result arrives in
 * onNotifyWST7SearchSucceeded, which refills the shared model. The shared model then reaches
 * notifyDataSetChanged, which rebuilds the filtered model only when the semicolon-joined list of
 * article ids has changed since the last check. Swipe actions and the EKL selection dialog are
 * wired up here, and commit releases the filtered model and any server event consumers registered
 * on demand.
 */
using System;
using System.Text;
using System.Collections.ObjectModel;
using System.ComponentModel;
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.consumer;
using com.selriro.brarivan.cloud.lists;
using com.selriro.brarivan.j2pcl.math;
using weldedex.brarivan.transfer;
using com.selriro.brarivan.j2pcl.util;
using System.Linq;
namespace com.selriro.brarivan.cloud.transactions
{
	using System.Text;
	using weldedex.brarivan.transfer;
	using com.selriro.brarivan.app.transfer;
	using com.selriro.brarivan.cloud.app;
	using com.selriro.brarivan.cloud.beans;
	using com.selriro.brarivan.cloud.consumer;
	using com.selriro.brarivan.cloud.lists;
	using com.selriro.brarivan.cloud.model;
	using com.selriro.brarivan.j2pcl.math;
	using com.selriro.brarivan.j2pcl.util;


	/// <summary>
	/// @since   1.10
	/// </summary>
	public class WSTViewDetails4ExtendedSearchTransaction : WST7ViewDetails2Transaction<WST, WGR>, INotifyPropertyChanged, IBrarivanDataBeanContext, IDataBeanMenuActionHandler, IObservedBrarivanDataBeanPropertyChannel
	{

	  /// <summary>
	  /// Cached ObservableViewModel of the filtered model, filled on first read of
	  /// ObservedBrarivanArticleSearchModel and cleared in commit.
	  /// </summary>
	  private ObservableCollection<WST> _observedBrarivanArticleModel;
	  /// <summary>
	  /// Fixed at construction and handed out as the same instance for every left swipe.
	  /// </summary>
	  private readonly J2CVector<IFoodAppMenueAction> LEFT_CELL_SWIPED_ACTIONS;
	  private readonly LIF globallySelectedELL;

	  /// <summary>
	  /// Article ids of the last checked source list, joined by ";" (ids 3 and 7 give "3;7"). It
	  /// starts empty, so an empty source list counts as unchanged.
	  /// </summary>
	  private string crcWSTId = "";
	  private EKLSearchModel eklSelectSearchModel;

	  private EKLSelect4DedicatedSupplierConsumer _EKLSelect4DedicatedSupplierConsumer;
	  private EKLClear4DedicatedSupplierConsumer _EKLClear4DedicatedSupplierConsumer;

	  /// <summary>
	  /// Both EKL consumers are registered for these two event types, and element 0 is also the
	  /// event type of the request sent for the EKL selection dialog.
	  /// </summary>
	  private ServerEventType[] EVENTS4EKLSELECTRefresh = new ServerEventType[] {new EKLSelect4DedicatedSupplierEvent(), ServerEventType4FoodAppConst.EKL_DML};


	  private class WSTViewDetails4ExtendedSearchServiceActivity : DefaultServiceActivity<WST,WGR>
	  {
		  private readonly FoodApp sellyapp;

		  public WSTViewDetails4ExtendedSearchServiceActivity(FoodApp sellyapp) : base(sellyapp)
		  {
			  this.sellyapp = sellyapp;
		  }
	  }

	  private class EKLSelect4DedicatedSupplierEvent : ServerEventType4FoodApp
	  {
		public EKLSelect4DedicatedSupplierEvent() : base(ServerEventType4FoodAppEnum.EKL_SELECT4DEDICATED_SUPPLIER)
		{
		}
	  }
	  /// <summary>
	  /// The service activity is built here from the same app instance, so it exists before the
	  /// base constructor runs.
	  /// </summary>
	  public WSTViewDetails4ExtendedSearchTransaction(FoodApp sellyapp, WST aselected, Type caller, string title, LIF selectedELL, string parentActivity) : base(sellyapp, TransactionType4FoodApp.WSTVIEWDETAILS4EXTSEARCH_TRANSACTION, aselected, caller, title, new WSTViewDetails4ExtendedSearchServiceActivity(sellyapp))
	  {

		FoodAppMenueAction actionIncrementInBasket = new FoodAppMenueAction(ServerEventType4FoodAppConst.BSP_DML, MenuActionDescriptor.INCR_BSP_ME, sellyapp.Resources.getString("action_wst_add_2_basket"));
		FoodAppMenueAction actionAdd2ColdStore = new FoodAppMenueAction(ServerEventType4FoodAppConst.BSP_DML, MenuActionDescriptor.ADD_2_COLDSTORE, sellyapp.Resources.getString("action_wst_add_2_coldstore"));
		FoodAppMenueAction actionAdd2EKLSelectDlg = new FoodAppMenueAction(ServerEventType4FoodAppConst.EKP_DML, MenuActionDescriptor.ADD_2_EKL_SELECT_DLG, sellyapp.Resources.getString("action_wst_add_2_ekl"));
		FoodAppMenueAction actionFindalternative = new FoodAppMenueAction(ServerEventType4FoodAppConst.WST7_SEARCH_0, MenuActionDescriptor.WST4SEARCH_FIND_ALTERNATIVE, sellyapp.Resources.getString("action_wst4search_find_alternative"));

		// Signed-in users get four swipe actions in this order: basket, EKL dialog, cold store,
		// find alternative. Without credentials only "find alternative" is offered.
		if (sellyapp.UserCredentials != null)
		{
		  LEFT_CELL_SWIPED_ACTIONS = new J2CVector<IFoodAppMenueAction>(new IFoodAppMenueAction[] {actionIncrementInBasket, actionAdd2EKLSelectDlg, actionAdd2ColdStore, actionFindalternative});
		}
		else
		{ // deactivate ekl
		  LEFT_CELL_SWIPED_ACTIONS = new J2CVector<IFoodAppMenueAction>(new IFoodAppMenueAction[] {actionFindalternative});

		}

		globallySelectedELL = selectedELL;
	  }

	  //===================================================================
	  // concrets
	  //===================================================================

	  protected internal override bool SearchModelObserver
	  {
		  get
		  {
			// Always reports this transaction as an observer of its search model.
			return true;
		  }
	  }

	  protected internal override SearchModelIf<WST, WGR> SearchModel
	  {
		  get
		  {
			// The source list is the shared presentation model, which onNotifyWST7SearchSucceeded
			// clears and refills.
			return sellyapp.PresentationModel.WST4ExtendedSearchModel;
		  }
	  }

	  protected internal override SearchModelIf<WST, WGR> createAndFillFilteredModel()
	  {
		WST4WGRSearchModel model = new WST4WGRSearchModel(this, false, false, sellyapp);
		// Records the current id string so that a following notifyDataSetChanged with the same
		// list returns early. The boolean result is not needed here.
		checkAndSetCRCId();
		fillFilteredModel(model, new BeanTransporterAnonymousInnerClassHelper(SearchModel, model));

		return model;
	  }

	  /// <summary>
	  /// Ignores both list arguments and copies the source model's list, selection and parent
	  /// straight into the destination model.
	  /// </summary>
	  private class BeanTransporterAnonymousInnerClassHelper : BeanTransporter<WST>
	  {
		  private readonly SearchModelIf<WST, WGR> srcModel;
		  private readonly WST4WGRSearchModel destModel;

		  public BeanTransporterAnonymousInnerClassHelper(SearchModelIf<WST, WGR> srcModel, WST4WGRSearchModel destModel)
		  {
			  this.srcModel = srcModel;
			  this.destModel = destModel;
		  }

		  public virtual void getFilteredList(J2CList<WST> source, J2CList<WST> dest)
		  {
			  this.destModel.addAll(this.srcModel.List, this.srcModel.Selected, this.srcModel.Parent);
		  }
	  }

	  /// <summary>
	  /// Builds the id string from all non-null entries and returns true when it equals the stored
	  /// one. It always stores the new string, so a second call on an unchanged list returns true.
	  /// </summary>
	  private bool checkAndSetCRCId()
	  {
		StringBuilder crc = new StringBuilder();
		foreach (WST @base in this.SearchModel.List)
		{
		  if (@base != null)
		  {
			if (crc.Length > 0)
			{
				crc.Append(";");
			}
			crc.Append(((WST)@base).id.toPlainString());
		  }
		}
		bool result = crc.ToString().Equals(crcWSTId);

		crcWSTId = crc.ToString();
		return result;
	  }

	  internal void resetFilters()
	  {
	  }


	  /// <summary>
	  /// Has the side effect of storing the current id string, so only the first call after a
	  /// change returns true.
	  /// </summary>
	  private bool needsUpdate()
	  {
		return ! checkAndSetCRCId();
	  }

	  public override void notifyDataSetChanged(J2CList<WST> observedList)
	  {
		  // After commit the filtered model is null and change notifications are ignored.
		  if (this.filteredModel == null)
		  {
			  return;
		  }
		bool notify = this.filteredModel.NotifyObservers;
		WST selected = this.filteredModel.Selected;

		// Rebuilding notifies observers, which can lead back here; because the id string has
		// already been stored, that nested call returns at this point.
		if (!needsUpdate()) // recursion
		{
		  return;
		}

		try
		{
		  // Observers stay muted while the list is cleared and refilled, and the finally block
		  // restores the previous flag and fires one notification even if the rebuild throws.
		  this.filteredModel.NotifyObservers = false;
		  this.filteredModel.clear(this.SearchModel.Parent);
		  // The selection is taken again from the shared model, replacing the value read before
		  // the early return.
		  selected = sellyapp.PresentationModel.WST4ExtendedSearchModel.Selected;
		  this.filteredModel.addAll(this.SearchModel.List, selected, this.SearchModel.Parent);
		  resetStatus();
		  prefetchModelServices();
		}
		finally
		{
		  this.filteredModel.NotifyObservers = notify;
		  this.filteredModel.notifyDataHasChanged();

		  reEnableExtendedSearch(this.filteredModel.List);
		  this.synchronizeGUI();
		}
	  }

	  /// <summary>
	  /// The steps' results are OR-ed, so one successful step makes the whole search report true.
	  /// An exception goes to the app handler and returns whatever was accumulated before it.
	  /// </summary>
	  public virtual bool doPerformSearch(string asearch, bool extendedSearch, int hkft, WST7FISearch fisearch)
	  {
		bool result = false;
		try
		{
		  if (extendedSearch)
		  {
			// from main view with wst7 in extended search mode
			resetExtendedSearch();
		  }
		  result |= this.doPerformSearch0(asearch, hkft);

		  if (extendedSearch) // here we search for all words in one expression
		  {
			result |= this.doPerformPrinsSearch(asearch, false, null);
			// When no search is passed in, a new one is built with a fresh unique id and the
			// selected ELL's id. If ellRestriction is set, it also gets the ELLs excluding the
			// selected one, plus the search text and 100.
			result |= this.doPerformWST7Search(asearch, true, (fisearch != null?fisearch:new WST7FISearch(BigDecimal.valueOf(FoodAppUtils.nextUniqueID()), null, null, null, null, null, (globallySelectedELL != null ? globallySelectedELL.id : null), (ellRestriction?FoodAppUtils.getELLsWithoutSelected(sellyapp.PresentationModel.ELLSearchModel, globallySelectedELL):null), asearch, 100)));
		  }
		}
		catch (Exception ignored)
		{
		  sellyapp.handleException(ignored);
		}
		return result;
	  }

	  /// <summary>
	  /// Returns false only when there is no filtered model. Otherwise it re-enables extended
	  /// search on the current list and redraws.
	  /// </summary>
	  private bool doPerformSearch0(string asearch, int hkft)
	  {
		if (this.filteredModel == null)
		{
		  return false;
		}

		reEnableExtendedSearch(this.filteredModel.List);
		this.synchronizeGUI();
		return true;

	  }

	  public override void commit()
	  {
		  // The base commit runs first. The observer is then unregistered and the fields nulled,
		  // so later notifications and searches see no filtered model.
		  base.commit();
		  if (this.filteredModel != null)
		  {
			  this.filteredModel.unregisterObserver(this);
			 ((WST4WGRSearchModel)this.filteredModel).dismissObservableViewModel();
			 this._observedBrarivanArticleModel = null;
			 this.filteredModel = null;
		  }

		  // The EKL consumers exist only if BaseEKLSelectSearchModel was read, so they are removed
		  // only in that case.
		  if (this.eklSelectSearchModel != null)
		  {
			sellyapp.PresentationModel.removeServerEventConsumer(_EKLSelect4DedicatedSupplierConsumer, EVENTS4EKLSELECTRefresh);
			sellyapp.PresentationModel.removeServerEventConsumer(_EKLClear4DedicatedSupplierConsumer, EVENTS4EKLSELECTRefresh);
			_EKLSelect4DedicatedSupplierConsumer = null;
			_EKLClear4DedicatedSupplierConsumer = null;
			eklSelectSearchModel = null;
		  }
	  }

	  //========================================================
	  // Observed Properties
	  //========================================================
	  public ObservableCollection<WST> ObservedBrarivanArticleSearchModel
	  {
		  get
		  {
			if (this._observedBrarivanArticleModel == null)
			{
				// The cast relies on the filtered model having been built by
				// createAndFillFilteredModel.
				this._observedBrarivanArticleModel = ((WST4WGRSearchModel) this.filteredModel).ObservableViewModel;
			}
			return this._observedBrarivanArticleModel;
		  }
	  }

	  public WST ObservedBrarivanArticleSelected
	  {
		  get
		  {
			return this.filteredModel.Selected;
		  }
		  set
		  {
			// Selection from the view is routed through onItemSelected, so nulls and repeats are
			// filtered out.
			this.onItemSelected(value);
		  }
	  }


	  private void onItemSelected(WST abean)
	  {
		try
		{
		  // A null or already selected item returns without prefetching or redrawing.
		  if (abean == null) // when a new search model ist created  observed list is cleared and a null item may be selected
		  {
			return;
		  }
		  if (abean.Equals(this.filteredModel.Selected))
		  {
			return;
		  }
		  this.filteredModel.Selected = abean;

		  prefetchModelServices();
		  synchronizeGUI();
		}
		catch (Exception ignored)
		{
		  sellyapp.handleException(ignored);
		}
	  }

	  /// <summary>
	  /// invoked when a WST7 search returns on the main view within a parent transaction </summary>
	  /// <param name="asearch"> </param>
	  /// <param name="amodel"> </param>
	  /// <param name="alifmodel"> </param>
	  /// <param name="alrzmodel"> </param>
	  /// <param name="awgrmodel"> </param>
	  /// <param name="afiSearch"> </param>
	  public override void onNotifyWST7SearchSucceeded(string asearch, WSTSearchModel amodel, ELLSearchModel alifmodel, LRZSearchModel alrzmodel, WGRSearchModel awgrmodel, WST7FISearch afiSearch)
	  {
		base.onNotifyWST7SearchSucceeded(asearch, amodel, alifmodel, alrzmodel, awgrmodel, afiSearch);
		// The shared model's notification flag is saved and restored in finally, so the clear,
		// refill and sub-model updates below produce a single notification.
		bool notify = sellyapp.PresentationModel.WST4ExtendedSearchModel.NotifyObservers;
		try
		{
		  sellyapp.PresentationModel.WST4ExtendedSearchModel.NotifyObservers = false;
		  sellyapp.PresentationModel.WST4ExtendedSearchModel.clear(sellyapp.PresentationModel.WST4ExtendedSearchModel.Parent);

		  try
		  {
			// With hits, the extended results and their selection are copied. With none, one help
			// item is added instead, using the current search when none was passed.
			if (this.ExtendedWST7SearchModel.size() > 0)
			{
				sellyapp.PresentationModel.WST4ExtendedSearchModel.addAll(this.ExtendedWST7SearchModel.List.Cast<WST>().ToList(), (WST)this.ExtendedWST7SearchModel.Selected, sellyapp.PresentationModel.WST4ExtendedSearchModel.Parent);
			}
			else
			{
			  if (afiSearch == null)
			  {
				afiSearch = sellyapp.PresentationModel.CurrentWST7FISearch;
			  }
			  if (afiSearch != null)
			  {
				if (string.IsNullOrWhiteSpace(afiSearch.wstid))
				{
				  // A search without an article id gets a message naming the trimmed search text
				  // in place of "{0}", or a generic one when the text is blank.
				  sellyapp.PresentationModel.WST4ExtendedSearchModel.add(new WSTHelp(FoodAppUtils.nextUniqueID(), FoodAppInfoTopics.INFO_WST_NO_RESULTS, string.IsNullOrWhiteSpace(afiSearch.search)?sellyapp.Resources.getString("info_wstnoresults_02"):sellyapp.Resources.getString("info_wstnoresults_x_02").Replace("{0}", afiSearch.search.Trim())), false);
				}
				else
				{
				  sellyapp.PresentationModel.WST4ExtendedSearchModel.add(new WSTHelp(FoodAppUtils.nextUniqueID(), FoodAppInfoTopics.INFO_WST_NO_RESULTS, sellyapp.Resources.getString("info_wstnoresults_03")), false);
				}
			  }
			}
		  }
		  catch (Exception ignored)
		  {
			sellyapp.handleException(ignored);
		  }

		  // Sub-models are refreshed only when the search had no WGR ids. Given LIF ids, only WGR
		  // is updated; given LRZ ids, LIF and WGR are updated; given neither, LRZ, LIF and WGR
		  // are all updated.
		  if (afiSearch != null && afiSearch.wgrids == null)
		  {
			// update model from search result
			if (afiSearch.lifids != null)
			{
				this.updateWGR4ExtendedSearchModel(awgrmodel);
			}
			else if (afiSearch.lrzids != null)
			{
				this.updateLIF4ExtendedSearchModel(alifmodel);
				this.updateWGR4ExtendedSearchModel(awgrmodel);
			}
			else
			{
				this.updateLRZ4ExtendedSearchModel(alrzmodel);
				this.updateLIF4ExtendedSearchModel(alifmodel);
				this.updateWGR4ExtendedSearchModel(awgrmodel);
			}
		  }
		}
		catch (Exception ignored)
		{
		  sellyapp.handleException(ignored);
		}
		finally
		{
		  sellyapp.PresentationModel.WST4ExtendedSearchModel.NotifyObservers = notify;
		  sellyapp.PresentationModel.WST4ExtendedSearchModel.notifyDataHasChanged();
		}

		if (afiSearch != null)
		{
		  string hitMsgKve;

		  // A count of 0 selects the zero-hit key, 1 the singular key and anything else the plural
		  // key. For example, 5 yields the plural text with "{0}" replaced by "5".
		  switch (afiSearch.respFetchCount)
		  {
			case 0:
			  hitMsgKve = "msg_0_hits_in_view_ext_search";
			  break;
			case 1:
			  hitMsgKve = "msg_1_hits_in_view_ext_search";
			  break;
			default:
			  hitMsgKve = "msg_x_hits_in_view_ext_search";
			  break;
		  }
		  // No hits is shown as a warning and any hits as an info message.
		  if (afiSearch.respFetchCount > 0)
		  {
			ObservedTransactionStatus = new TransactionInfoMessage(sellyapp.Resources.getString(hitMsgKve).Replace("{0}", "" + afiSearch.respFetchCount));
		  }
		  else
		  {
			ObservedTransactionStatus = new TransactionWarnMessage(sellyapp.Resources.getString(hitMsgKve).Replace("{0}", "" + afiSearch.respFetchCount), null);
		  }
		}
	  }

	 // ===========================================================================
	  // concrete methods
	  // ===========================================================================
	  protected override EKLSearchModel BaseEKLSelectSearchModel
	  {
		  get
		  {
			// Created once on first read, together with its two consumers, which stay registered
			// for EKLSELECTRefresh events until commit.
			if (this.eklSelectSearchModel == null)
			{
				this.eklSelectSearchModel = new EKLSearchModel(sellyapp, null);
				this._EKLSelect4DedicatedSupplierConsumer = new EKLSelect4DedicatedSupplierConsumer(sellyapp, this.eklSelectSearchModel);
				this._EKLClear4DedicatedSupplierConsumer = new EKLClear4DedicatedSupplierConsumer(sellyapp);
			  sellyapp.PresentationModel.registerServerEventConsumer(this._EKLSelect4DedicatedSupplierConsumer, EVENTS4EKLSELECTRefresh);
			  sellyapp.PresentationModel.registerServerEventConsumer(this._EKLClear4DedicatedSupplierConsumer, EVENTS4EKLSELECTRefresh);
			}
			return this.eklSelectSearchModel;
		  }
	  }

	  // ============================================================
	  public override void OnDataBeanMenuAction(BrarivanDataBeanIf masterBean, BrarivanDataBeanIf childBean, IFoodAppMenueAction _action)
	  {
		try
		{
		  setCurrentDataBeanMenuAction(masterBean, childBean, _action);
		  // The master's article is preferred and the child's is used only when the master has
		  // none.
		  BrarivanArticle master = masterBean != null && masterBean is BrarivanArticle ? (BrarivanArticle) masterBean : null;
		  BrarivanArticle child = childBean != null && childBean is BrarivanArticle ? (BrarivanArticle) childBean : null;
		  WST wst = master != null ? master.WST0 : null;
		  WST wst2 = child != null ? child.WST0 : null;
		  WST wstx = wst != null ? wst : wst2;
		  // A missing article passes a null LIF id. The lkd found here may be null, which the
		  // request below allows for.
		  LIF lif = LIF.instance(wstx != null ? wstx.lifId : null, sellyapp.PresentationModel.ELLSearchModel.List);
		  LKD lkd = lif.getAnyLKD4DML();

		  ServerEventType4FoodAppEnum eventType = ((ServerEventType4FoodApp) _action.Id).enumValue();
		  switch (eventType)
		  {
			  case ServerEventType4FoodAppEnum.EKP_DML:
					MenuActionDescriptor wishedAction = _action.Descriptor;
					if (wishedAction == MenuActionDescriptor.ADD_2_EKL_SELECT_DLG)
					{
					  // The selection model is cleared for the article's LIF with notifications
					  // muted and then notified once before the server request is sent.
					  this.BaseEKLSelectSearchModel.NotifyObservers = false;
					  this.BaseEKLSelectSearchModel.clear(lif);
					  this.BaseEKLSelectSearchModel.NotifyObservers = true;
					  BaseEKLSelectSearchModel.notifyDataHasChanged();
					  // The request carries the LIF id and the optional LKD id and uses the first
					  // refresh event type, which the consumers registered by
					  // BaseEKLSelectSearchModel receive.
					  sellyapp.executeRequest(new DefaultServerEvent(new Property[] {new Property("ENVIRONMENT", "TOGGLE_EKLMODE_MOBILE","MODE_EKL_SELLYPING20"),new Property("EKL", "EKL_SELECT4DEDICATED_LIF", new BigDecimal[]{lif.id, lkd != null ? lkd.id : null})}, EVENTS4EKLSELECTRefresh[0]), true);
					}
				  break;
			  default:
				  break;
		  }
		  // Every action, including the EKL dialog case, is also passed on with the resolved
		  // article, ELL, LIF and LKD.
		  _OnDataBeanMenuAction(masterBean, childBean, _action, this._observedBrarivanArticleModel, wstx, globallySelectedELL, lif, lkd);

		}
		catch (Exception ignored)
		{
		  sellyapp.handleException(ignored);
		}
	  }
	  // =============================================================

	  public override void ObservedPropertyChanged(BrarivanDataBeanIf _source, string property, object value)
	  {
		try
		{
		  BrarivanArticle master = _source != null && _source is BrarivanArticle ? (BrarivanArticle) _source : null;
		  WST wst = master != null ? master.WST0 : null;
		  var lkd = LIF.instance(wst != null ? wst.lifId : null, sellyapp.PresentationModel.ELLSearchModel.List).getAnyLKD4DML();

		  // When the helper reports a change, the item is written back at its own index. Assigning
		  // an ObservableCollection slot raises a replace notification, so bound views redraw that
		  // row.
		  if (this._ObservedPropertyChanged((WST) _source, property, value, lkd))
		  {
			if (this._observedBrarivanArticleModel != null)
			{
			  if (this._observedBrarivanArticleModel.Contains((WST) _source))
			  {
				this._observedBrarivanArticleModel[this._observedBrarivanArticleModel.IndexOf((WST) _source)] = (WST) _source;
			  }
			}
		  }
		}
		catch (Exception e)
		{
		  sellyapp.handleException(e);
		}

	  }


	  // ====================================================================
	  public override J2CList<IFoodAppMenueAction> getDataBeanMenuActions(BrarivanDataBeanIf _source, DataBeanMenuActionEvent eventsource)
	  {
		// Returns null for a missing source or one without an article, and for any event other
		// than a left swipe.
		if (_source == null)
		{
		  return null;
		}

		if (((BrarivanArticle)_source).WST0 == null)
		{
		  return null;
		}
		J2CVector<IFoodAppMenueAction> listOfActions = null;
		if (eventsource == DataBeanMenuActionEvent.LEFT_CELL_SWIPED)
		{
		  listOfActions = LEFT_CELL_SWIPED_ACTIONS;
		}

		return listOfActions;
	  }
	}

}
