/*
 * Drives a screen where a LIF, an LKD under it and an EKL are chosen, each through its own search
 * model, while the EKP article positions are handed to a lazily created
 * WST7ViewDetails4EKPTransaction. The constructor copies the shared LIF list into a private
 * ellModel and fills lkdModel from the LKDs of the presentation model's ELL4EKLSearchModel;
 * createAndFillFilteredModel builds the EKL list filtered to that LIF and LKD. A selection from
 * the view goes through an onItemSelected overload, which updates the local model and preferences,
 * then either lets doSynchronizeServer send the whole selection or sends a narrower server event
 * through executeRequest. An EKL_DML server event sets a flag so the next notifyDataSetChanged
 * rebuilds the filtered EKL list and raises PropertyChanged for the bound properties. Only commit
 * and rollback undo the listener and observer registrations.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using com.selriro.brarivan.j2pcl.util;
using com.selriro.brarivan.app.transfer;

using com.selriro.brarivan.cloud.lists;
using com.selriro.brarivan.cloud.model;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.app;
using weldedex.brarivan.transfer;

namespace com.selriro.brarivan.cloud.transactions
{

	/// <summary>
	/// Registers itself for EKL_DML server events in the constructor; that registration and the
	/// observer on filteredModel are removed only in commit and rollback.
	/// </summary>
	public class EKP4EKLDetails4EKLTransaction : WST4WGRDetailsTransaction<EKL, LIF, EKP>, INotifyPropertyChanged, ServerEventListener
	{


		/// <summary>
		/// Created on the first call to getViewDetailsTransaction with the EKP search model's
		/// selection at that moment; committed or rolled back and set to null together with this
		/// transaction.
		/// </summary>
		private WST7ViewDetails4EKPTransaction viewDetailsTransaction;
		private const string LOGTAG = "EKP4EKLDetails4EKLTransaction";

		//Pseudo-Models to select IF & LKD
		private readonly ELLSearchModel ellModel;
		/// <summary>
		/// Private LIF and LKD lists built in the constructor, separate objects from the
		/// presentation model's search models, so setting their selection here does not change the
		/// shared ones.
		/// </summary>
		private readonly LKDSearchModel lkdModel;

		//10.11.2015 #9753 Support Form
		private bool forceNextFilterUpdate;

		/// <summary>
		/// Handed unchanged to the details transaction when it is created.
		/// </summary>
		private readonly bool isbspmeedit;

	/// <summary>
	/// Raised only through OnPropertyChanged, mostly from synchronizeGUI after the EKL list is
	/// rebuilt.
	/// </summary>
	public event PropertyChangedEventHandler PropertyChanged;

		 /// <summary>
		 /// Order matters: ellModel is filled first, and lkdModel only from ELL4EKLSearchModel's
		 /// LKDs, so when that LIF is null the LKD list stays empty and no LKD is selected.
		 /// </summary>
		 public EKP4EKLDetails4EKLTransaction(FoodApp sellyapp, EKL aselected, Type caller, string title, bool isbspmeedit) : base(sellyapp, TransactionType4FoodApp.EKP4EKLDETAILS4EKL_TRANSACTION, aselected, caller, title)
		 {
			 this.isbspmeedit = isbspmeedit;

			//Pseudo-Models to select IF & LKD
			this.ellModel = new ELLSearchModel(sellyapp, null);
			this.lkdModel = new LKDSearchModel(sellyapp, null);

			//all updates of EKL should update the views
			sellyapp.PresentationModel.registerServerEventListener(ServerEventType4FoodAppConst.EKL_DML, this);

			//Sync the search model up
			ELLSearchModel ellSearchModel = sellyapp.PresentationModel.ELLSearchModel;
			// Passes ELL4EKLSearchModel as the selection next to the shared list and parent; if
			// that leaves nothing selected, the first LIF is taken so a non-empty list never
			// starts without a selection.
			this.ellModel.addAll(ellSearchModel.List, sellyapp.PresentationModel.ELL4EKLSearchModel, ellSearchModel.Parent);
			//Anything will do.
			if (this.ellModel.Selected == null && !this.ellModel.Empty)
			{
				this.ellModel.Selected = this.ellModel.getItem(0);
			}

			LIF diffEll = sellyapp.PresentationModel.ELL4EKLSearchModel;
			// A missing LIF or LKD array becomes an empty array, so addAll always receives an
			// array.
			LKD[] lkds = (diffEll != null && diffEll.LKDs != null ? diffEll.LKDs : new LKD[0]);
			this.lkdModel.addAll(lkds, null, diffEll);
			if (this.lkdModel.Selected == null && !this.lkdModel.Empty)
			{
				// The list can be non-empty only when diffEll and its LKDs exist, so diffEll is
				// non-null here; the selection still stays null if CurrentlySelectedLKD is null.
				this.lkdModel.Selected = diffEll.CurrentlySelectedLKD;
			}
		 }

	/// <summary>
	/// The unfiltered EKL list lives in the presentation model; this transaction shows a filtered
	/// copy held in filteredModel.
	/// </summary>
	protected internal override SearchModelIf<EKL, LIF> SearchModel
	{
		get
		{
			return sellyapp.PresentationModel.EKLSearchModel;
		}
	}

	/// <summary>
	/// Forces the ellModel selection to ELL4EKLSearchModel first, so the equality check below
	/// passes whenever that LIF is non-null and the model is filled; with a null LIF the new model
	/// is only cleared.
	/// </summary>
	protected internal override SearchModelIf<EKL, LIF> createAndFillFilteredModel()
	{
		EKLSearchModel4LKD model = new EKLSearchModel4LKD(sellyapp, null);
		this.ellModel.Selected = sellyapp.PresentationModel.ELL4EKLSearchModel;
		model.clear(this.ellModel.Selected);
		model.CurrentLKD = this.lkdModel.Selected;
		LIF ell = this.ellModel.Selected;
		//NOTIFY initial fill
		if (ell != null && ell.Equals(sellyapp.PresentationModel.ELL4EKLSearchModel))
		{

			fillFilteredModel(model, new BeanTransporterAnonymousInnerClassHelper(this));
		}
		return model;
	}

	/// <summary>
	/// Copies every EKL from source to dest except FoodAppConstant.EKL0Dyn4DiffList, so that entry
	/// never appears in the filtered list.
	/// </summary>
	private class BeanTransporterAnonymousInnerClassHelper : BeanTransporter<EKL>
	{
		private readonly EKP4EKLDetails4EKLTransaction outerInstance;

		public BeanTransporterAnonymousInnerClassHelper(EKP4EKLDetails4EKLTransaction outerInstance)
		{
			this.outerInstance = outerInstance;
		}

		public virtual void getFilteredList(J2CList<EKL> source, J2CList<EKL> dest)
		{
			foreach (EKL ekl in source)
			{
				if (!FoodAppConstant.EKL0Dyn4DiffList.Equals(ekl))
				{
					dest.add(ekl);
				}
			}
		}
	}

	/// <summary>
	/// Returns false without changes when lkdModel's parent already equals the selected LIF.
	/// Otherwise it clears lkdModel with the selected LIF as parent, refills it only if that LIF
	/// equals ELL4EKLSearchModel, and returns true, which notifyDataSetChanged treats as a reason
	/// to refilter. Example: the parent is A and the user picks B while the presentation model
	/// already points at B, so lkdModel gets B's LKDs and true is returned.
	/// </summary>
	private bool updateLKDModel()
	{
		if (this.lkdModel.Parent != null && this.lkdModel.Parent.Equals(this.ellModel.Selected))
		{
			return false;
		}
		LIF diffEll;
		try
		{
			diffEll = sellyapp.PresentationModel.ELL4EKLSearchModel;
			LKD[] lkds = (diffEll != null && diffEll.LKDs != null ? diffEll.LKDs : new LKD[0]);
			// Observers are muted during clear and refill so the view gets a single change
			// notification, sent in finally even if filling throws.
			this.lkdModel.NotifyObservers = false;
			this.lkdModel.clear(this.ellModel.Selected);
			LIF ell = this.ellModel.Selected;
			//NOTIFY initial fill
			if (ell != null && ell.Equals(diffEll))
			{
				this.lkdModel.addAll(lkds, null, diffEll);
				if (this.lkdModel.Selected == null && !this.lkdModel.Empty)
				{
					this.lkdModel.Selected = diffEll.CurrentlySelectedLKD;
				}
			}
		}
		finally
		{
			this.lkdModel.NotifyObservers = true;
			this.lkdModel.notifyDataHasChanged();
		}
		return true;
	}


	/// <summary>
	/// Runs when the observed EKL list changes. The forced-refilter flag is read and reset at once,
	/// so one EKL_DML event causes exactly one rebuild.
	/// </summary>
	public override void notifyDataSetChanged(J2CList<EKL> observedList)
	{
		if (this.filteredModel == null)
		{
			return;
		}
		//10.11.2015 #9753 Support Form
		bool mustRefilter = this.forceNextFilterUpdate;
		this.forceNextFilterUpdate = false;
		EKLSearchModel4LKD model = (EKLSearchModel4LKD) this.filteredModel;
		// updateLKDModel runs on every call, even when a refilter is already forced, so the LKD
		// list always follows the LIF selection.
		mustRefilter |= this.updateLKDModel();
		// Skips the rebuild only when the filtered model's LKD matches the selected LKD (both null
		// counts as a match), no refilter is forced and the filtered model's parent is the
		// selected LIF.
		if ((model.CurrentLKD == null && this.lkdModel.Selected == null || model.CurrentLKD != null && model.CurrentLKD.Equals(this.lkdModel.Selected)) && !mustRefilter && this.filteredModel.Parent != null && this.filteredModel.Parent.Equals(this.ellModel.Selected))
		{
			return;
		}
		try
		{
			this.filteredModel.NotifyObservers = false;
			model.clear(this.ellModel.Selected);
			model.CurrentLKD = this.lkdModel.Selected;
			LIF ell = this.ellModel.Selected;
			//NOTIFY initial fill
			if (ell != null && ell.Equals(sellyapp.PresentationModel.ELL4EKLSearchModel))
			{

				fillFilteredModel(this.filteredModel, new BeanTransporterAnonymousInnerClassHelper(this));

			}
		}
		finally
		{
			this.filteredModel.NotifyObservers = true;
			this.filteredModel.notifyDataHasChanged();
		 // Runs after observers are re-enabled, so bound properties are read against the rebuilt
		 // list.
		 synchronizeGUI();
		}
	}

	/// <summary>
	/// Commits the base first, then the details transaction, then detaches from filteredModel and
	/// the EKL_DML listener; rollback follows the same order. Afterwards filteredModel is null, so
	/// executeSelection and doSynchronizeServer return at once.
	/// </summary>
	public override void commit()
	{
		base.commit();
		if (this.viewDetailsTransaction != null)
		{
			this.viewDetailsTransaction.commit();
			this.viewDetailsTransaction = null;
		}
		if (this.filteredModel != null)
		{
			this.filteredModel.unregisterObserver(this);
			((EKLSearchModel4LKD)this.filteredModel).dismissObservableViewModel();
			this.filteredModel = null;
		}
		sellyapp.PresentationModel.removeServerEventListener(ServerEventType4FoodAppConst.EKL_DML, this);
	}

	public override void rollback()
	{
		base.rollback();
		if (this.viewDetailsTransaction != null)
		{
			this.viewDetailsTransaction.rollback();
			this.viewDetailsTransaction = null;
		}
		if (this.filteredModel != null)
		{
			this.filteredModel.unregisterObserver(this);
			((EKLSearchModel4LKD)this.filteredModel).dismissObservableViewModel();
			this.filteredModel = null;
		}
		sellyapp.PresentationModel.removeServerEventListener(ServerEventType4FoodAppConst.EKL_DML, this);
	}

	/// <summary>
	/// Clears the EKP positions and resets the details filters before sending, so positions from
	/// the previous selection are not shown while the reply is pending. Only executeSelection
	/// passes false and keeps the article search text. Exceptions go to handleException and are not
	/// rethrown.
	/// </summary>
	private void executeRequest(DefaultServerEvent sevent, bool clearSearchToo)
	{
		try
		{
			if (clearSearchToo && this.viewDetailsTransaction != null)
			{
				this.viewDetailsTransaction.ObservedArtSearch = null;
			}
			sellyapp.PresentationModel.EKPSearchModel.clear(false);
			sellyapp.PresentationModel.EKPSearchModel.notifyDataHasChanged();
			if (this.viewDetailsTransaction != null)
			{
				this.viewDetailsTransaction.resetFilters();
			}
			//09.10.2015 #9663 Now that we submit everything in one request, we must take care of clearing any still pending EKP request
			sellyapp.executeRequest(sevent);
		}
		catch (Exception x)
		{
			sellyapp.handleException(x);
		}
	}

	protected internal override bool SearchModelObserver
	{
		get
		{
			return true;
		}
	}

	public virtual ELLSearchModel ELLSearchModel
	{
		get
		{
			return this.ellModel;
		}
	}

	public virtual LKDSearchModel LKDSearchModel
	{
		get
		{
			return this.lkdModel;
		}
	}

	/// <summary>
	/// Stores the EKL selection and a history entry keyed by the selected LIF and LKD before any
	/// request. If doSynchronizeServer sends the full selection, nothing more is sent; otherwise
	/// only the EKL goes to the server and the shared EKL search model takes the same selection.
	/// </summary>
	public virtual void executeSelection(EKL bean)
	{
		//No filtered model
		if (this.filteredModel == null)
		{
			return;
		}
		if (bean == null)
		{
			return;
		}

		//remote synchronization
		this.filteredModel.Selected = bean;
		//Store this to the history, now that we are sure we are expecting changes
		sellyapp.PresentationModel.putEKLHistoryItem(this.ellModel.Selected, this.lkdModel.Selected, bean);
		if (this.doSynchronizeServer())
		{
			return;
		}

		sellyapp.PresentationModel.enableEKP4EKLConsumer();

		this.SearchModel.Selected = this.filteredModel.Selected;

							 //03.07.2015 if we change EKL we have to submit IF/LKD too
						 //29.09.2015 #9637: Switching EKL changes Ax
		DefaultServerEvent sevent = new DefaultServerEvent(new Property[] {new Property("ENVIRONMENT", "TOGGLE_EKLMODE_MOBILE", "MODE_EKL_SELLYPING20"), new Property("EKL", "SET_EKL_BY_ID", bean.id), new Property("EKL", "SET_LETZTE_BEARBEITETE_EKL", null)}, ServerEventType4FoodAppConst.EKL_SELECTED_FROMEKP4EKLDETAILS);
		try
		{
			this.executeRequest(sevent, false);
		}
		catch (Exception x)
		{
			 sellyapp.handleException(x);
		}
	}

	/*
	 * 03.07.2015 before retrieving art items in a wgr context, apply the current EKL selection to server first
	 * 
	 * #23 + art -> art + EKL/IF/LKD to this map
	 * #24 + EKL -> #23 + EKL/IF/LKD to this map
	 * 
	 * @return true if a server synchronization was initialized, false if not (because the selection is already in sync or no selection is present at all)
	 */
	public virtual bool doSynchronizeServer()
	{
		//No filtered model
		if (this.filteredModel == null)
		{
			return false;
		}
		// Nothing is sent unless the presentation model reports that an EKL refresh is required.
		if (!sellyapp.PresentationModel.EKLRefreshRequired)
		{
			return false;
		}

		LIF aell = this.ellModel.Selected;
		LKD alkd = this.lkdModel.Selected;
		EKL aekl = this.filteredModel.Selected;

		// The capacity of 6 * 2 = 12 only presizes the vector; at most five properties are added.
		// Each part goes out only when selected, so with no LIF, LKD or EKL only the mode property
		// is sent and the method still returns true.
		J2CVector<Property> props = new J2CVector<Property>(6 * 2);
		props.Add(new Property("ENVIRONMENT", "TOGGLE_EKLMODE_MOBILE", "MODE_EKL_SELLYPING20"));
		if (aell != null)
		{
			props.Add(new Property("SUPPLIER", "SET_SUPPLIER_BY_ID", aell.id));
		}
		if (alkd != null)
		{
			props.Add(new Property("CUSTOMER_SELLYORDER", "SET_CUNO_BY_ID", alkd.id));
		}
		if (aekl != null)
		{
			props.Add(new Property("EKL", "SET_EKL_BY_ID", aekl.id));
			props.Add(new Property("EKL", "SET_LETZTE_BEARBEITETE_EKL", null));
		}

		sellyapp.PresentationModel.enableEKP4EKLConsumer();

		// Sent with clearSearchToo set, so the article search text is dropped as well.
		DefaultServerEvent sevent = new DefaultServerEvent(props.ToArray(), ServerEventType4FoodAppConst.EKL_SYNCHRONIZE_FROMEKP4EKLDETAILS);
		try
		{
			this.executeRequest(sevent, true);
		}
		catch (Exception x)
		{
			 sellyapp.handleException(x);
		}
		return true;
	}

	public virtual EKLSearchModel4LKD EKLSearchModel4LKD
	{
		get
		{
			return (EKLSearchModel4LKD)this.filteredModel;
		}
	}

	public ObservableCollection<LIF> ObservedELLSearchModel
	{
		get
		{
			return this.ELLSearchModel.ObservableViewModel;
		}
	}

	/// <summary>
	/// The setter does not assign directly; onItemSelected(LIF) decides whether a request is sent
	/// and updates ellModel itself.
	/// </summary>
	public override LIF ObservedELLSelected
	{ //Selection from Observer/View
		get
		{
			return this.ELLSearchModel.Selected;
		}
		set
		{
			this.onItemSelected(value);
		}
	}

	public ObservableCollection<LKD> ObservedLKDSearchModel
	{
		get
		{
			return this.LKDSearchModel.ObservableViewModel;
		}
	}
	public override LKD ObservedLKDSelected
	{ //Selection from Observer/View
		get
		{
			return this.LKDSearchModel.Selected;
		}
		set
		{
			this.onItemSelected(value);
		}
	}


	/// <summary>
	/// Every article property reads through here, so the first read creates the details
	/// transaction; after commit or rollback the next read creates a new one.
	/// </summary>
	public WST7ViewDetails4EKPTransaction getViewDetailsTransaction()
	{
		if (this.viewDetailsTransaction == null)
		{
			this.viewDetailsTransaction = new WST7ViewDetails4EKPTransaction(sellyapp, sellyapp.PresentationModel.EKPSearchModel.Selected, null, null, this.isbspmeedit);
		}
		return this.viewDetailsTransaction;
	}


	public override ObservableCollection<EKP> ObservedBrarivanArticleSearchModel
	{
		get
		{
			return this.getViewDetailsTransaction().ObservedBrarivanArticleSearchModel;
		}
	}

	public override EKP ObservedBrarivanArticleSelected
	{ //Selection from Observer/View
		get
		{
			return this.getViewDetailsTransaction().ObservedBrarivanArticleSelected;
		}
		set
		{
			 this.getViewDetailsTransaction().ObservedBrarivanArticleSelected = value;
		}
	}

	public ObservableCollection<BrarivanArticle> ObservedBrarivanArticleExtendedSearchModel
	{
		get
		{
			return this.getViewDetailsTransaction().ObservedBrarivanArticleExtendedSearchModel;
		}
	}
	public BrarivanArticle ObservedBrarivanArticleExtendedSearchSelected
	{ //Selection from Observer/View
		get
		{
			return this.getViewDetailsTransaction().ObservedBrarivanArticleExtendedSearchSelected;
		}
		set
		{
			 this.getViewDetailsTransaction().ObservedBrarivanArticleExtendedSearchSelected = value;
		}
	}


	public ObservableCollection<EKL> ObservedEKLSearchModel
	{
		get
		{
			return ((EKLSearchModel4LKD)this.filteredModel).ObservableViewModel;
		}
	}

	public EKL ObservedEKLSelected
	{ //Selection from Observer/View
		get
		{
			return this.filteredModel.Selected;
		}
		set
		{
			 this.onItemSelected(value);
		}
	}

	public void OnPropertyChanged(string propertyName)
	{
		if (this.PropertyChanged != null)
		{
			this.PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}

	/// <summary>
	/// Unlike the article properties this never creates the details transaction: until it exists,
	/// reads return null and writes are dropped.
	/// </summary>
	public string ObservedArtSearch
	{
		get
		{
			if (this.viewDetailsTransaction != null)
			{
				return this.viewDetailsTransaction.ObservedArtSearch;
			}
			return null;
		}
		set
		{
			if (this.viewDetailsTransaction != null)
			{
				this.viewDetailsTransaction.ObservedArtSearch = value;
			}
		}
	}

	/// <summary>
	/// Ignores null and the current selection, which stops a loop when the view writes the same
	/// selection back.
	/// </summary>
	private void onItemSelected(LIF aell)
	{
		try
		{
			//same selection, avoid circle
			if (aell == null)
			{
				return;
			}
			if (aell.Equals(this.ELLSearchModel.Selected))
			{
				return;
			}

			//remote synchronization
			this.ELLSearchModel.Selected = aell;
			// The preference key is fixed, so only the last chosen LIF is remembered.
			sellyapp.putPreference("i.ell.4.lif.preselected", aell.id.toPlainString());

			//30.9.2015: Bugfix for #9640
			//In case we selected the NR by pressing from SEARCH, we do not have to CHK the CUNO database again, we already know where we are

			string lkdToSelect = (aell.PreferredLFKNr != null ? aell.PreferredLFKNr : (aell.CurrentlySelectedLKD != null ? aell.CurrentlySelectedLKD.nr : null));
			// lkdToSelect prefers PreferredLFKNr over the current LKD's number; PreferredLFKNr is
			// cleared after one use, so later selections of this LIF fall back to
			// CurrentlySelectedLKD.
			aell.PreferredLFKNr = null;


			if (this.doSynchronizeServer())
			{
				return;
			}

			sellyapp.PresentationModel.enableEKP4EKLConsumer();

			// The EKL id is looked up in the history for this LIF and its current LKD, with
			// FoodAppConstant.dummyEKL passed as the default.
			DefaultServerEvent sevent = new DefaultServerEvent(new Property[] {new Property("ENVIRONMENT", "TOGGLE_EKLMODE_MOBILE", "MODE_EKL_SELLYPING20"), new Property("SUPPLIER", "SET_SUPPLIER_BY_ID", aell.id), new Property("CUSTOMER_SELLYORDER", "SELECT_CUNO_BY_LFKNR", lkdToSelect), new Property("EKL", "SET_EKL_BY_ID", sellyapp.PresentationModel.getEKLHistoryItem(aell, aell.CurrentlySelectedLKD, FoodAppConstant.dummyEKL).id), new Property("EKL", "SET_LETZTE_BEARBEITETE_EKL", null)}, ServerEventType4FoodAppConst.ELL_SELECTED_FROMEKP4EKLDETAILS);
			this.executeRequest(sevent, true);
		}
		catch (Exception x)
		{
			sellyapp.handleException(x);
		}
	}

	/// <summary>
	/// Same guard as the LIF overload; it also records the LKD on the parent LIF and in a
	/// preference whose key ends with the parent's id, so each LIF keeps its own LKD choice.
	/// </summary>
	private void onItemSelected(LKD alkd)
	{
		try
		{
			//same selection, avoid circle
			if (alkd == null)
			{
				return;
			}
			if (alkd.Equals(this.LKDSearchModel.Selected))
			{
				return;
			}

			//remote synchronization
			this.LKDSearchModel.Selected = alkd;
			if (this.LKDSearchModel.Parent != null)
			{
				this.LKDSearchModel.Parent.CurrentlySelectedLKD = alkd;
				String preferenceName = "i.lkd.4.lif.preselected." + this.LKDSearchModel.Parent.id.toPlainString();
				sellyapp.putPreference(preferenceName, alkd.nr);
			}

			if (this.doSynchronizeServer())
			{
				return;
			}

			sellyapp.PresentationModel.enableEKP4EKLConsumer();

				//03.07.2015 if we change LKD, we have to fetch the EKL too
			DefaultServerEvent sevent = new DefaultServerEvent(new Property[] {new Property("ENVIRONMENT", "TOGGLE_EKLMODE_MOBILE", "MODE_EKL_SELLYPING20"), new Property("CUSTOMER_SELLYORDER", "SET_CUNO_BY_ID", alkd.id), new Property("EKL", "SET_EKL_BY_ID", sellyapp.PresentationModel.getEKLHistoryItem(this.lkdModel.Parent, alkd, (EKLSearchModel4LKD.Selected != null? EKLSearchModel4LKD.Selected : FoodAppConstant.dummyEKL)).id), new Property("EKL", "SET_LETZTE_BEARBEITETE_EKL", null)}, ServerEventType4FoodAppConst.LKD_SELECTED_FROMEKP4EKLDETAILS);
			// The EKL history lookup uses the current EKL as default, or dummyEKL when no EKL is
			// selected.
			this.executeRequest(sevent, true);
		}
		catch (Exception x)
		{
			sellyapp.handleException(x);
		}
	}

	/// <summary>
	/// Returns false without searching while the details transaction has not been created.
	/// </summary>
	public virtual bool doPerformSearch(string asearch, bool extendedSearch)
	{
		return this.viewDetailsTransaction != null && this.viewDetailsTransaction.doPerformSearch(asearch, extendedSearch);
	}

	/// <summary>
	/// Sets the filtered selection first, then executeSelection records the history entry and sends
	/// the request.
	/// </summary>
	private void onItemSelected(EKL aekl)
	{
		try
		{
			//same selection, avoid circle
			if (aekl == null)
			{
				return;
			}
			if (aekl.Equals(this.filteredModel.Selected))
			{
				return;
			}
			this.filteredModel.Selected = aekl;
			 this.executeSelection(aekl);
		}
		catch (Exception x)
		{
			 sellyapp.handleException(x);
		}
	}

	//observed string values
	private void synchronizeGUI()
	{
		// These strings must match the bound property names exactly; raising them makes the view
		// re-read selections and visibility.
		this.OnPropertyChanged("ObservedELLSelected");
		this.OnPropertyChanged("ObservedELLVisible");
		this.OnPropertyChanged("ObservedLKDSelected");
		this.OnPropertyChanged("ObservedLKDVisible");
		this.OnPropertyChanged("ObservedArtSearch");
		this.OnPropertyChanged("ObservedEKLSelected");
	}

	/// <summary>
	/// Only sets the flag; the rebuild happens in the next notifyDataSetChanged.
	/// </summary>
	public void handleServerEvent(ServerEvent e)
	{
		if (e == null)
		{
			return;
		}

		//there is a new or different EKL coming from server
		if (e.EventType.Equals(ServerEventType4FoodAppConst.EKL_DML))
		{
			this.forceNextFilterUpdate = true;
		}
	}

	/// <summary>
	/// True only with two or more LIFs, since one entry leaves no choice. The empty setter gives
	/// two-way binding a target without any effect.
	/// </summary>
	public bool ObservedELLVisible
	{
		get
		{
			return this.ObservedELLSearchModel.Count > 1;
		}
		set
		{
		 //nothing to do
		}
	}

	/// <summary>
	/// Same rule for LKDs: visible only with at least two entries, and the setter ignores the
	/// value.
	/// </summary>
	public bool ObservedLKDVisible
	{
		get
		{
			return this.ObservedLKDSearchModel.Count > 1;
		}
		set
		{
		 //nothing to do
		}
	}

}
}
