/*
 * Drives the extended article search on the tablet article-edit screen by binding three shared
 * filter models (ELL, LRZ, WGR) from the app's presentation model and forwarding article results
 * and selection to a lazily created WSTViewDetails4ExtendedSearchTransaction. Setting an ELL, LRZ
 * or WGR selection property routes to an onItemSelected overload. That overload stores the choice
 * and, when the presentation model holds a current search, resets the helper, clears dependent
 * selections and starts a new search from the current one. The inherited search model is replaced
 * by a dummy. commit and rollback both roll back the helper, dismiss the shared filter view models
 * and drop the filtered model, so the next access builds a fresh helper.
 */
namespace com.selriro.brarivan.cloud.transactions
{

	using System.Collections.ObjectModel;
	using LIF = com.selriro.brarivan.cloud.beans.LIF;
	using LKD = com.selriro.brarivan.cloud.beans.LKD;
	using LRZ = com.selriro.brarivan.cloud.beans.LRZ;
	using LST = com.selriro.brarivan.cloud.beans.LST;
	using WGR = com.selriro.brarivan.cloud.beans.WGR;
	using WST = com.selriro.brarivan.cloud.beans.WST;
	using WST7FISearch = com.selriro.brarivan.cloud.beans.WST7FISearch;
	using FoodApp = com.selriro.brarivan.cloud.app.FoodApp;
	using ELLSearchModel = com.selriro.brarivan.cloud.lists.ELLSearchModel;
	using com.selriro.brarivan.cloud.lists;
	using LRZSearchModel = com.selriro.brarivan.cloud.lists.LRZSearchModel;
	using WGRSearchModel = com.selriro.brarivan.cloud.lists.WGRSearchModel;
	using FoodAppUtils = com.selriro.brarivan.cloud.model.FoodAppUtils;
	using DefaultServerEvent = com.selriro.brarivan.app.transfer.DefaultServerEvent;
	using com.selriro.brarivan.j2pcl.util;

	using BigDecimal = com.selriro.brarivan.j2pcl.math.BigDecimal;

	/// <summary>
	/// This is the selected WGR details transaction for the WSTArticleView2 (tablet brarivan article edit / create screen)
	/// However this transaction implementation does not have a search model for WGRs, helpful for extended search as 
	/// the parent transaction (see constructor) has already done a WGR search and the result is reused here.
	/// <pre>
	/// Coding Scheme (f is final, number is visibility 0-3, see harmonization scripts):
	/// (1) transaction model fi {0|1|3} name
	/// (2) data object (bean)    fi {0|1|3} name
	/// (3) lists f {0|1|3} name ;
	///     (name: Name if set,
	///     otherwise fi name of data object (toString))
	///     (name: fi ServerOp, Search Op)
	/// (4) attribute / column name is the same as the data object attribute / column name
	/// </pre>
	/// </summary>

	public class WSTDetails4ExtendedSearchTransaction : WST4WGRDetailsTransaction<WGR, LST, WST>, System.ComponentModel.INotifyPropertyChanged
	{

	  private const string LOGTAG = "WSTDetails4ExtendedSearchTransaction";

	  /// <summary>
	  /// Raised only through OnPropertyChanged, mostly by synchronizeGUI after a filter choice.
	  /// </summary>
	  public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

	  // conditions in DB
	  // k_cfg_id = 85;
	  // k_cfg_val = use DVL for filtering
	  private bool ellRestriction = true;

	  /// <summary>
	  /// Created on the first call to getViewDetailsTransaction and released, after a rollback, by
	  /// both commit and rollback; all article results and article selection go through it.
	  /// </summary>
	  private WSTViewDetails4ExtendedSearchTransaction viewDetailsTransaction;
	  /// <summary>
	  /// Built lazily by the SearchModel getter and cleared by commit and rollback.
	  /// </summary>
	  private com.selriro.brarivan.cloud.lists.SearchModelIf<WGR, LST> dummySearchModel;

	  /// <summary>
	  /// ELL chosen on the parent screen. It is passed to the helper and, on an LRZ choice, sent as
	  /// its id alongside the other ELLs while ellRestriction holds.
	  /// </summary>
	  private readonly LIF globallySelectedELL;

	  /// <summary>
	  /// Passed unchanged to the helper's constructor.
	  /// </summary>
	  private readonly string parentActivity;

	  /// <summary>
	  /// Only stores the two extra arguments. The helper is not created here, so the first read of
	  /// an article property or a filter choice creates it.
	  /// </summary>
	  public WSTDetails4ExtendedSearchTransaction(FoodApp sellyapp, WGR aselected, System.Type caller, string title, LIF selectedELL,string parentActivity) : base(sellyapp, TransactionType4FoodApp.WSTDETAILS4EXTSEARCH_TRANSACTION, aselected, caller, title)
	  {
		this.globallySelectedELL = selectedELL;
		this.parentActivity = parentActivity;
	  }

	  /// <summary>
	  /// Dummy search model will be returned. After the creation of the parent transaction ACTIVITY WSTARTICLE2
	  /// already executed the WGR search, the <code>WSTDetails4ExtendedSearchTransaction</code> contains its own 
	  /// WGR search context, which is not used in this case because using the one of the parent activity / transaction
	  /// enables to share the B_WGR filtered list.
	  /// 
	  /// Note: Should a dedicated WGR search context needed, the best way would be to create a separate parent activity and transaction
	  /// </summary>
	  /// <returns> a dummy which should never be used by the GUI code </returns>
	  protected internal override com.selriro.brarivan.cloud.lists.SearchModelIf<WGR, LST> SearchModel
	  {
		  // The same instance is returned on every read until commit or rollback clear the field.
		  get
		  {
			if (dummySearchModel == null)
			{
				dummySearchModel = new DummySearchModel(sellyapp, null);
			}
			return dummySearchModel;
		  }
	  }


	  /// <summary>
	  /// Returns a fresh WGRSearchModel with no data bean context; commit and rollback rely on
	  /// filteredModel being a WGRSearchModel when they dismiss its view model.
	  /// </summary>
	  protected internal override com.selriro.brarivan.cloud.lists.SearchModelIf<WGR, LST> createAndFillFilteredModel()
	  {
		return new WGRSearchModel(sellyapp, null);
	  }

	  /// <summary>
	  /// Both guards must pass before the filtered model is told to notify and the GUI properties
	  /// are re-raised. This class's SearchModelObserver getter returns false, so here the method
	  /// returns at the second guard.
	  /// </summary>
	  public override void notifyDataSetChanged(com.selriro.brarivan.j2pcl.util.J2CList<WGR> observedList)
	  {
		if (filteredModel == null)
		{
		  return;
		}
		if (!SearchModelObserver)
		{
		  return;
		}

		try
		{
		}
		finally
		{
		  // These steps sit in finally, so they run even if the try body throws.
		  filteredModel.NotifyObservers = true;
		  filteredModel.notifyDataHasChanged();
		  synchronizeGUI();
		}
	  }


	  /// <summary>
	  /// Base commit runs first, then the helper is rolled back rather than committed. The shared
	  /// ELL, LRZ and WGR view models are dismissed only when a filtered model exists.
	  /// </summary>
	  public override void commit()
	  {
		base.commit();
		if (viewDetailsTransaction != null)
		{
		  viewDetailsTransaction.rollback();
		  viewDetailsTransaction = null;
		}
		if (filteredModel != null)
		{
		  // These three models come from sellyapp.PresentationModel, not from this instance.
		  ELLSearchModel.dismissObservableViewModel();
		  LRZSearchModel.dismissObservableViewModel();
		  WGRSearchModel.dismissObservableViewModel();
		  // Unregistering before the field is nulled stops the discarded model from calling back
		  // into this transaction.
		  filteredModel.unregisterObserver(this);
		  (filteredModel as WGRSearchModel).dismissObservableViewModel();
		  filteredModel = null;
		}
		// The next SearchModel read builds a new dummy.
		dummySearchModel = null;
	  }


	  /// <summary>
	  /// Performs the same cleanup as commit after base.rollback; the two differ only in the base
	  /// call.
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
		  ELLSearchModel.dismissObservableViewModel();
		  LRZSearchModel.dismissObservableViewModel();
		  WGRSearchModel.dismissObservableViewModel();
		  filteredModel.unregisterObserver(this);
		  (filteredModel as WGRSearchModel).dismissObservableViewModel();
		  filteredModel = null;
		}
		dummySearchModel = null;
	  }

	  private void executeRequest(DefaultServerEvent sevent)
	  {

		try
		{
		}
		catch (System.Exception @object)
		{
		  sellyapp.handleException(@object);
		}
	  }

	  /// <summary>
	  /// Returns false, so notifyDataSetChanged in this class stops at its second guard.
	  /// </summary>
	  protected internal override bool SearchModelObserver
	  {
		  get
		  {
			  return false;
		  }
	  }

	  /// <summary>
	  /// Ignored when there is no filtered model or bean is null. Otherwise it only sets Selected
	  /// on filteredModel, and unlike the ObservedWGRSelected setter it starts no search.
	  /// </summary>
	  public virtual void executeSelection(WGR bean)
	  {
		if (filteredModel == null)
		{
		  return;
		}
		if (bean == null)
		{
		  return;
		}

		// we set Selected here as WGRExtendedSearchFragment
		// sets what the user sees in the WSTArticle2Extended ; should
		// be ok - since it observes deeper in the chain
		filteredModel.Selected = bean;
		try
		{
		}
		catch (System.Exception others)
		{
		  sellyapp.handleException(others);
		}
		finally
		{
		}
	  }

	  /// <summary>
	  /// Re-raises the selection and visibility properties for ELL, LRZ and WGR so bindings reread
	  /// them from the shared models after a selection has been cleared or the data has changed.
	  /// </summary>
	  private void synchronizeGUI()
	  {
		{
		  OnPropertyChanged("ObservedELLSelected");
		  OnPropertyChanged("ObservedELLVisible");
		  OnPropertyChanged("ObservedLRZSelected");
		  OnPropertyChanged("ObservedLRZVisible");
		  OnPropertyChanged("ObservedWGRSelected");
		}
	  }

	  /// <summary>
	  /// Lazily creates the helper with null selection, caller and title, passing the globally
	  /// selected ELL and parentActivity. The same instance is reused until commit or rollback
	  /// releases it.
	  /// </summary>
	  public WSTViewDetails4ExtendedSearchTransaction getViewDetailsTransaction()
	  {
		if (viewDetailsTransaction == null)
		{
		  viewDetailsTransaction = new WSTViewDetails4ExtendedSearchTransaction(sellyapp, null, null, null, globallySelectedELL, parentActivity);
		}
		return viewDetailsTransaction;
	  }

	  /// <summary>
	  /// Delegates to the helper, creating it on the first read.
	  /// </summary>
	  public override ObservableCollection<WST> ObservedBrarivanArticleSearchModel
	  {
		  get
		  {
			return getViewDetailsTransaction().ObservedBrarivanArticleSearchModel;
		  }
	  }

	  /// <summary>
	  /// Both read and write go to the helper, so the article selection lives there and not in this
	  /// transaction.
	  /// </summary>
	  public override WST ObservedBrarivanArticleSelected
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

	  /// <summary>
	  /// Public so the view can raise any property name; nothing fires when there are no
	  /// subscribers.
	  /// </summary>
	  public void OnPropertyChanged(string propertyName)
	  {
		if (PropertyChanged != null)
		{
		  PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
		}
	  }

	  /// <summary>
	  /// Unlike the property getters, this does not create the helper, so it returns false until
	  /// something else has created it.
	  /// </summary>
	  public virtual bool doPerformSearch(string asearch, bool extendedSearch, int hkft, WST7FISearch fisearch)
	  {
		return viewDetailsTransaction != null && viewDetailsTransaction.doPerformSearch(asearch, extendedSearch, hkft, fisearch);
	  }

	  /// <summary>
	  /// Reads as an empty string and ignores writes.
	  /// </summary>
	  public string ObservedArtSearch
	  {
		  get
		  {
			  return "";
		  }
		  set
		  {
		  }
	  }

	  /// <summary>
	  /// Reads the shared ELL model; a write goes to onItemSelected(LIF), which may start a new
	  /// search.
	  /// </summary>
	  public override LIF ObservedELLSelected
	  {
		  get
		  {
			return ELLSearchModel.Selected;
		  }
		  set
		  {
			onItemSelected(value);
		  }
	  }


	  public ObservableCollection<LIF> ObservedELLSearchModel
	  {
		  get
		  {
			return ELLSearchModel.ObservableViewModel;
		  }
	  }

	  /// <summary>
	  /// Fetched from the presentation model on every access, so the selection outlives this
	  /// transaction.
	  /// </summary>
	  public virtual ELLSearchModel ELLSearchModel
	  {
		  get
		  {
			return sellyapp.PresentationModel.LIF4ExtendedSearchModel;
		  }
	  }


	  public bool ObservedELLVisible
	  {
		  get
		  {
			return ObservedELLSearchModel.Count > 0;
		  }
		  set
		  {
		  }
	  }


	  /// <summary>
	  /// Returns null and ignores writes.
	  /// </summary>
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
	  /// A write goes to onItemSelected(LRZ), which clears the ELL and WGR selections.
	  /// </summary>
	  public LRZ ObservedLRZSelected
	  {
		  get
		  {
			return LRZSearchModel.Selected;
		  }
		  set
		  {
			onItemSelected(value);
		  }
	  }


	  public ObservableCollection<LRZ> ObservedLRZSearchModel
	  {
		  get
		  {
			return LRZSearchModel.ObservableViewModel;
		  }
	  }

	  public virtual LRZSearchModel LRZSearchModel
	  {
		  get
		  {
			return sellyapp.PresentationModel.LRZ4ExtendedSearchModel;
		  }
	  }


	  public bool ObservedLRZVisible
	  {
		  get
		  {
			return ObservedLRZSearchModel.Count > 0;
		  }
		  set
		  {
		  }
	  }

	  /// <summary>
	  /// A write goes to onItemSelected(WGR), which keeps the ELL and LRZ selections.
	  /// </summary>
	  public WGR ObservedWGRSelected
	  {
		  get
		  {
			return WGRSearchModel.Selected;
		  }
		  set
		  {
			onItemSelected(value);
		  }
	  }


	  public ObservableCollection<WGR> ObservedWGRSearchModel
	  {
		  get
		  {
			return WGRSearchModel.ObservableViewModel;
		  }
	  }

	  public virtual WGRSearchModel WGRSearchModel
	  {
		  get
		  {
			return sellyapp.PresentationModel.WGR4ExtendedSearchModel;
		  }
	  }

	  /// <summary>
	  /// Skips null and the already selected ELL, so rebinding the same value starts no search. The
	  /// ELL is stored even when there is no current search; the reset and new search happen only
	  /// if CurrentWST7FISearch is set.
	  /// </summary>
	  private void onItemSelected(LIF aell)
	  {
		try
		{
		  if (aell == null)
		  {
			return;
		  }
		  if (aell.Equals(ELLSearchModel.Selected))
		  {
			return;
		  }
		  // dont fire
		  ELLSearchModel.Selected = aell;
		  {
			if (sellyapp.PresentationModel.CurrentWST7FISearch != null)
			{
			  // The helper is notified and its filters and extended search are reset before the
			  // new search, so the new search is not combined with old filters.
			  getViewDetailsTransaction().OnPropertyChanged("onDoPerformWST7Search");
			  getViewDetailsTransaction().resetFilters();
			  getViewDetailsTransaction().resetExtendedSearch();
			  // A WGR picked earlier is dropped. The LRZ selection and the current lrzids are kept
			  // and passed below with the new ELL id as a plain string.
			  WGRSearchModel.Selected = null;
			  synchronizeGUI();
			  getViewDetailsTransaction().doPerformWST7Search(sellyapp.PresentationModel.CurrentWST7FISearch.search, true, new WST7FISearch(BigDecimal.valueOf(FoodAppUtils.nextUniqueID()), aell.id.toPlainString(), sellyapp.PresentationModel.CurrentWST7FISearch.lrzids, null, null, sellyapp.PresentationModel.CurrentWST7FISearch.wstid, null, null, sellyapp.PresentationModel.CurrentWST7FISearch.search, 100));
			}
		  }
		}
		catch (System.Exception e)
		{
		  sellyapp.handleException(e);
		}
	  }

	  /// <summary>
	  /// Skips null and the already selected LRZ. The new search uses alrz.getConnectedLRZIds()
	  /// instead of the current lrzids, sends no ELL id string but the globally selected ELL's id,
	  /// and clears both the ELL and WGR selections.
	  /// </summary>
	  private void onItemSelected(LRZ alrz)
	  {
		try
		{
		  if (alrz == null)
		  {
			return;
		  }
		  if (alrz.Equals(LRZSearchModel.Selected))
		  {
			return;
		  }
		  // dont fire
		  LRZSearchModel.Selected = alrz;
			if (sellyapp.PresentationModel.CurrentWST7FISearch != null)
			{
			  getViewDetailsTransaction().OnPropertyChanged("onDoPerformWST7Search");
			  getViewDetailsTransaction().resetFilters();
			  getViewDetailsTransaction().resetExtendedSearch();
			  ELLSearchModel.Selected = null;
			  WGRSearchModel.Selected = null;
			  synchronizeGUI();
			  // The ELL list comes from sellyapp.PresentationModel.ELLSearchModel, not
			  // LIF4ExtendedSearchModel, minus the globally selected ELL; after
			  // disableELLRestriction it is null.
			  getViewDetailsTransaction().doPerformWST7Search(sellyapp.PresentationModel.CurrentWST7FISearch.search, true, new WST7FISearch(BigDecimal.valueOf(FoodAppUtils.nextUniqueID()), null, alrz.getConnectedLRZIds(), null, null, sellyapp.PresentationModel.CurrentWST7FISearch.wstid, globallySelectedELL != null ? globallySelectedELL.id : null, ellRestriction ? FoodAppUtils.getELLsWithoutSelected(sellyapp.PresentationModel.ELLSearchModel, globallySelectedELL) : null, sellyapp.PresentationModel.CurrentWST7FISearch.search, 100));
			}
		}
		catch (System.Exception e)
		{
		  sellyapp.handleException(e);
		}
	  }

	  /// <summary>
	  /// Skips null and the already selected WGR. It keeps the ELL and LRZ selections and carries
	  /// the current lifids and lrzids into the new search, adding the WGR id. Unlike the other two
	  /// overloads, it does not call synchronizeGUI.
	  /// </summary>
	  private void onItemSelected(WGR awgr)
	  {
		try
		{
		  if (awgr == null)
		  {
			return;
		  }
		  if (awgr.Equals(WGRSearchModel.Selected))
		  {
			return;
		  }
		  // dont fire
		  WGRSearchModel.Selected = awgr;
			if (sellyapp.PresentationModel.CurrentWST7FISearch != null)
			{
			  getViewDetailsTransaction().OnPropertyChanged("onDoPerformWST7Search");
			  getViewDetailsTransaction().resetFilters();
			  getViewDetailsTransaction().resetExtendedSearch();
			  getViewDetailsTransaction().doPerformWST7Search(sellyapp.PresentationModel.CurrentWST7FISearch.search, true, new WST7FISearch(BigDecimal.valueOf(FoodAppUtils.nextUniqueID()), sellyapp.PresentationModel.CurrentWST7FISearch.lifids, sellyapp.PresentationModel.CurrentWST7FISearch.lrzids, awgr.id.toPlainString(), null, sellyapp.PresentationModel.CurrentWST7FISearch.wstid, null, null, sellyapp.PresentationModel.CurrentWST7FISearch.search, 100));
			}
		}
		catch (System.Exception e)
		{
		  sellyapp.handleException(e);
		}
	  }

	  /// <summary>
	  /// A plain DefaultSearchModel with no extra behaviour, built with a null data bean context.
	  /// </summary>
	  private sealed class DummySearchModel : com.selriro.brarivan.cloud.lists.DefaultSearchModel<WGR, LST>
	  {
		  public DummySearchModel(FoodApp sellyapp, com.selriro.brarivan.cloud.beans.IBrarivanDataBeanContext _dataBeanContext) : base(sellyapp, _dataBeanContext)
		  {
		  }

	  }

	  /// <summary>
	  /// When entering extended search in tablet mode, the default ist to have ELLIF restriction (consistent with k_cfg_id = 85 ) - however this may be undesirable
	  /// in certain cases. Use this method to disable.
	  /// 
	  /// (This is used by ModifyListViewArticleTuple to connect brarivan articles to BS_B_WGR)
	  /// </summary>
	  public void disableELLRestriction()
	  {
		// The helper gets the same call and is created if needed. This instance's flag then makes
		// onItemSelected(LRZ) pass null instead of the other-ELL list.
		getViewDetailsTransaction().disableELLRestriction();
		ellRestriction = false;
	  }
	}


}
