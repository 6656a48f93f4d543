/*
 * Keeps a filtered copy of the app-wide BSP search model for a detail view, runs quick-order
 * searches against it, looks up cold-store records and supplies swipe menu actions for its rows.
 * The filtered model is built once by createAndFillFilteredModel through the bean transporter.
 * notifyDataSetChanged rebuilds it only when needsUpdate sees that the parent BST, LIF or LKD
 * selection has changed since the last snapshot. Quick-order results come back through
 * onNotifyQuickOrderEx, which replaces rows in place or forces a full rebuild. The snapshot fields
 * filtermodelbst, filtermodelell and filtermodellkd are shared by the search, menu and cold-store
 * code, and resetFilters clears them so that the next notification rebuilds the model. commit
 * tears everything down, and after it the filtered model is null.
 */
namespace com.selriro.brarivan.cloud.transactions
{

using System;

using System.ComponentModel;

using System.Collections.Generic;
using System.Collections.ObjectModel;

using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.lists;
using com.selriro.brarivan.app.transfer;
using com.selriro.brarivan.cloud.model;
using com.selriro.brarivan.j2pcl.math;
using com.selriro.brarivan.j2pcl.util;

using com.selriro.brarivan.cloud.receiver;

	/// <summary>
	/// The menu-action, property-changed, quick-order and server-event callbacks all edit the same
	/// filtered model and the observable collection taken from it. Several of them write both lists
	/// by the same row index, so the two must stay in the same order.
	/// </summary>
	public class WST7ViewDetails4BSPTransaction : WST7ViewDetails2Transaction<com.selriro.brarivan.cloud.beans.BSP, com.selriro.brarivan.cloud.beans.BST>, INotifyPropertyChanged, com.selriro.brarivan.cloud.beans.IBrarivanDataBeanContext, IDataBeanMenuActionHandler, IObservedBrarivanDataBeanPropertyChannel, QuickOrderObserverEx, com.selriro.brarivan.app.transfer.ServerEventListener
	{

		/// <summary>
		/// Service activity handed to the base constructor; it only keeps its own copy of the app
		/// reference.
		/// </summary>
		private class WST7ViewDetails4BSPServiceActivity : DefaultServiceActivity<com.selriro.brarivan.cloud.beans.BSP, com.selriro.brarivan.cloud.beans.BST>
		{
			private readonly com.selriro.brarivan.cloud.app.FoodApp sellyapp;
			public WST7ViewDetails4BSPServiceActivity(com.selriro.brarivan.cloud.app.FoodApp sellyapp) : base(sellyapp)
			{
				this.sellyapp = sellyapp;
			}
		}

		/// <summary>
		/// Copies the source search model into the destination. getFilteredList ignores both list
		/// arguments and reads srcModel directly, using the same steps as the refill in
		/// notifyDataSetChanged, so change the two together.
		/// </summary>
		private class BeanTransporterAnonymousInnerClassHelper : com.selriro.brarivan.cloud.lists.BeanTransporter<com.selriro.brarivan.cloud.beans.BSP>
		{
			private readonly com.selriro.brarivan.cloud.lists.SearchModelIf<com.selriro.brarivan.cloud.beans.BSP, com.selriro.brarivan.cloud.beans.BST> srcModel;
			private readonly BSPSearchModel destModel;

			public BeanTransporterAnonymousInnerClassHelper(com.selriro.brarivan.cloud.lists.SearchModelIf<com.selriro.brarivan.cloud.beans.BSP, com.selriro.brarivan.cloud.beans.BST> srcModel, BSPSearchModel destModel)
			{
				this.srcModel = srcModel;
				this.destModel = destModel;
			}

			public virtual void getFilteredList(com.selriro.brarivan.j2pcl.util.J2CList<com.selriro.brarivan.cloud.beans.BSP> source, com.selriro.brarivan.j2pcl.util.J2CList<com.selriro.brarivan.cloud.beans.BSP> dest)
			{
				destModel.addAll(srcModel.List, srcModel.Selected, srcModel.Parent);
				// The cast requires srcModel to be a BSPSearchModel; any other SearchModelIf
				// implementation throws InvalidCastException here.
				destModel.HideBSPTInfo = ((BSPSearchModel)srcModel).HideBSPTInfo;
				destModel.expandBSPTInfo();
				destModel.addBSPTInfoHelp();
				destModel.addBSPTDeletedOrUnavailableInfo();
			}
		}


		/// <summary>
		/// Observable view of the filtered model, fetched lazily by
		/// ObservedBrarivanArticleSearchModel. It is null before the first request and after
		/// commit, so every writer checks it for null.
		/// </summary>
		private System.Collections.ObjectModel.ObservableCollection<com.selriro.brarivan.cloud.beans.BSP> _observedBSPModel;

		/// <summary>
		/// Snapshot of the parent selections the filtered model was last built from. needsUpdate
		/// compares the current selections against it, and resetFilters nulls it.
		/// </summary>
		private BST filtermodelbst;

		private LKD filtermodellkd;

		private LIF filtermodelell;

		/// <summary>
		/// Buffer model for cold-store records only, cleared and refilled by
		/// lookupColdstoreRecords; it is not the filtered model.
		/// </summary>
		private readonly com.selriro.brarivan.cloud.lists.BSPSearchModel quickOrderBSPModel;

		private QuickOrderTransaction _quickOrderTransaction;

		private readonly QuickOrderObserver quickOrderObserver;

		/// <summary>
		/// The LIF and LKD pair whose cold-store records the buffer holds, kept so the same
		/// selection is not queried twice.
		/// </summary>
		private LKD quickOrderLKD;

		private LIF quickOrderELL;

		private readonly com.selriro.brarivan.cloud.receiver.ColdStoreRecordTransferHandler coldStoreListener;
		/// <summary>
		/// Builds four swipe menus from seven actions. The ADDED2BASKET variants add the remove
		/// action, and the BSPTINFO variants add the edit action after the two basket actions.
		/// getDataBeanMenuActions chooses among them per row.
		/// </summary>
		public WST7ViewDetails4BSPTransaction(FoodApp sellyapp, BSP aselected, Type caller, string title, QuickOrderObserver quickOrderObserver, com.selriro.brarivan.cloud.receiver.ColdStoreRecordTransferHandler coldStoreListener) : base(sellyapp, TransactionType4FoodApp.WST7VIEWDETAILS4BSP_TRANSACTION, aselected, caller, title, new WST7ViewDetails4BSPServiceActivity(sellyapp))
		{

			this.quickOrderObserver = quickOrderObserver;
			this.coldStoreListener = coldStoreListener;
			this.quickOrderBSPModel = new com.selriro.brarivan.cloud.lists.BSPSearchModel(sellyapp, this, false);

			com.selriro.brarivan.cloud.model.FoodAppMenueAction selectLIF = new com.selriro.brarivan.cloud.model.FoodAppMenueAction(com.selriro.brarivan.cloud.model.ServerEventType4FoodAppConst.BSP_DML, com.selriro.brarivan.cloud.model.MenuActionDescriptor.INCR_BSP_ME, sellyapp.Resources.getString("action_wst_add_2_basket"));
			com.selriro.brarivan.cloud.model.FoodAppMenueAction selectLKD = new com.selriro.brarivan.cloud.model.FoodAppMenueAction(com.selriro.brarivan.cloud.model.ServerEventType4FoodAppConst.BSP_DML, com.selriro.brarivan.cloud.model.MenuActionDescriptor.SET_BSPME, sellyapp.Resources.getString("action_wst_add_x_2_basket"));
			com.selriro.brarivan.cloud.model.FoodAppMenueAction remMe = new com.selriro.brarivan.cloud.model.FoodAppMenueAction(com.selriro.brarivan.cloud.model.ServerEventType4FoodAppConst.BSP_DML, com.selriro.brarivan.cloud.model.MenuActionDescriptor.DELETE_BSP, sellyapp.Resources.getString("action_wst_remove_from_basket"));
			com.selriro.brarivan.cloud.model.FoodAppMenueAction add2coldstore = new com.selriro.brarivan.cloud.model.FoodAppMenueAction(com.selriro.brarivan.cloud.model.ServerEventType4FoodAppConst.BSP_DML, com.selriro.brarivan.cloud.model.MenuActionDescriptor.ADD_2_COLDSTORE, sellyapp.Resources.getString("action_wst_add_2_coldstore"));

			com.selriro.brarivan.cloud.model.FoodAppMenueAction ekl = new com.selriro.brarivan.cloud.model.FoodAppMenueAction(com.selriro.brarivan.cloud.model.ServerEventType4FoodAppConst.EKP_DML, com.selriro.brarivan.cloud.model.MenuActionDescriptor.ADD_2_EKL_SELECT_DLG, sellyapp.Resources.getString("action_wst_add_2_ekl"));

			com.selriro.brarivan.cloud.model.FoodAppMenueAction add2invoicing = new com.selriro.brarivan.cloud.model.FoodAppMenueAction(com.selriro.brarivan.cloud.model.ServerEventType4FoodAppConst.WST7_SEARCH, com.selriro.brarivan.cloud.model.MenuActionDescriptor.WST4SEARCH_FIND_ALTERNATIVE, sellyapp.Resources.getString("action_wst4search_find_alternative"));

			com.selriro.brarivan.cloud.model.FoodAppMenueAction edit1BSPTINFO = new com.selriro.brarivan.cloud.model.FoodAppMenueAction(com.selriro.brarivan.cloud.model.ServerEventType4FoodAppConst.BSP_DML, com.selriro.brarivan.cloud.model.MenuActionDescriptor.EDIT1_BSPTINFO, sellyapp.Resources.getString("action_edit1_bsptinfo"));
			LEFT_CELL_SWIPED_ACTIONS_ADDED2BASKET = new com.selriro.brarivan.j2pcl.util.J2CVector<IFoodAppMenueAction>(new IFoodAppMenueAction[] { selectLIF, selectLKD, remMe, ekl, add2coldstore, add2invoicing });
			LEFT_CELL_SWIPED_ACTIONS_NOT_ADDED2BASKET = new com.selriro.brarivan.j2pcl.util.J2CVector<IFoodAppMenueAction>(new IFoodAppMenueAction[] { selectLIF, selectLKD, ekl, add2coldstore, add2invoicing });
			LEFT_CELL_SWIPED_ACTIONS_ADDED2BASKET_BSPTINFO = new com.selriro.brarivan.j2pcl.util.J2CVector<IFoodAppMenueAction>(new IFoodAppMenueAction[] { selectLIF, selectLKD, edit1BSPTINFO, remMe, ekl, add2coldstore, add2invoicing });
			LEFT_CELL_SWIPED_ACTIONS_NOT_ADDED2BASKET_BSPTINFO = new com.selriro.brarivan.j2pcl.util.J2CVector<IFoodAppMenueAction>(new IFoodAppMenueAction[] { selectLIF, selectLKD, edit1BSPTINFO, ekl, add2coldstore, add2invoicing });
		}

		/// <summary>
		/// Always true.
		/// </summary>
		protected internal override bool SearchModelObserver
		{
			get
			{
				return true;
			}
		}

		protected internal override SearchModelIf<BSP, BST> SearchModel
		{
			get
			{
				// The unfiltered source is the app-wide BSP search model held by the presentation
				// model.
				return sellyapp.PresentationModel.BSPSearchModel;
			}
		}

		protected internal override SearchModelIf<BSP, BST> createAndFillFilteredModel()
		{

			// This local hides the field of the same name: it becomes the returned filtered model,
			// while the field stays the cold-store buffer.
			BSPSearchModel quickOrderBSPModel = new BSPSearchModel(sellyapp, this, false);

			// Takes the snapshot now, so the first needsUpdate after creation reports a change
			// only if the selections move in between.
			filtermodelbst = sellyapp.PresentationModel.BSPSearchModel.Parent;
			filtermodelell = sellyapp.PresentationModel.BSTSearchModel.Parent;
			// With no LIF selected, the LKD snapshot is null too.
			filtermodellkd = (filtermodelell == null ? null : filtermodelell.CurrentlySelectedLKD);

			com.selriro.brarivan.cloud.lists.BeanTransporter<com.selriro.brarivan.cloud.beans.BSP> beanTransporter = new BeanTransporterAnonymousInnerClassHelper(SearchModel, quickOrderBSPModel);

			fillFilteredModel(quickOrderBSPModel, beanTransporter);

			// Runs after the fill so that the lookup uses the snapshot just taken.
			lookupColdstoreRecords();

			return quickOrderBSPModel;
		}

		/// <summary>
		/// Fills the buffer with cold-store records for the current LIF and LKD and passes them to
		/// coldStoreListener. It does nothing when there is no listener, when either selection is
		/// null, or when the pair is unchanged. Exceptions go to the app handler.
		/// </summary>
		private void lookupColdstoreRecords()
		{
			if (coldStoreListener == null)
			{
				return;
			}
			try
			{
				if (filtermodelell != null && filtermodellkd != null)
				{

					/// dont requery db if the records for the current selection are present in the cache
					if (filtermodelell.Equals(quickOrderELL) && filtermodellkd.Equals(quickOrderLKD))
					{
						return;
					}

					// The cache key is set before the query, so if the fetch throws, the same pair
					// is still skipped on the next call.
					quickOrderELL = filtermodelell;
					this.quickOrderLKD = filtermodellkd;

					// Clears the buffer under a new parent BST built from the LIF id and name and
					// the LKD nr, with every other field null.
					this.quickOrderBSPModel.clear(new com.selriro.brarivan.cloud.beans.BST((com.selriro.brarivan.j2pcl.math.BigDecimal) null, quickOrderELL.id, quickOrderELL.name, filtermodellkd.nr, (string) null, (string) null, (com.selriro.brarivan.j2pcl.math.BigDecimal) null, (string) null));
					QuickOrderTransaction.fetchColdstoreDBRecords(this.quickOrderBSPModel, true, null);
					// An empty result is silent; the listener hears only of at least one record.
					if (this.quickOrderBSPModel.size() > 0)
					{
						this.coldStoreListener.onColdStoreRecordsFound(this.quickOrderBSPModel);
					}
				}
			}
			catch (Exception e)
			{
				sellyapp.handleException(e);
			}
		}

		/// <summary>
		/// After this, needsUpdate reports a change if any current parent selection is non-null. If
		/// all three are null it still returns false, and no refill happens.
		/// </summary>
		internal void resetFilters()
		{
			filtermodelbst = null;
			filtermodelell = null;
			filtermodellkd = null;
		}

		/// <summary>
		/// Compares each current parent selection with the snapshot, treating null safely, and then
		/// overwrites the snapshot. A second call with no selection change in between therefore
		/// returns false. Example: snapshot BST is A and the current one is B, so the result is
		/// true and B is stored.
		/// </summary>
		private bool needsUpdate()
		{
			BST newmodelbst = sellyapp.PresentationModel.BSPSearchModel.Parent;
			LIF newmodelell = sellyapp.PresentationModel.BSTSearchModel.Parent;
			LKD newmodellkd = (newmodelell == null ? null : newmodelell.CurrentlySelectedLKD);

			bool needsupdate = false;
			// Each term is true when exactly one side is null, or when both are set and not
			// Equals.
			needsupdate |= (newmodelbst == null && filtermodelbst != null) || (newmodelbst != null && filtermodelbst == null) || (newmodelbst != null && filtermodelbst != null && !newmodelbst.Equals(filtermodelbst));
			needsupdate |= (newmodellkd == null && filtermodellkd != null) || (newmodellkd != null && filtermodellkd == null) || (newmodellkd != null && filtermodellkd != null && !newmodellkd.Equals(filtermodellkd));
			needsupdate |= (newmodelell == null && filtermodelell != null) || (newmodelell != null && filtermodelell == null) || (newmodelell != null && filtermodelell != null && !newmodelell.Equals(filtermodelell));

			filtermodelbst = newmodelbst;
			filtermodelell = newmodelell;
			filtermodellkd = newmodellkd;

			return needsupdate;
		}

		private readonly J2CVector<IFoodAppMenueAction> LEFT_CELL_SWIPED_ACTIONS_ADDED2BASKET;

		private readonly J2CVector<IFoodAppMenueAction> LEFT_CELL_SWIPED_ACTIONS_NOT_ADDED2BASKET;

		private readonly J2CVector<IFoodAppMenueAction> LEFT_CELL_SWIPED_ACTIONS_ADDED2BASKET_BSPTINFO;

		private readonly J2CVector<IFoodAppMenueAction> LEFT_CELL_SWIPED_ACTIONS_NOT_ADDED2BASKET_BSPTINFO;

		/// <summary>
		/// The observedList argument is not used. It returns early until the filtered model exists,
		/// and when no parent selection has changed.
		/// </summary>
		public override void notifyDataSetChanged(J2CList<BSP> observedList)
		{
			if (filteredModel == null)
			{
				return;
			}
			// Saved before the early return so the finally block can restore the caller's setting
			// even when the refill throws.
			bool changedNotifyObservers = ((BSPSearchModel)filteredModel).NotifyObservers;
			BSP selected = ((BSPSearchModel)filteredModel).Selected;
			if (!needsUpdate())
			{
				return;
			}

			// Notifications are off while the model is cleared and refilled; finally restores the
			// flag and then calls notifyDataHasChanged once.
			try
			{
				((BSPSearchModel)filteredModel).NotifyObservers = false;
				((BSPSearchModel)filteredModel).clear(SearchModel.Parent);
				// Takes the selection from the app-wide model so the refilled list keeps the
				// globally selected row.
				selected = sellyapp.PresentationModel.BSPSearchModel.Selected;
				((BSPSearchModel)filteredModel).addAll(SearchModel.List, selected, SearchModel.Parent);
				((BSPSearchModel)filteredModel).HideBSPTInfo = ((BSPSearchModel)SearchModel).HideBSPTInfo;
				((BSPSearchModel)filteredModel).expandBSPTInfo();
				((BSPSearchModel)filteredModel).addBSPTInfoHelp();
				((BSPSearchModel)filteredModel).addBSPTDeletedOrUnavailableInfo();

				// After the refill; the lookup returns at once if the LIF and LKD pair is
				// unchanged.
				lookupColdstoreRecords();

				resetStatus();

				prefetchModelServices();
			}
			finally
			{
				((BSPSearchModel)filteredModel).NotifyObservers = changedNotifyObservers;
				((BSPSearchModel)filteredModel).notifyDataHasChanged();
				// These run even when the refill throws.
				this.reEnableExtendedSearch(filteredModel.List);
				synchronizeGUI();
			}
		}

		/// <summary>
		/// Runs the quick-order search, and when extendedSearch is set also the two extended
		/// searches. It returns true if any of them returns true. If one throws, the exception is
		/// reported and the result gathered so far is returned.
		/// </summary>
		public virtual bool doPerformSearch(string asearch, bool extendedSearch, int hkft)
		{
			bool searchHasResult = false;
			try
			{

				if (extendedSearch)
				{
					// Cleared before new extended results are gathered.
					resetExtendedSearch();
				}
				searchHasResult |= doPerformSearch0(asearch, hkft);
				if (extendedSearch)
				{
					searchHasResult |= doPerformPrinsSearch(asearch, false, null);
					searchHasResult |= doPerformWST7Search(asearch, false, null);
				}
			}
			catch (Exception e)
			{
				sellyapp.handleException(e);
			}
			return searchHasResult;
		}

		/// <summary>
		/// Created on first access with a BigDecimal of 1 as the last argument, and kept until
		/// commit commits it and drops it.
		/// </summary>
		private QuickOrderTransaction QuickOrderTransaction
		{
			get
			{
				if (this._quickOrderTransaction == null)
				{
					_quickOrderTransaction = new QuickOrderTransaction(sellyapp, this, false, com.selriro.brarivan.j2pcl.math.BigDecimal.valueOf(1));
				}
				return this._quickOrderTransaction;
			}
		}

		/// <summary>
		/// Returns false after reporting any exception thrown by the transfer.
		/// </summary>
		public virtual bool doTransferColdStoreRecords(BSPSearchModel abspModel)
		{
			try
			{
				return this.QuickOrderTransaction.doTransferColdStoreRecords(abspModel);
			}
			catch (Exception e)
			{
				sellyapp.handleException(e);
			}
			return false;
		}

		/// <summary>
		/// Needs the filtered model and both LIF and LKD snapshots. True means onQuickOrder was
		/// called without throwing, not that anything matched.
		/// </summary>
		private bool doPerformSearch0(string asearch, int hkft)
		{
			if (filteredModel == null)
			{
				return false;
			}

			if (filtermodelell == null || filtermodellkd == null)
			{
				return false;
			}

			// The BST snapshot may be null here.
			QuickOrderTransaction.onQuickOrder(filtermodelbst, asearch, hkft, null);

			this.reEnableExtendedSearch(filteredModel.List);
			synchronizeGUI();
			return true;
		}

		/// <summary>
		/// changedbsp and originalSearch are parallel arrays read by the same index, so
		/// originalSearch must be at least as long. A row that cannot be replaced in place triggers
		/// a full refill. The last row then becomes the selection and goes to quickOrderObserver,
		/// and finally every row is saved if the transaction exists. Example: with two rows where
		/// the second is missing from the filtered model, the model is rebuilt and then the second
		/// row is selected.
		/// </summary>
		public void onNotifyQuickOrderEx(com.selriro.brarivan.cloud.beans.BSP[] changedbsp, string[] originalSearch)
		{
			try
			{
				for (int i = 0;i < changedbsp.Length;i++)
				{
					if (!onNotifyQuickOrder0(changedbsp[i], originalSearch[i]))
					{
						resetFilters();

						// resetFilters comes first so that needsUpdate sees a change and the
						// refill actually runs.
						notifyDataSetChanged(SearchModel.List);
					}
				}

				if (changedbsp.Length > 0)
				{
					// Goes through the setter to onItemSelected, which ignores null and a row that
					// is already selected.
					ObservedBrarivanArticleSelected = filteredModel.getItem(changedbsp[changedbsp.Length - 1]);

					if (quickOrderObserver != null)
					{
						quickOrderObserver.onNotifyQuickOrder(changedbsp[changedbsp.Length - 1], originalSearch[originalSearch.Length - 1]);
					}
				}

				// Saving follows the refills, so getItem finds each row in the updated filtered
				// model.
				for (int i = 0;i < changedbsp.Length;i++)
				{
					if (this._quickOrderTransaction != null)
					{
						_quickOrderTransaction.saveWSTRow2DB(filteredModel.getItem(changedbsp[i]), originalSearch[i]);
					}
				}
			}
			catch (Exception e)
			{
				sellyapp.handleException(e);
			}
		}

		/// <summary>
		/// Puts the source model's instance of the changed row at its position in the filtered list
		/// and the observable collection. It returns false when the row is missing from either
		/// model or is a remark or header, and the caller then rebuilds.
		/// </summary>
		private bool onNotifyQuickOrder0(BSP changedbsp, string originalSearch)
		{
			BSP matching = SearchModel.getItem(changedbsp);
			if (matching == null)
			{
				return false;
			}

			BSP bsp = filteredModel.getItem(changedbsp);
			int bspIndex = filteredModel.getItemPos(bsp);
			if (bsp == null)
			{
				return false;
			}
			if (bsp.RemarkOrHeader)
			{
				return false;
			}
			((IList<BSP>) filteredModel.List)[bspIndex] = matching;
			if (_observedBSPModel != null)
			{
				// Assumes the observable collection uses the same index as the filtered list.
				_observedBSPModel[bspIndex] = matching;
			}
			return true;
		}

		/// <summary>
		/// Only the last status is forwarded; a null or empty array is ignored.
		/// </summary>
		public void onNotifyQuickOrderNoResultsEx(com.selriro.brarivan.cloud.beans.ITransactionStatus[] status)
		{
			if (quickOrderObserver != null && status != null && status.Length > 0)
			{
				quickOrderObserver.onNotifyQuickOrderNoResults(status[status.Length - 1]);
			}
		}

		public void onNotifyBSPTRemovedOrderEx(BSP[] absp, bool clearallbsps)
		{
			//Do nothing
		}

		/// <summary>
		/// After this, filteredModel is null, so notifyDataSetChanged and doPerformSearch0 return
		/// early.
		/// </summary>
		public override void commit()
		{
			base.commit();
			removeBSPDMLListener();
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
		/// Fetched on first access and cached until commit; the cast requires a BSPSearchModel.
		/// </summary>
		public ObservableCollection<BSP> ObservedBrarivanArticleSearchModel
		{
			get
			{
				if (_observedBSPModel == null)
				{
					this._observedBSPModel = ((BSPSearchModel)filteredModel).ObservableViewModel;
				}
				return this._observedBSPModel;
			}
		}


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


		/// <summary>
		/// Ignores null and the row that is already selected. Otherwise it sets the selection,
		/// prefetches services and syncs the GUI, and reports any exception.
		/// </summary>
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
		/// Paired with removeBSPDMLListener, which commit calls.
		/// </summary>
		public void registerBSPDMLListener()
		{
			sellyapp.PresentationModel.registerServerEventListener(com.selriro.brarivan.cloud.model.ServerEventType4FoodAppConst.BSP_DML, this);
		}

		public void removeBSPDMLListener()
		{
			sellyapp.PresentationModel.removeServerEventListener(com.selriro.brarivan.cloud.model.ServerEventType4FoodAppConst.BSP_DML, this);
		}
		/// <summary>
		/// A BSP_DML event only clears the snapshot; the rebuild waits for the next
		/// notifyDataSetChanged.
		/// </summary>
		public void handleServerEvent(com.selriro.brarivan.app.transfer.ServerEvent e)
		{
			if (e == null)
			{
				return;
			}

			if (e.EventType == com.selriro.brarivan.cloud.model.ServerEventType4FoodAppConst.BSP_DML)
			{
				this.resetFilters();
			}
		}


		/// <summary>
		/// Passes filtermodelell as both the global and the local LIF. The collection item is the
		/// article's BSP0, or null when masterBean is not a BrarivanArticle.
		/// </summary>
		public override void OnDataBeanMenuAction(com.selriro.brarivan.cloud.beans.BrarivanDataBeanIf masterBean, com.selriro.brarivan.cloud.beans.BrarivanDataBeanIf childBean, IFoodAppMenueAction _action)
		{
			try
			{
				this.setCurrentDataBeanMenuAction(masterBean, childBean, _action);
				BrarivanArticle _sarticle = masterBean != null && masterBean is BrarivanArticle ? (BrarivanArticle) masterBean : null;

				this._OnDataBeanMenuAction(masterBean, childBean, _action, _observedBSPModel, _sarticle == null ? null : _sarticle.BSP0, filtermodelell, filtermodelell, filtermodellkd);
			}
			catch (Exception e)
			{
				sellyapp.handleException(e);
			}
		}

		/// <summary>
		/// Returns false unchanged when the base did not handle the action. Otherwise it edits the
		/// local lists for the delete and BSPTInfo-edit descriptors and returns true; other handled
		/// events need no local work.
		/// </summary>
		protected override bool _OnDataBeanMenuAction(com.selriro.brarivan.cloud.beans.BrarivanDataBeanIf masterBean, com.selriro.brarivan.cloud.beans.BrarivanDataBeanIf childBean, IFoodAppMenueAction _action, System.Collections.ObjectModel.ObservableCollection<com.selriro.brarivan.cloud.beans.BSP> _collection, com.selriro.brarivan.cloud.beans.BSP collectionitem, LIF globallySelectedLIF, LIF alif, LKD alkd)
		{
			bool handled = base._OnDataBeanMenuAction(masterBean, childBean, _action, _collection, collectionitem, globallySelectedLIF, alif, alkd);
			if (!handled)
			{
				return handled;
			}

			com.selriro.brarivan.cloud.model.ServerEventType4FoodApp eventType = _action.Id is com.selriro.brarivan.cloud.model.ServerEventType4FoodApp? (com.selriro.brarivan.cloud.model.ServerEventType4FoodApp) _action.Id : null;
			BrarivanArticle _sarticle = masterBean is BrarivanArticle ? (BrarivanArticle) masterBean : null;

			switch (eventType.enumValue())
			{
			case com.selriro.brarivan.cloud.model.ServerEventType4FoodAppEnum.BSP_DML:
				if (_action.Descriptor.Equals(com.selriro.brarivan.cloud.model.MenuActionDescriptor.DELETE_BSP))
				{
					resetFilters();
					// The row is removed only when Added2BasketME is below zero after the base
					// action.
					if (_sarticle != null && _sarticle.Added2BasketME < 0)
					{
						if (_sarticle.BSP0 != null)
						{
							if (filteredModel != null)
							{
								filteredModel.remove(_sarticle.BSP0);
							}
							if (_observedBSPModel != null)
							{
								_observedBSPModel.Remove(_sarticle.BSP0);
							}
						}
					}
				}
				else if (_action.Descriptor.Equals(com.selriro.brarivan.cloud.model.MenuActionDescriptor.EDIT1_BSPTINFO))
				{
					/// remove this bsptinfo from the model if its value was cleared
					if (_sarticle != null && _sarticle.IsBSPTInfoEditable1 && _sarticle.BSP0 != null && !_sarticle.BSP0.HasBSPTInfoValue)
					{
						// The cleared entry is the article itself, cast to BSP, and it is removed
						// from both lists.
						if (filteredModel != null)
						{
							filteredModel.remove((BSP) _sarticle);
						}
						if (_observedBSPModel != null)
						{
							_observedBSPModel.Remove((BSP) _sarticle);
						}
					}
					else if (_sarticle != null && !_sarticle.IsBSPTInfoEditable1 && _sarticle.BSP0 != null && _sarticle.BSP0.HasBSPTInfoValue)
					{
						/// add bsptinfo to model
						int index = -1;
						BSP bspNew = null;
						// The new BSPTInfo gets a fresh unique id and goes in at BSP0's position,
						// ahead of it. Example: BSP0 at index 3 puts the new row at 3 and moves
						// BSP0 to 4. Nothing is added if BSP0 is not in the filtered model.
						if (filteredModel != null)
						{
							if (filteredModel.getItem(_sarticle.BSP0) != null)
							{
								index = filteredModel.getItemPos(_sarticle.BSP0);
								bspNew = new com.selriro.brarivan.cloud.beans.BSPTInfo(com.selriro.brarivan.cloud.model.FoodAppUtils.nextUniqueID(), _sarticle.BSP0);
								((IList<BSP>) filteredModel.List).Insert(index, bspNew);
							}
						}
						if (_observedBSPModel != null)
						{
							if (index >= 0 && bspNew != null)
							{
								_observedBSPModel.Insert(index, bspNew);
							}
						}
					}
				}
				break;
			}

			return true;
		}

		/// <summary>
		/// If the helper says so, BSP0 is written back to its own index, and the
		/// ObservableCollection indexer raises a Replace change. A source that is not a
		/// BrarivanArticle throws InvalidCastException, which is caught and reported.
		/// </summary>
		public override void ObservedPropertyChanged(com.selriro.brarivan.cloud.beans.BrarivanDataBeanIf _source, string property, object value)
		{
			try
			{
				bool notify = _ObservedPropertyChanged((BrarivanArticle) _source, property, value, this.filtermodellkd);

				if (notify)
				{
					if (_observedBSPModel != null && _observedBSPModel.Contains(((BrarivanArticle) _source).BSP0))
					{
						_observedBSPModel[_observedBSPModel.IndexOf(((BrarivanArticle) _source).BSP0)] = ((BrarivanArticle) _source).BSP0;
					}
				}
			}
			catch (Exception e)
			{
				sellyapp.handleException(e);
			}
		}

		/// <summary>
		/// Returns null with no LKD snapshot, a null source, no WST0, a remark or header row, or
		/// any event other than LEFT_CELL_SWIPED. Example: Added2BasketME is 0, HideBSPTInfo is
		/// false and there is no BSPTInfo value, so the seven-action list with edit and remove is
		/// chosen.
		/// </summary>
		public override J2CList<IFoodAppMenueAction> getDataBeanMenuActions(com.selriro.brarivan.cloud.beans.BrarivanDataBeanIf _source, com.selriro.brarivan.cloud.beans.DataBeanMenuActionEvent eventsource)
		{
			if (filtermodellkd == null)
			{
				return null;
			}
			if (_source == null)
			{
				return null;
			}
			BrarivanArticle bsp = (BrarivanArticle) _source;
			if (bsp.WST0 == null)
			{
				return null;
			}
			if (bsp.RemarkOrHeader)
			{
				return null;
			}
			J2CVector<IFoodAppMenueAction> menueactions = null;
			switch (eventsource)
			{
			case com.selriro.brarivan.cloud.beans.DataBeanMenuActionEvent.LEFT_CELL_SWIPED:
				if (bsp.Added2BasketME >= 0)
				{
					if (!((BSPSearchModel)filteredModel).HideBSPTInfo && !bsp.BSP0.HasBSPTInfoValue)
					{
						menueactions = LEFT_CELL_SWIPED_ACTIONS_ADDED2BASKET_BSPTINFO;
					}
					else
					{
						menueactions = LEFT_CELL_SWIPED_ACTIONS_ADDED2BASKET;
					}
				}
				else
				{
					if (!((BSPSearchModel)filteredModel).HideBSPTInfo && !bsp.BSP0.HasBSPTInfoValue)
					{
						menueactions = LEFT_CELL_SWIPED_ACTIONS_NOT_ADDED2BASKET_BSPTINFO;
					}
					else
					{
						menueactions = LEFT_CELL_SWIPED_ACTIONS_NOT_ADDED2BASKET;
					}
				}
				break;
			}
			return menueactions;
		}
	}

}
