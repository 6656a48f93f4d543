/*
 * Drives a cold-store details screen: it keeps a selected ELL (an LIF) and one of its LKDs, turns
 * the pair into a single BST entry, and keeps the screen's bindable properties in sync through
 * PropertyChanged. The constructor and the two private selection handlers share one path: resolve
 * the ELL, rebuild the LKD list, resolve the LKD, rebuild the BST entry, then ask a lazily created
 * WST7ViewDetails4ColdStoreTransaction to look up cold-store records for it. Both selections are
 * stored as app preferences, so they are restored the next time this screen opens. Article lists,
 * the article selection, searching and clearing records are all handed to that peer transaction.
 * Quick-order notifications update the article binding and are then passed to a chained observer.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.lists;
using com.selriro.brarivan.cloud.model;
using com.selriro.brarivan.cloud.receiver;
using com.selriro.brarivan.j2pcl.math;
using com.selriro.brarivan.j2pcl.util;

namespace com.selriro.brarivan.cloud.transactions
{
	using TextUtils = android.text.TextUtils;

	public class BSP4BSTDetails4ColdStoreTransaction : WST4WGRDetailsTransaction<BST, LIF, BSP>, INotifyPropertyChanged, QuickOrderObserver
	{

		private const string LOGTAG = "BSP4BSTDetails4ColdStoreTransaction";

		/// <summary>
		/// Peer transaction that owns the cold-store records and articles. It is created on first
		/// use by getViewDetailsTransaction, which the constructor already reaches, and it is
		/// dropped on commit or rollback.
		/// </summary>
		private WST7ViewDetails4ColdStoreTransaction viewDetailsTransaction = null;

		/// <summary>
		/// Filled from the app's local-DB ELL model, not from a query of its own; both models here
		/// are built without a data bean context.
		/// </summary>
		private readonly ELLSearchModel ellModel;
		private readonly LKDSearchModel lkdModel;

		private readonly QuickOrderObserver quickOrderObserver;

		private BSTSearchModel offlineBSTModel = null;


		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		/// <param name="caller"> can be null  </param>
		public BSP4BSTDetails4ColdStoreTransaction(FoodApp sellyapp, BST aselected, Type caller, string title, QuickOrderObserver quickOrderObserver) : base(sellyapp, TransactionType4FoodApp.BSP4BSTDETAILS4COLDSTORE_TRANSACTION, aselected, caller, title)
		{
			this.quickOrderObserver = quickOrderObserver;

			ellModel = new ELLSearchModel(sellyapp, null);
			 lkdModel = new LKDSearchModel(sellyapp, null);

			 ELLSearchModel locellmodel = sellyapp.PresentationModel.ELLLocalDBSearchModel;
			 // Copies the list, the selection and the parent, so a selection already held by the
			 // app-wide model takes priority over the stored preference below.
			 ellModel.addAll(locellmodel.List, locellmodel.Selected, locellmodel.Parent);
			// restore the ELL from the last known user selection
			if (ellModel.Selected == null && !ellModel.Empty)
			{
				 string preselectedell = sellyapp.getPreference("i.ell.4.lif.preselected");
				 // With no stored preference, "-101" is passed in as the id. If the lookup finds
				 // no match, Selected stays null and the next block picks the first entry.
				 LIF preselectedELL = LIF.instance(FoodAppUtils.makeId(preselectedell == null ? "-101" : preselectedell), ellModel.List);
				 ellModel.Selected = preselectedELL;

			}

			if (ellModel.Selected == null && !ellModel.Empty)
			{
				 ellModel.Selected = ellModel.getItem(0);
			}

			// Runs the whole chain once (LKDs, BST entry, record lookup), so the peer transaction
			// exists and has searched before the screen binds.
			updateLKDModel();
		}

		/// <summary>
		/// Rebuilds the offline model so that it holds at most one BST, made from the selected ELL
		/// and LKD; with either one missing it stays empty. Callers must update lkdModel before
		/// this, or the entry is built from the previous LKD.
		/// </summary>
		private void updateBSTModel()
		{
			SearchModel.clear(ellModel.Selected);
			 if (ellModel.Selected != null && lkdModel.Selected != null)
			 {
				 SearchModel.add(new BST(BigDecimal.ONE, ellModel.Selected.id, ellModel.Selected.name, lkdModel.Selected.nr, null, null, null, null),true );
			 }

			 // Runs on every call, even when no entry was added, and passes whatever
			 // SearchModel.Selected then holds.
			 getViewDetailsTransaction().lookupColdstoreRecords(SearchModel.Selected, null);

		}

		private void updateLKDModel()
		{
			 LIF ell = ellModel.Selected;
			 // An ELL without LKDs, or no ELL at all, gives an empty list rather than null.
			 LKD[] lkds = ell != null && ell.LKDs != null ? ell.LKDs : new LKD[0];

			 lkdModel.clear(ell);
			 lkdModel.addAll(lkds, null, ell);

			 // restore LKD preselection
			 if (lkdModel.Selected == null && !lkdModel.Empty)
			 {
				 lkdModel.Selected = ell.CurrentlySelectedLKD;
			 }

			 if (lkdModel.Selected == null && !lkdModel.Empty)
			 {
				 // toPlainString keeps the key free of exponent notation: an ELL id of 4.2E+1
				 // gives "i.lkd.4.lif.preselected.42", the same key that onItemSelected(LKD)
				 // writes.
				 string preselectKey = "i.lkd.4.lif.preselected." + ell.id.toPlainString();
				 string preSelected = sellyapp.getPreference(preselectKey);
				 if (!TextUtils.isEmpty(preSelected))
				 {
					 foreach (LKD lkd in lkdModel.List)
					 {
						 if (lkd.nr.Equals(preSelected))
						 {
							 lkdModel.Selected = lkd;
							 break;
						 }
					 }
				 }

			 }


			 // alternatively, select the first LKD when available and user has not selected a preference yet
			 if (lkdModel.Selected == null && !lkdModel.Empty)
			 {
				 lkdModel.Selected = lkdModel.getItem(0);
			 }

			 updateBSTModel();
		}

		/// <summary>
		/// Created lazily on first read and then reused, so updateBSTModel always clears and
		/// refills the same instance.
		/// </summary>
		protected internal override SearchModelIf<BST, LIF> SearchModel
		{
			get
			{
				if (offlineBSTModel == null)
				{
					offlineBSTModel = new BSTSearchModel(sellyapp, null);
				}
				return offlineBSTModel;
			}
		}

		/// <summary>
		/// {@inheritDoc}
		/// 
		/// - the ELL and LKD come from this object model ELLSearchmodel & LKDSearchmodel 
		/// - the BST only depend on ell & lkd 
		/// </summary>
		protected internal override SearchModelIf<BST, LIF> createAndFillFilteredModel()
		{
			 // Records the LKD it was filled for in CurrentLKD, so notifyDataSetChanged can tell
			 // later whether a refill is needed.
			 BSTSearchModel4LKD filteredbstResultModel = new BSTSearchModel4LKD(sellyapp, null);
			 filteredbstResultModel.clear(ellModel.Selected);

			 fillFilteredModel(filteredbstResultModel, new BeanTransporterAnonymousInnerClassHelper(SearchModel.Selected));
			 filteredbstResultModel.CurrentLKD = lkdModel.Selected;
			 return filteredbstResultModel;
		}

		/// <summary>
		/// Ignores the source list and copies only the BST passed in. That BST is captured when the
		/// helper is built, so each fill must build a new helper to see the current selection.
		/// </summary>
		private class BeanTransporterAnonymousInnerClassHelper : BeanTransporter<BST>
		{
			private BST _bst;

			public BeanTransporterAnonymousInnerClassHelper(BST abst)
			{
				this._bst = abst;
			}

			public virtual void getFilteredList(J2CList<BST> source, J2CList<BST> dest)
			{
				 // adding the selected BST only
				 if (_bst != null)
				 {
					 dest.add(_bst);
				 }
			}
		}

		/// <summary>
		/// {@inheritDoc}
		/// </summary>
		public override void notifyDataSetChanged(J2CList<BST> observedList)
		{
			// Nothing to refill before createAndFillFilteredModel has run, or after commit or
			// rollback.
			if (filteredModel == null)
			{
				return;
			}

			BSTSearchModel4LKD fbstListAsBSTModel4LKD = (BSTSearchModel4LKD) filteredModel;
			// Skips the refill only when the stored LKD matches the current one (both null also
			// counts as a match) and the model's Parent equals the selected ELL. A null Parent
			// always leads to a refill.
			if (((fbstListAsBSTModel4LKD.CurrentLKD == null && lkdModel.Selected == null) || (fbstListAsBSTModel4LKD.CurrentLKD != null && fbstListAsBSTModel4LKD.CurrentLKD.Equals(lkdModel.Selected))) && filteredModel.Parent != null && filteredModel.Parent.Equals(ellModel.Selected))
			{
				// ELL and LKD unchanged: nothing to refill
				return;
			}

			try
			{
				 // A) avoid pushing observers each time adding an observed item
				 filteredModel.NotifyObservers = false;

				 // B) init/clear model
				 fbstListAsBSTModel4LKD.clear(ellModel.Selected);
				 // Takes SearchModel.Selected as it stands now, so updateBSTModel must have run
				 // first.
				 fillFilteredModel(fbstListAsBSTModel4LKD, new BeanTransporterAnonymousInnerClassHelper(SearchModel.Selected));
				 fbstListAsBSTModel4LKD.CurrentLKD = lkdModel.Selected;
			}
			finally
			{
				 // C) signal to push all observers
				 filteredModel.NotifyObservers = true;
				 // Sits in finally, so observers are switched back on and notified even when the
				 // refill throws.
				 filteredModel.notifyDataHasChanged();
				 synchronizeGUI();
			}
		}

		/// <summary>
		/// The peer is rolled back and discarded on commit as well, so a later
		/// getViewDetailsTransaction builds a fresh one.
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
				 // Unregisters before the model is dropped, so it stops calling
				 // notifyDataSetChanged on this object.
				 filteredModel.unregisterObserver(this);
				 ((BSTSearchModel) filteredModel).dismissObservableViewModel();
				 filteredModel = null;
			 }
		}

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
				 ((BSTSearchModel) filteredModel).dismissObservableViewModel();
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

		public virtual ELLSearchModel ELLSearchModel
		{
			get
			{
				return ellModel;
			}
		}

		public virtual LKDSearchModel LKDSearchModel
		{
			get
			{
				return lkdModel;
			}
		}

		/// <summary>
		/// {@inheritDoc}
		/// </summary>
		public virtual void executeSelection(BST bean)
		{
			 // Ignores calls before the filtered model exists and ignores null beans.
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
		public ObservableCollection<BST> ObservedBSTSearchModel
		{
			get
			{
				// Reads filteredModel without a null check, so it may only be read while that
				// model exists.
				return ((BSTSearchModel4LKD) filteredModel).ObservableViewModel;
			}
		}

		public BST ObservedBSTSelected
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
					onItemSelected(value);
			}
		}


		/// <summary>
		/// Returns early on null or on the BST already selected. Otherwise it sets the selection
		/// directly and again through executeSelection, and any exception is passed to
		/// sellyapp.handleException instead of reaching the binding.
		/// </summary>
		private void onItemSelected(BST abst)
		{
			try
			{
				if (abst == null)
				{
					return;
				}
				if (abst.Equals(filteredModel.Selected))
				{
					return;
				}
				filteredModel.Selected = abst;
				executeSelection(abst);
			}
			catch (Exception ex)
			{
				sellyapp.handleException(ex);
			}
		}


		private void synchronizeGUI()
		{
			// Raises change events for the ELL, LKD and BST selections and for both visibility
			// flags, so bound controls read them again.
			OnPropertyChanged("ObservedELLSelected");
			OnPropertyChanged("ObservedELLVisible");
			OnPropertyChanged("ObservedLKDSelected");
			OnPropertyChanged("ObservedLKDVisible");
			OnPropertyChanged("ObservedBSTSelected");
		}

		public ObservableCollection<LIF> ObservedELLSearchModel
		{
			get
			{
				return ELLSearchModel.ObservableViewModel;
			}
		}

		public override LIF ObservedELLSelected
		{
			get
			{
				return ELLSearchModel.Selected;
			}
			set
			{
					// value is an LIF, so this runs the ELL overload of onItemSelected.
					onItemSelected(value);
			}
		}

		public ObservableCollection<LKD> ObservedLKDSearchModel
		{
			get
			{
				return LKDSearchModel.ObservableViewModel;
			}
		}

		public override LKD ObservedLKDSelected
		{
			get
			{
				return LKDSearchModel.Selected;
			}
			set
			{
					onItemSelected(value);
			}
		}

		public virtual void doColdstoreClearRecords()
		{
			 // Both arguments may be null. They are handed to the peer transaction as they are.
			 getViewDetailsTransaction().doColdstoreClearRecords(ellModel.Selected, lkdModel.Selected);
		}

		public WST7ViewDetails4ColdStoreTransaction getViewDetailsTransaction()
		{
			if (viewDetailsTransaction == null)
			{
				// Passes this as the quick-order observer, which is how onNotifyQuickOrder gets
				// called. The article comes from the app-wide BSP selection at the moment the peer
				// is created.
				viewDetailsTransaction = new WST7ViewDetails4ColdStoreTransaction(sellyapp, sellyapp.PresentationModel.BSPSearchModel.Selected, null, null, this, true);
			}
			return viewDetailsTransaction;
		}

		public WST7ViewDetails4ColdStoreTransaction ObservedDetails4ColdStoreTransaction
		{
			get
			{
				return getViewDetailsTransaction();
			}
		}

		/// <summary>
		/// {@inheritDoc}
		/// </summary>
		public void onNotifyQuickOrder(BSP changedbsp, string originalSearch)
		{
			 try
			 {
				 // Raised before the chained observer runs, so this binding updates even if that
				 // observer then fails.
				 OnPropertyChanged("ObservedBrarivanArticleSelected");

				 // pass the "chained" QuickOrderObserver...
				 if (quickOrderObserver != null)
				 {
					 // The chained observer may be null. Its exceptions go to handleException and
					 // are not passed back to the caller.
					 quickOrderObserver.onNotifyQuickOrder(changedbsp, originalSearch);
				 }
			 }
			 catch (Exception ex)
			 {
				 sellyapp.handleException(ex);
			 }
		}

		/// <summary>
		/// {@inheritDoc}
		/// </summary>
		public void onNotifyQuickOrderNoResults(ITransactionStatus status)
		{
		}

		/// <summary>
		/// {@inheritDoc}
		/// </summary>
		public void onNotifyBSPTRemovedOrder(BSP absp)
		{
		}

		public override ObservableCollection<BSP> ObservedBrarivanArticleSearchModel
		{
			get
			{
				return getViewDetailsTransaction().ObservedBrarivanArticleSearchModel;
			}
		}

		public override BSP ObservedBrarivanArticleSelected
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


		public void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this,new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// ELL selected from GUI -> Transact
		/// ELL selected from GUI -> BSTSearchModel
		/// </summary>
		private void onItemSelected(LIF aell)
		{
			// A new ELL invalidates the LKD list, the BST entry and the filtered model, in that
			// order.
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
				ELLSearchModel.Selected = aell;
				// Stored as a plain string so the constructor can restore it through
				// FoodAppUtils.makeId.
				sellyapp.putPreference("i.ell.4.lif.preselected", aell.id.toPlainString());

				// Must run before notifyDataSetChanged so that lkdModel.Selected already belongs
				// to the new ELL when the filtered model checks it.
				updateLKDModel();
				lkdModel.notifyDataHasChanged();
				notifyDataSetChanged(SearchModel.List);

			}
			catch (Exception ex)
			{
				sellyapp.handleException(ex);
			}
		}

		/// <summary>
		/// LKD selected from GUI
		/// </summary>
		private void onItemSelected(LKD alkd)
		{
			try
			{
				if (alkd == null)
				{
					return;
				}
				if (alkd.Equals(LKDSearchModel.Selected))
				{
					return;
				}
				LKDSearchModel.Selected = alkd;

				// store to ELL
				if (LKDSearchModel.Parent != null)
				{
					// The choice is kept on the ELL object for this session and in preferences
					// across sessions, the same two sources that updateLKDModel reads back.
					LKDSearchModel.Parent.CurrentlySelectedLKD = alkd;

					// store to preferences
					string preselectKey = "i.lkd.4.lif.preselected." + LKDSearchModel.Parent.id.toPlainString();
					sellyapp.putPreference(preselectKey, alkd.nr);
				}

				// Rebuilds the BST entry before the filtered model is refilled from
				// SearchModel.Selected.
				updateBSTModel();
				notifyDataSetChanged(SearchModel.List);

			}
			catch (Exception ex)
			{
				sellyapp.handleException(ex);
			}
		}

		/// <summary>
		/// {@inheritDoc}
		/// </summary>
		/// <remarks>
		/// Called from external context for triggering search in peered coldstoreDetails-Context
		/// </remarks>
		public virtual bool doPerformSearch(string asearch, int hkft)
		{
			// Never creates the peer. Until something else has created it, this returns false
			// without searching.
			return viewDetailsTransaction != null && viewDetailsTransaction.doPerformSearch(asearch,hkft);
		}


		public bool ObservedELLVisible
		{
			get
			{
				// True only with two or more entries: with exactly one ELL there is no choice, so
				// it reports false. The setter is there only for binding and ignores the value.
				return ObservedELLSearchModel.Count > 1;
			}
			set
			{
			}
		}


		public bool ObservedLKDVisible
		{
			get
			{
				// Same rule as ObservedELLVisible, applied to the LKD list of the current ELL.
				return ObservedLKDSearchModel.Count > 1;
			}
			set
			{
			}
		}

		public ObservableCollection<BrarivanArticle> ObservedBrarivanArticleExtendedSearchModel
		{
			get
			{
				// Reading this creates the peer transaction if it does not exist yet.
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
		/// BST search model remembering the LKD it was filled for.
		/// </summary>
		public class BSTSearchModel4LKD : BSTSearchModel
		{
			/// <summary>
			/// Stays null until set after a fill, so an unfilled model with no LKD selected counts
			/// as unchanged on the LKD test.
			/// </summary>
			private LKD currentLKD = null;

			public BSTSearchModel4LKD(FoodApp foodApp, IBrarivanDataBeanContext _dataBeanContext) : base(foodApp, _dataBeanContext)
			{
			}

			public virtual LKD CurrentLKD
			{
				get
				{
					return this.currentLKD;
				}
				set
				{
					this.currentLKD = value;
				}
			}
		}
	}

}
