/*
 * Drives a details screen for a selected MNC. It keeps its own MNCSearchModel for the MNC list and
 * routes every article list and search through a lazily created
 * WST7ViewDetails4WST4MNCTransaction. The ELL, LRZ and WGR lists come from app-wide models in
 * sellyapp.PresentationModel. Picking a new entry in one of them stores the selection, resets the
 * child transaction's filters and extended search, and, when a CurrentWST7FISearch exists, runs a
 * new WST7 search built from that search plus the picked id. Both commit and rollback discard the
 * child transaction and release the filtered model, so the next article access builds a fresh
 * child.
 */
namespace com.selriro.brarivan.cloud.transactions
{
	using System.Collections.ObjectModel;

	using MNC = com.selriro.brarivan.cloud.beans.MNC;
	using LIF = com.selriro.brarivan.cloud.beans.LIF;
	using LKD = com.selriro.brarivan.cloud.beans.LKD;
	using LRZ = com.selriro.brarivan.cloud.beans.LRZ;
	using WGR = com.selriro.brarivan.cloud.beans.WGR;
	using FoodApp = com.selriro.brarivan.cloud.app.FoodApp;
	using BrarivanArticle = com.selriro.brarivan.cloud.beans.BrarivanArticle;
	using WST7FISearch = com.selriro.brarivan.cloud.beans.WST7FISearch;
	using BigDecimal = com.selriro.brarivan.j2pcl.math.BigDecimal;
	using com.selriro.brarivan.cloud.lists;
	using ELLSearchModel = com.selriro.brarivan.cloud.lists.ELLSearchModel;
	using FoodAppUtils = com.selriro.brarivan.cloud.model.FoodAppUtils;
	using LRZSearchModel = com.selriro.brarivan.cloud.lists.LRZSearchModel;
	using MNCSearchModel = com.selriro.brarivan.cloud.lists.MNCSearchModel;
	using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;
	using PropertyChangedEventHandler = System.ComponentModel.PropertyChangedEventHandler;
	using INotifyPropertyChanged = System.ComponentModel.INotifyPropertyChanged;
	using Exception = System.Exception;
	using com.selriro.brarivan.j2pcl.util;

	public class WST4MNCDetails4FITransaction : WST4WGRDetailsTransaction<MNC, LIF,BrarivanArticle>, INotifyPropertyChanged
	{
		private const string LOGTAG = "WST4MNCDetails4FITransaction";

		/// <summary>
		/// Created on first use by getViewDetailsTransaction and set back to null by commit or
		/// rollback; doPerformSearch never creates it.
		/// </summary>
		private WST7ViewDetails4WST4MNCTransaction viewDetailsTransaction;

		public WST4MNCDetails4FITransaction(FoodApp sellyapp, MNC aselected, System.Type caller, string title) : base(sellyapp, TransactionType4FoodApp.WST4MNCDETAILS4FI_TRANSACTION, aselected, caller, title)
		{
		}

		/// <summary>
		/// The app-wide MNC model. Its Selected entry seeds the transporter in
		/// createAndFillFilteredModel, while this screen's list and selection use the separate
		/// filteredModel.
		/// </summary>
		protected internal override SearchModelIf<MNC, LIF> SearchModel
		{
			get
			{
				return sellyapp.PresentationModel.MNCSearchModel;
			}
		}

		protected internal override SearchModelIf<MNC, LIF> createAndFillFilteredModel()
		{
			// A separate instance from SearchModel, so this screen's list has its own observable
			// view model and its own selection.
			MNCSearchModel filteredSearchModel = new MNCSearchModel(sellyapp, null);
			this.fillFilteredModel(filteredSearchModel, new BeanTransporterAnonymousInnerClassHelper(SearchModel.Selected));
			return filteredSearchModel;
		}

		private class BeanTransporterAnonymousInnerClassHelper : BeanTransporter<MNC>
		{
			private MNC _mnc;

			public BeanTransporterAnonymousInnerClassHelper(MNC amnc)
			{
				_mnc = amnc;
			}

			/// <summary>
			/// Copies every source entry into dest, so the filtered model receives the full list
			/// with nothing removed.
			/// </summary>
			public virtual void getFilteredList(J2CList<MNC> source, J2CList<MNC> dest)
			{
				dest.addAll(source);
			}
		}

		/// <summary>
		/// Changes to the observed MNC list trigger no action in this transaction.
		/// </summary>
		public override void notifyDataSetChanged(J2CList<MNC> observedList)
		{
		}

		public override void commit()
		{
			// The base commit runs first. The child transaction is then rolled back, not
			// committed, so its search state is discarded on both paths.
			base.commit();
			if (viewDetailsTransaction != null)
			{
				viewDetailsTransaction.rollback();
				viewDetailsTransaction = null;
			}
			if (filteredModel != null)
			{
				// Unregister and dismiss before dropping the reference, so the model stops calling
				// back into this transaction and releases its view collection. Afterwards
				// ObservedMNCSelected returns null.
				filteredModel.unregisterObserver(this);
				((MNCSearchModel) filteredModel).dismissObservableViewModel();
				filteredModel = null;
			}
		}

		public override void rollback()
		{
			// Same cleanup as commit, run after the base rollback; keep the two in step when
			// changing either one.
			base.rollback();
			if (viewDetailsTransaction != null)
			{
				viewDetailsTransaction.rollback();
				viewDetailsTransaction = null;
			}
			if (filteredModel != null)
			{
				filteredModel.unregisterObserver(this);
				((MNCSearchModel) filteredModel).dismissObservableViewModel();
				filteredModel = null;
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
		/// Does nothing until the filtered model exists or when bean is null; otherwise it changes
		/// only the filtered model's selection.
		/// </summary>
		public virtual void executeSelection(MNC bean)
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
		}

		public ObservableCollection<MNC> ObservedMNCSearchModel
		{
			get
			{
				// Precondition: filteredModel must be set, because commit and rollback set it to
				// null.
				return ((MNCSearchModel) filteredModel).ObservableViewModel;
			}
		}

		public MNC ObservedMNCSelected
		{
			get
			{
				if (filteredModel == null)
				{
					return null;
				}
				return filteredModel.Selected;
			}
			set
			{
				// The static type MNC selects the MNC overload of onItemSelected.
				onItemSelected(value);
			}
		}


		private void onItemSelected(MNC amnc)
		{
			try
			{
				if (amnc == null)
				{
					return;
				}
				// Reselecting the current entry returns early, so a binding that writes the same
				// value back causes no extra work.
				if (amnc.Equals(filteredModel.Selected))
				{
					return;
				}
				filteredModel.Selected = amnc;
				// executeSelection repeats the assignment with the same value after its own null
				// checks.
				this.executeSelection(amnc);
			}
			catch (Exception t)
			{
				sellyapp.handleException(t);
			}
		}

		private void synchronizeGUI()
		{
			// Tells bindings to reread the ELL, LRZ and WGR selections and the visibility flags
			// after a handler has cleared some of them.
			OnPropertyChanged("ObservedELLSelected");
			OnPropertyChanged("ObservedELLVisible");
			OnPropertyChanged("ObservedLRZSelected");
			OnPropertyChanged("ObservedLRZVisible");
			OnPropertyChanged("ObservedWGRSelected");
		}

	//----------------------------------------------------------------------------------------------------
	// WST7ViewDetails4WST4MNC transaction
	//----------------------------------------------------------------------------------------------------

		public WST7ViewDetails4WST4MNCTransaction getViewDetailsTransaction()
		{
			// Built once from the article list selection current at first access. A later change
			// of that selection does not rebuild it until commit or rollback clears the field.
			if (viewDetailsTransaction == null)
			{
				viewDetailsTransaction = new WST7ViewDetails4WST4MNCTransaction(sellyapp, sellyapp.PresentationModel.ArticleListModel.Selected, null, null);
			}
			return viewDetailsTransaction;
		}

		public override ObservableCollection<BrarivanArticle> ObservedBrarivanArticleSearchModel
		{
			get
			{
				// Reading any article property creates the child transaction if it does not exist
				// yet.
				return this.getViewDetailsTransaction().ObservedBrarivanArticleSearchModel;
			}
		}

		public override BrarivanArticle ObservedBrarivanArticleSelected
		{
			get
			{
				return this.getViewDetailsTransaction().ObservedBrarivanArticleSelected;
			}
			set
			{
				this.getViewDetailsTransaction().ObservedBrarivanArticleSelected = value;
			}
		}

		public  ObservableCollection<BrarivanArticle> ObservedBrarivanArticleExtendedSearchModel
		{
			get
			{
				return this.getViewDetailsTransaction().ObservedBrarivanArticleExtendedSearchModel;
			}
		}

		public  BrarivanArticle ObservedBrarivanArticleExtendedSearchSelected
		{
			get
			{
				return this.getViewDetailsTransaction().ObservedBrarivanArticleExtendedSearchSelected;
			}
			set
			{
				this.getViewDetailsTransaction().ObservedBrarivanArticleExtendedSearchSelected = value;
			}
		}



		public event PropertyChangedEventHandler PropertyChanged;

		public void OnPropertyChanged( string propertyName )
		{
			// Raised only when there are subscribers.
			if( PropertyChanged != null ) PropertyChanged( this, new PropertyChangedEventArgs( propertyName ) );
		} 

		public virtual bool doPerformSearch(string asearch, bool extendedSearch, int hkft)
		{
			// Unlike the article properties, this does not create the child transaction, so a
			// search before any article access returns false.
			if (viewDetailsTransaction == null)
			{
				return false;
			}
			return viewDetailsTransaction.doPerformSearch(asearch, extendedSearch, hkft);
		}

	//----------------------------------------------------------------------------------------------------
	// ELL
	//----------------------------------------------------------------------------------------------------

		public override LIF ObservedELLSelected
		{
			get
			{
				// Reads the app-wide LIF4ExtendedSearchModel, so the selection outlives this
				// transaction.
				return this.ELLSearchModel.Selected;
			}
			set
			{
				// value is a LIF, so this calls the LIF overload, which can rerun the search.
				this.onItemSelected(value);
			}
		}

		public ObservableCollection<LIF> ObservedELLSearchModel
		{
			get
			{
				return this.ELLSearchModel.ObservableViewModel;
			}
		}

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

	//----------------------------------------------------------------------------------------------------
	// LKD
	//----------------------------------------------------------------------------------------------------

		public override LKD ObservedLKDSelected
		{
			get
			{
				// LKD takes no part in filtering here: reads give null and writes are dropped.
				return null;
			}
			set
			{
			}
		}

	//----------------------------------------------------------------------------------------------------
	// LRZ
	//----------------------------------------------------------------------------------------------------

		public LRZ ObservedLRZSelected
		{
			get
			{
				return LRZSearchModel.Selected;
			}
			set
			{
				// value is an LRZ, so this calls the LRZ overload.
				this.onItemSelected(value);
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

	//----------------------------------------------------------------------------------------------------
	// WGR
	//----------------------------------------------------------------------------------------------------

		public WGR ObservedWGRSelected
		{
			get
			{
				return WGRSearchModel.Selected;
			}
			set
			{
				this.onItemSelected(value);
			}
		}

		public ObservableCollection<WGR> ObservedWGRSearchModel
		{
			get
			{
				return WGRSearchModel.ObservableViewModel;
			}
		}

		public virtual com.selriro.brarivan.cloud.lists.WGRSearchModel WGRSearchModel
		{
			get
			{
				return sellyapp.PresentationModel.WGR4ExtendedSearchModel;
			}
		}

		private void onItemSelected(LIF aell)
		{
			try
			{
				if (aell == null)
				{
					return;
				}
				// The early return for the current entry keeps bindings that echo the selection
				// from rerunning the search.
				if (aell.Equals(ELLSearchModel.Selected))
				{
					return;
				}
				ELLSearchModel.Selected = aell;
				// Without a CurrentWST7FISearch the new selection is stored, but no search runs
				// and the other filters stay as they are.
				if (sellyapp.PresentationModel.CurrentWST7FISearch != null)
				{
					// Order: notify the child's listeners, reset its filters and extended search,
					// clear dependent selections, refresh the bindings, then search.
					this.getViewDetailsTransaction().OnPropertyChanged("onDoPerformWST7Search");
					this.getViewDetailsTransaction().resetFilters();
					this.getViewDetailsTransaction().resetExtendedSearch();
					// A new ELL choice clears the WGR choice but keeps LRZ, because the new
					// WST7FISearch reuses the current lrzids.
					WGRSearchModel.Selected = null;
					this.synchronizeGUI();
					// Built with a fresh id from FoodAppUtils.nextUniqueID. The picked LIF id, as
					// plain text, goes in the second argument, and wstid and the search text are
					// copied from the current search. For example, picking a LIF with id 42 passes
					// "42" there.
					this.getViewDetailsTransaction().doPerformWST7Search(sellyapp.PresentationModel.CurrentWST7FISearch.search, true, new WST7FISearch(BigDecimal.valueOf(FoodAppUtils.nextUniqueID()), aell.id.toPlainString(), sellyapp.PresentationModel.CurrentWST7FISearch.lrzids, null, null, sellyapp.PresentationModel.CurrentWST7FISearch.wstid, null, null, sellyapp.PresentationModel.CurrentWST7FISearch.search, 1));
				}
			}
			catch (Exception t)
			{
				sellyapp.handleException(t);
			}
		}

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
				LRZSearchModel.Selected = alrz;
				if (sellyapp.PresentationModel.CurrentWST7FISearch != null)
				{
					this.getViewDetailsTransaction().OnPropertyChanged("onDoPerformWST7Search");
					this.getViewDetailsTransaction().resetFilters();
					this.getViewDetailsTransaction().resetExtendedSearch();
					// An LRZ choice clears both the ELL and WGR choices, and the search gets null
					// in the slot where the ELL handler passes its id.
					ELLSearchModel.Selected = null;
					WGRSearchModel.Selected = null;
					this.synchronizeGUI();
					// The LRZ slot takes alrz.getConnectedLRZIds() instead of the current lrzids.
					this.getViewDetailsTransaction().doPerformWST7Search(sellyapp.PresentationModel.CurrentWST7FISearch.search, true, new WST7FISearch(BigDecimal.valueOf(FoodAppUtils.nextUniqueID()), null, alrz.getConnectedLRZIds(), null, null, sellyapp.PresentationModel.CurrentWST7FISearch.wstid, null, null, sellyapp.PresentationModel.CurrentWST7FISearch.search, 1));
				}
			}
			catch (Exception t)
			{
				sellyapp.handleException(t);
			}
		}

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
				WGRSearchModel.Selected = awgr;
				// Unlike the ELL and LRZ handlers, a WGR choice keeps the other selections and
				// does not call synchronizeGUI.
				if (sellyapp.PresentationModel.CurrentWST7FISearch != null)
				{
					this.getViewDetailsTransaction().OnPropertyChanged("onDoPerformWST7Search");
					this.getViewDetailsTransaction().resetFilters();
					this.getViewDetailsTransaction().resetExtendedSearch();
					// Keeps the current lifids and lrzids and puts the WGR id in the fourth
					// argument, so the WGR id is added alongside the current LIF and LRZ filters.
					this.getViewDetailsTransaction().doPerformWST7Search(sellyapp.PresentationModel.CurrentWST7FISearch.search, true, new WST7FISearch(BigDecimal.valueOf(FoodAppUtils.nextUniqueID()), sellyapp.PresentationModel.CurrentWST7FISearch.lifids, sellyapp.PresentationModel.CurrentWST7FISearch.lrzids, awgr.id.toPlainString(), null, sellyapp.PresentationModel.CurrentWST7FISearch.wstid, null, null, sellyapp.PresentationModel.CurrentWST7FISearch.search, 1));
				}
			}
			catch (Exception t)
			{
				sellyapp.handleException(t);
			}
		}
	}
}
