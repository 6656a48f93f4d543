/*
 * Mirrors the shared supplier, customer-account, LGO, LGS and LGB lists into local selection lists
 * and keeps their selections in step with the server. Each local list is rebuilt only when the id
 * signature or parent of its source changes; otherwise only the selection is copied. When the
 * observed LGB list changes, notifyDataSetChanged refreshes the lists in a fixed order and then
 * either refills the filtered LGB list or just raises property changes. User picks arrive through
 * the Observed*Selected setters and the onItemSelected overloads, which call doSynchronizeServer
 * to pack the selections into one server event. Article search and display are delegated to a
 * lazily created WST7ViewDetails4LGPTransaction that shares these list objects, and commit and
 * rollback dispose of it and the lists.
 */
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
using com.selriro.brarivan.j2pcl.util;
using com.selriro.brarivan.j2pcl.math;
using weldedex.brarivan.transfer;
using com.selriro.brarivan.app.transfer;
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.lists;
using com.selriro.brarivan.cloud.model;

namespace com.selriro.brarivan.cloud.transactions
{

	public class LGP4LGBDetails4LGBTransaction : WST4WGRDetailsTransaction<LGB, LGO, LGP>, global::System.ComponentModel.INotifyPropertyChanged
	{
		/// <summary>
		/// Created on first use by getViewDetailsTransaction and set back to null by commit and
		/// rollback; while it is null, ObservedArtSearch reads null, its setter does nothing and
		/// doPerformSearch returns false.
		/// </summary>
		private WST7ViewDetails4LGPTransaction viewDetailsTransaction;
		private const string LOGTAG = "LGP4LGBDetails4LGBTransaction";
		/// <summary>
		/// Local lists for this screen, filled from the shared presentation model; the same
		/// instances are handed to the details transaction, so both see every change.
		/// </summary>
		private readonly ELLSearchModel ellModel;

		private readonly LKDSearchModel lkdModel;

		private readonly LGOSearchModel lgoModel;

		private readonly LGSSearchModel lgsModel;

		/// <summary>
		/// Built once per instance; doSynchronizeServer, onItemSelected and the LKD preference code
		/// test them by reference, so only these exact objects count as the all entries.
		/// </summary>
		private readonly LIF LIF_SELECT_ALL;
		private readonly LGO LGO_SELECT_ALL;
		private readonly LGS LGS_SELECT_ALL;
		private readonly LGS LGS_SELECT_NONE;
		private readonly LGB LGB_SELECT_ALL;
		private readonly LGB LGB_SELECT_NONE;

		/// <summary>
		/// Only passed on unchanged to the details transaction.
		/// </summary>
		private readonly bool iseditposme;

		/// <summary>
		/// "x" can never equal a built signature, because a built one is either empty or ends with
		/// ";", so the first update always rebuilds, even for an empty source list.
		/// </summary>
		private string lgocrc = "x";
		private string lgscrc = "x";
		private string lgbcrc = "x";


		public LGP4LGBDetails4LGBTransaction(FoodApp sellyapp, LGB aselected, global::System.Type caller, string title, bool iseditposme) : base(sellyapp, TransactionType4FoodApp.LGP4LGBDETAILS4LGB_TRANSACTION, aselected, caller, title)
		{
			this.iseditposme = iseditposme;

			LIF_SELECT_ALL = new LIF((BigDecimal) null, (BigDecimal) null,  sellyapp.Resources.getString("lif_select_all"),(string) null,(BigDecimal) null,(string) null);
			LGO_SELECT_ALL = new LGOAll(sellyapp.Resources.getString("lgo_select_all"));
			LGS_SELECT_ALL = new LGSAll(sellyapp.Resources.getString("lgs_select_all"));
			LGS_SELECT_NONE = new LGSNone(sellyapp.Resources.getString("lgs_select_none"));
			LGB_SELECT_ALL = new LGBAll(sellyapp.Resources.getString("lgb_select_all"));
			LGB_SELECT_NONE = new LGBNone(sellyapp.Resources.getString("lgb_select_none"));

			this.ellModel = new ELLSearchModel(sellyapp, null);
			this.lkdModel = new LKDSearchModel(sellyapp, null);
			this.lgoModel = new LGOSearchModel(sellyapp, null);
			this.lgsModel = new LGSSearchModel(sellyapp, null);

			ELLSearchModel mELLSearchModel = sellyapp.PresentationModel.ELLSearchModel;
			// The all entry is added first, so it always sits at the top of the supplier list
			// ahead of the shared entries.
			ellModel.add(LIF_SELECT_ALL, false);
			ellModel.addAll(mELLSearchModel.List, sellyapp.PresentationModel.LGPSearchModel.LGP_SEARCH_SUPPLIER, mELLSearchModel.Parent);
			if(sellyapp.PresentationModel.LGPSearchModel.LGP_IS_ALL_SUPPLIER)
			{
				ellModel.Selected = LIF_SELECT_ALL;
			}
			else
			{
				ellModel.Selected = sellyapp.PresentationModel.LGPSearchModel.LGP_SEARCH_SUPPLIER;
			}

			LIF lif = ellModel.Selected;
			// A null supplier, or one without accounts, yields an empty array; lif is dereferenced
			// below only when the account list is not empty, which needs a non-null lif.
			LKD[] lkds = (lif!=null && lif.LKDs!=null) ? lif.LKDs : new LKD[0];
			lkdModel.addAll(lkds, null,lif);
			if(lkdModel.Selected==null && !lkdModel.Empty)
			{
				// CurrentlySelectedLKD is the value that onItemSelected(LKD) stores on the
				// supplier, so the last picked account comes back.
				lkdModel.Selected = lif.CurrentlySelectedLKD;
			}

			// LGO must be ready before the LGB list is filled, because the filtered LGB list takes
			// the LGO selection as its parent; checkLGBConsistency then records the first LGB
			// signature.
			updateLGOModel();
			updateLGSModel();
			checkLGBConsistency();
		}

		protected internal override SearchModelIf<LGB, LGO> SearchModel
		{
			get
			{
				// Returns the shared LGB list, not the filtered copy held in filteredModel.
				return sellyapp.PresentationModel.LGBSearchModel;
			}
		}

		protected internal override SearchModelIf<com.selriro.brarivan.cloud.beans.LGB, LGO> createAndFillFilteredModel()
		{
				LGBSearchModel searchModel = new LGBSearchModel(sellyapp, null);
				// The list is cleared with the current LGO selection as its parent before the
				// transporter fills it.
				searchModel.clear(lgoModel.Selected);

				fillFilteredModel(searchModel, new BeanTransporterAnonymousInnerClassHelper(this));

				searchModel.Selected = sellyapp.PresentationModel.LGBSearchModel.Selected;
				searchModel.SELECTED_FILTER_ID = sellyapp.PresentationModel.LGBSearchModel.SELECTED_FILTER_ID;

				// With no shared selection, isAll picks between the two LGB sentinels, so the
				// picker always shows an entry.
				if (searchModel.Selected == null)
				{
					searchModel.Selected = sellyapp.PresentationModel.LGBSearchModel.isAll ? LGB_SELECT_ALL : LGB_SELECT_NONE;
				}

				return searchModel;
		}

		//------------------------------

		private bool updateLGOModel()
		{
			// The signature joins the ids with ";", so ids 3 and 17 give "3;17;". The same ids in
			// the same order count as unchanged, while any reorder forces a rebuild.
			string crc = "";
			foreach (LGO bean in sellyapp.PresentationModel.LGOSearchModel.List)
			{
				crc += bean.id.toPlainString();
				crc += ";";
			}

			if (crc.Equals(lgocrc))
			{
				// Unchanged path: only the selection is copied, with no notification, and false is
				// returned.
				lgoModel.Selected = sellyapp.PresentationModel.LGOSearchModel.Selected;
				if(lgoModel.Selected == null)
				{
					lgoModel.Selected = sellyapp.PresentationModel.LGOSearchModel.isAll ? LGO_SELECT_ALL : null;
				}
				return false;
			}

			lgocrc = crc;

			try
			{

				// Observers are muted while the list is cleared and refilled, so exactly one
				// notification fires in finally, even if the refill throws.
				lgoModel.NotifyObservers = false;
				lgoModel.clear(null);


				// With an empty shared list the local list stays empty, without even the all
				// entry, so ObservedLGOVisible turns false.
				if (sellyapp.PresentationModel.LGOSearchModel.size() > 0)
				{
					lgoModel.add(LGO_SELECT_ALL, false);
					lgoModel.addAll(sellyapp.PresentationModel.LGOSearchModel.List, sellyapp.PresentationModel.LGOSearchModel.Selected, null);
				}

				if (lgoModel.Selected == null)
				{
					// Unlike LGS, the fallback here can leave the selection null when isAll is
					// false.
					lgoModel.Selected = sellyapp.PresentationModel.LGOSearchModel.isAll ? LGO_SELECT_ALL : null;
				}

				return true;
			}
			finally
			{
				lgoModel.NotifyObservers = true;
				lgoModel.notifyDataHasChanged();
			}
		}
		//-------------------------

		private bool updateLGSModel()
		{
			// Same signature scheme as updateLGOModel; here the fallback is LGS_SELECT_NONE
			// instead of null, so LGS always has a selection.
			string crc = "";
			foreach (LGS bean in sellyapp.PresentationModel.LGSSearchModel.List)
			{
				crc += bean.id.toPlainString();
				crc += ";";
			}

			if (crc.Equals(lgscrc))
			{
				lgsModel.Selected = sellyapp.PresentationModel.LGSSearchModel.Selected;
				if(lgsModel.Selected == null)
				{
					lgsModel.Selected = sellyapp.PresentationModel.LGSSearchModel.isAll ? LGS_SELECT_ALL : LGS_SELECT_NONE;
				}
				return false;
			}

			lgscrc = crc;

			try
			{

				lgsModel.NotifyObservers = false;
				lgsModel.clear(null);


				if (sellyapp.PresentationModel.LGSSearchModel.size() > 0)
				{
					// With two shared entries the local list holds four: all, none, then the two
					// entries.
					lgsModel.add(LGS_SELECT_ALL, false);
					lgsModel.add(LGS_SELECT_NONE, false);
					lgsModel.addAll(sellyapp.PresentationModel.LGSSearchModel.List, sellyapp.PresentationModel.LGSSearchModel.Selected, null);
				}

				if (lgsModel.Selected == null)
				{
					lgsModel.Selected = sellyapp.PresentationModel.LGSSearchModel.isAll ? LGS_SELECT_ALL : LGS_SELECT_NONE;
				}

				return true;
			}
			finally
			{
				lgsModel.NotifyObservers = true;
				lgsModel.notifyDataHasChanged();
			}
		}

		/// <summary>
		/// Re-selects the supplier from the shared flags but never rebuilds the supplier list;
		/// always returns false.
		/// </summary>
		private bool updateELLModel()
		{
			if(sellyapp.PresentationModel.LGPSearchModel.LGP_IS_ALL_SUPPLIER)
			{
				ellModel.Selected = LIF_SELECT_ALL;
			}
			else
			{
				ellModel.Selected = sellyapp.PresentationModel.LGPSearchModel.LGP_SEARCH_SUPPLIER;
			}
			return false;
		}

		private bool updateLKDModel()
		{
			// The account list is rebuilt only when its parent differs from the selected supplier;
			// with no supplier, the parent stays null, so every call rebuilds it again.
			if(lkdModel.Parent!=null && lkdModel.Parent.Equals(ellModel.Selected))
			{
				return false;
			}

			try
			{
				LIF lif = ellModel.Selected;
				LKD[] lkds = (lif!=null && lif.LKDs!=null) ? lif.LKDs : new LKD[0];
				lkdModel.NotifyObservers = false;
				lkdModel.clear(lif);

				// With no supplier selected, this is skipped and the list stays cleared.
				if(ellModel.Selected!=null && ellModel.Selected.Equals(lif))
				{
					lkdModel.addAll(lkds, null, lif);

					if(lkdModel.Selected==null && !lkdModel.Empty)
					{
						lkdModel.Selected = lif.CurrentlySelectedLKD;
					}
				}
			}
			finally
			{
				lkdModel.NotifyObservers = true;
				lkdModel.notifyDataHasChanged();
			}
			return true;
		}

		//returns true if the lgb list is unchanged
		private bool checkLGBConsistency()
		{
			// Filter ids are copied into the local lists on every call, whether or not the LGB
			// list has changed.
			lgoModel.SELECTED_FILTER_ID = sellyapp.PresentationModel.LGOSearchModel.SELECTED_FILTER_ID;
			lgsModel.SELECTED_FILTER_ID = sellyapp.PresentationModel.LGSSearchModel.SELECTED_FILTER_ID;
			if(filteredModel!=null)
			{
				((LGBSearchModel)(object)filteredModel).SELECTED_FILTER_ID = sellyapp.PresentationModel.LGBSearchModel.SELECTED_FILTER_ID;
			}

			string crc = "";
			foreach (LGB bean in sellyapp.PresentationModel.LGBSearchModel.List)
			{
				crc += bean.id.toPlainString();
				crc += ";";
			}

			if (crc.Equals(lgbcrc) && filteredModel!=null)
			{
				filteredModel.Selected = sellyapp.PresentationModel.LGBSearchModel.Selected;
				if(filteredModel.Selected == null)
				{
					filteredModel.Selected = sellyapp.PresentationModel.LGBSearchModel.isAll ? LGB_SELECT_ALL : LGB_SELECT_NONE;
				}
				return true;
			}

			// Also reached while filteredModel is null, which just records the signature, so a
			// later unchanged list takes the fast path.
			lgbcrc = crc;
			return false;
		}

		/// <summary>
		/// Order matters: the supplier must be updated before the accounts, which compare against
		/// it, and LGO before the refill, which uses the LGO selection as its parent.
		/// </summary>
		public override void notifyDataSetChanged(J2CList<LGB> observedList)
		{
			if (filteredModel == null)
			{
				return;
			}
			LGBSearchModel bl = (LGBSearchModel)(object)filteredModel;

			updateELLModel();
			updateLKDModel();
			updateLGOModel();
			updateLGSModel();
			// Unchanged LGB list: only the bound properties are raised again, without refilling.
			if(checkLGBConsistency())
			{
				synchronizeGUI();
				return;
			}

			try
			{
				filteredModel.NotifyObservers = false;

				//clear without fire observers
				bl.clear(lgoModel.Selected);

				// bl and filteredModel are the same object, so this refills the list that was just
				// cleared.
				fillFilteredModel(filteredModel, new BeanTransporterAnonymousInnerClassHelper(this));

				filteredModel.Selected = sellyapp.PresentationModel.LGBSearchModel.Selected;

				if (filteredModel.Selected == null)
				{
					filteredModel.Selected = sellyapp.PresentationModel.LGBSearchModel.isAll ? LGB_SELECT_ALL : LGB_SELECT_NONE;
				}
			}
			finally
			{
				//call observers to set user selection
				filteredModel.NotifyObservers = true;
				filteredModel.notifyDataHasChanged();

				// Runs in finally, so bound views refresh even when the refill throws.
				synchronizeGUI();
			}
		}
		//---------------------------------------------------------
		private class BeanTransporterAnonymousInnerClassHelper : BeanTransporter<LGB>
		{
			private readonly LGP4LGBDetails4LGBTransaction outerInstance;

			public BeanTransporterAnonymousInnerClassHelper(LGP4LGBDetails4LGBTransaction outerInstance)
			{
				this.outerInstance = outerInstance;
			}


			/// <summary>
			/// While LGO_SELECT_ALL is selected, dest stays empty and the LGB picker is blank;
			/// otherwise five source entries give seven: the two sentinels, then the five.
			/// </summary>
			public virtual void getFilteredList(J2CList<LGB> source, J2CList<LGB> dest)
			{
				if (!outerInstance.LGO_SELECT_ALL.Equals(outerInstance.lgoModel.Selected))
				{
					dest.add(outerInstance.LGB_SELECT_ALL);
					dest.add(outerInstance.LGB_SELECT_NONE);
					dest.addAll(source);
				}
			}
		}

		/// <summary>
		/// After commit, filteredModel is null, so notifyDataSetChanged, executeSelection and
		/// doSynchronizeServer return at once.
		/// </summary>
		public override void commit()
		{
			base.commit();
			if(viewDetailsTransaction!=null)
			{
				viewDetailsTransaction.commit();
				viewDetailsTransaction = null;
			}

			if(filteredModel!=null)
			{
				filteredModel.unregisterObserver(this);
				((LGBSearchModel)(object)filteredModel).dismissObservableViewModel();
				filteredModel = null;
			}

			ellModel.dismissObservableViewModel();
			lkdModel.dismissObservableViewModel();
			lgoModel.dismissObservableViewModel();
			lgsModel.dismissObservableViewModel();
		}

		public override void rollback()
		{
			// Mirrors commit but rolls the nested transaction back.
			base.rollback();
			if (viewDetailsTransaction != null)
			{
				viewDetailsTransaction.rollback();
				viewDetailsTransaction = null;
			}
			if (filteredModel != null)
			{
				filteredModel.unregisterObserver(this);
				((LGBSearchModel)(object)filteredModel).dismissObservableViewModel();
				filteredModel = null;
			}

			ellModel.dismissObservableViewModel();
			lkdModel.dismissObservableViewModel();
			lgoModel.dismissObservableViewModel();
			lgsModel.dismissObservableViewModel();
		}

		/// <summary>
		/// clearSearchToo clears the nested search text before the request is sent; the event
		/// itself was built beforehand, so it still carries the earlier text.
		/// </summary>
		private void executeRequest(DefaultServerEvent sevent, bool clearSearchToo)
		{
			try
			{
				if(clearSearchToo && viewDetailsTransaction!=null)
				{
					viewDetailsTransaction.ObservedArtSearch = null;
				}
				//for soft refresh so that observers have lget refresh from server
				sellyapp.PresentationModel.LGPSearchModel.clear(false);
				// The shared article list is emptied and its paging counters are zeroed and
				// announced, so observers show an empty list until the server answers.
				sellyapp.PresentationModel.LGPSearchModel.FetchOffset = 0;
				sellyapp.PresentationModel.LGPSearchModel.FetchCount = 0;
				sellyapp.PresentationModel.LGPSearchModel.RealArtCount = 0;
				sellyapp.PresentationModel.LGPSearchModel.notifyDataHasChanged();

				if(viewDetailsTransaction!=null)
				{
					viewDetailsTransaction.resetFilters();
				}

				sellyapp.executeRequest(sevent);
			}
			catch (global::System.Exception t)
			{
				sellyapp.handleException(t);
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
		/// Does nothing for a null bean or while the filtered list is missing; otherwise it sends
		/// only the LGL group.
		/// </summary>
		public virtual void executeSelection(LGB bean)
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

			doSynchronizeServer(ServerEventType4FoodAppConst.LGL_REFRESH, false, false, true);
			return;
		}

		/// <summary>
		/// The flags choose which property groups are sent, and the search text is always appended.
		/// Example: picking supplier 12 with LGO, LGS and LGB all selected sends six properties:
		/// the all-supplier flag false, supplier id 12, three positions and the text. Returns false
		/// only when filteredModel is null.
		/// </summary>
		private bool doSynchronizeServer(ServerEventType4FoodApp serverEvent, bool flagell, bool flaglkd, bool flaglgl)
		{
			if(filteredModel==null)
			{
				return false;
			}

			LIF lif = ellModel.Selected;
			LKD lkd = lkdModel.Selected;

			LGO lgo = lgoModel.Selected;
			LGS lgs = lgsModel.Selected;
			LGB lgb = filteredModel.Selected;

			J2CVector<Property> v = new J2CVector<Property>(0);
			if(flagell)
			{
				// A null selection or the all sentinel sends only the all-supplier flag as true,
				// with no supplier id.
				if(lif!=null && lif!=LIF_SELECT_ALL)
				{
					v.Add(new Property("_LGL", "SET_LGP_IS_ALL_SUPPLIER", false));
					v.Add(new Property("SUPPLIER", "SET_SUPPLIER_BY_ID", lif.id));
				}
				else
				{
					v.Add(new Property("_LGL", "SET_LGP_IS_ALL_SUPPLIER", true));
				}
			}
			if(flaglkd)
			{
				// With no account selected, nothing is sent for the customer.
				if(lkd!=null)
				{
					v.Add(new Property("CUSTOMER_SELLYORDER", "SET_CUNO_BY_ID", lkd.id));
				}
			}
			if(flaglgl)
			{
				if(lgo!=null)
				{
					//we look for the item position
					v.Add(new Property("_LGL", "SET_LGO_FILTER_BY_POS", new int[]{LGOSearchModel.getItemPos(lgo)}));
				}
				if(lgs!=null)
				{
					//we look for the item position
					v.Add(new Property("_LGL", "SET_LGS_FILTER_BY_POS", new int[]{LGSSearchModel.getItemPos(lgs)}));
				}

				if(lgb!=null)
				{
					//we look for the item position
					v.Add(new Property("_LGL", "SET_LGB_FILTER_BY_POS", new int[]{filteredModel.getItemPos(lgb)}));
				}
			}

			//is OK when value is null
			v.Add(new Property("_LGL", "SET_LGP_SEARCH_TEXT", ObservedArtSearch));

			try
			{
				// Passing true clears the nested search text after it was read for the property
				// above.
				executeRequest(new DefaultServerEvent(v.ToArray(), serverEvent), true);
			}
			catch (global::System.Exception t)
			{
				sellyapp.handleException(t);
			}

			return true;
		}

		public virtual LGBSearchModel LGBSearchModel
		{
			get
			{
				return (LGBSearchModel) filteredModel;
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
		/// Setters route to the onItemSelected overloads, which ignore null and unchanged values
		/// and then resync with the server.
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

		/// <summary>
		/// Unlike the supplier and account pickers, the LGO and LGS pickers save no preference.
		/// </summary>
		public virtual LGO ObservedLGOSelected
		{
			get
			{
				return LGOSearchModel.Selected;
			}
			set
			{
				onItemSelected(value);
			}
		}

		public virtual LGS ObservedLGSSelected
		{
			get
			{
				return LGSSearchModel.Selected;
			}
			set
			{
				onItemSelected(value);
			}
		}

		public virtual LGOSearchModel LGOSearchModel
		{
			get
			{
				return lgoModel;
			}
		}

		public virtual LGSSearchModel LGSSearchModel
		{
			get
			{
				return lgsModel;
			}
		}

		public ObservableCollection<LGO> ObservedLGOSearchModel
		{
			get
			{
				return LGOSearchModel.ObservableViewModel;
			}
		}

		public ObservableCollection<LGS> ObservedLGSSearchModel
		{
			get
			{
				return LGSSearchModel.ObservableViewModel;
			}
		}


		public WST7ViewDetails4LGPTransaction getViewDetailsTransaction()
		{
			// Gets the four local lists and the filtered LGB list, so it shares their state; the
			// LGP selection is taken only once, when it is created.
			if (viewDetailsTransaction == null)
			{
				viewDetailsTransaction = new WST7ViewDetails4LGPTransaction(sellyapp, sellyapp.PresentationModel.LGPSearchModel.Selected, null, null, ellModel, lkdModel, lgoModel, lgsModel, (LGBSearchModel) FilteredModel, iseditposme);
			}
			return viewDetailsTransaction;
		}


		/// <summary>
		/// Reading any of these article properties creates the details transaction if it does not
		/// exist yet.
		/// </summary>
		public override ObservableCollection<LGP> ObservedBrarivanArticleSearchModel
		{
			get
			{
				return getViewDetailsTransaction().ObservedBrarivanArticleSearchModel;
			}
		}

		public override LGP ObservedBrarivanArticleSelected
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

		//----------------------------------------
		public ObservableCollection<LGB> ObservedLGBSearchModel
		{
			get
			{
				return ((LGBSearchModel)(object)filteredModel).ObservableViewModel;
			}
		}

		/// <summary>
		/// The setter goes through onItemSelected(LGB), which ends in executeSelection.
		/// </summary>
		public LGB ObservedLGBSelected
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

		//-----------------
		public event PropertyChangedEventHandler PropertyChanged;
		public void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		public string ObservedArtSearch
		{
			get
			{
				if (viewDetailsTransaction != null)
				{
					return viewDetailsTransaction.ObservedArtSearch;
				}
				else
				{
					return null;
				}
			}
			set
			{
				// Values set before the details transaction exists are dropped.
				if (viewDetailsTransaction != null)
				{
					viewDetailsTransaction.ObservedArtSearch = value;
				}
			}
		}


		//------------------------------------------------------
		private void onItemSelected(LIF aell)
		{
			try
			{
				if (aell == null)
				{
					return;
				}

				// Equals guards against a resync loop when a binding writes back the current
				// value.
				if (aell.Equals(ELLSearchModel.Selected))
				{
					return;
				}

				ELLSearchModel.Selected = aell;


				//we ensure that user selection of all lif is for query only. it is not
				//saved in preferences
				if(aell!=LIF_SELECT_ALL)
				{
					sellyapp.putPreference("i.ell.4.lif.preselected",aell.id.toPlainString());
				}

				// Cleared on every change of supplier, including a pick of the all sentinel.
				aell.PreferredLFKNr = null;

				// Sends the supplier and LGL groups but not the account group.
				doSynchronizeServer(ServerEventType4FoodAppConst.ELL_SELECTED_FROMLGP4LGBDETAILS, true, false, true);
			}
			catch (global::System.Exception t)
			{
				sellyapp.handleException(t);
			}
		}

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

				// The pick is saved per supplier; for supplier id 12 the key ends in ".12" and
				// stores alkd.nr. CurrentlySelectedLKD is updated too, so a rebuild of the list
				// re-selects it.
				if(LKDSearchModel.Parent!=null && LKDSearchModel.Parent!=LIF_SELECT_ALL)
				{
					LKDSearchModel.Parent.CurrentlySelectedLKD = alkd;
					string key = "i.lkd.4.lif.preselected."+LKDSearchModel.Parent.id.toPlainString();
					sellyapp.putPreference(key, alkd.nr);
				}

				// Sends the account and LGL groups but not the supplier group.
				doSynchronizeServer(ServerEventType4FoodAppConst.LKD_SELECTED_FROMLGP4LGBDETAILS, false, true, true);
			}
			catch (global::System.Exception t)
			{
				sellyapp.handleException(t);
			}
		}
		private void onItemSelected(LGO algo)
		{
			try
			{
				if (algo == null)
				{
					return;
				}
				if (algo.Equals(LGOSearchModel.Selected))
				{
					return;
				}
				LGOSearchModel.Selected = algo;
				doSynchronizeServer(ServerEventType4FoodAppConst.LGL_REFRESH, false, false, true);
			}
			catch (global::System.Exception t)
			{
				sellyapp.handleException(t);
			}
		}

		private void onItemSelected(LGS algs)
		{
			try
			{
				if (algs == null)
				{
					return;
				}
				if (algs.Equals(LGSSearchModel.Selected))
				{
					return;
				}
				LGSSearchModel.Selected = algs;
				doSynchronizeServer(ServerEventType4FoodAppConst.LGL_REFRESH, false, false, true);
			}
			catch (global::System.Exception t)
			{
				sellyapp.handleException(t);
			}
		}

		//---------------------

		public virtual bool doPerformSearch(string asearch, bool extendedSearch)
		{
            try
            {
                if(viewDetailsTransaction==null)
                {
                    return false;
                }
                LGPSearchModel lgpModel = (LGPSearchModel)(object)viewDetailsTransaction.SearchModel;
                string asearchImm = (!string.IsNullOrWhiteSpace(asearch)) ? asearch.Trim() : "";
                string asearchMem = (!string.IsNullOrWhiteSpace(lgpModel.ArtSearch)) ? lgpModel.ArtSearch.Trim() : "";
                if(asearchImm==asearchMem)
                {
                    return false;
                }
                lgpModel.ArtSearch = asearch;

                doSynchronizeServer(ServerEventType4FoodAppConst.LGL_REFRESH, false, false, false);

                if(!string.IsNullOrWhiteSpace(asearch))
                {
                    viewDetailsTransaction.doPerformSearch(asearch, extendedSearch);
                }
            }
            catch (global::System.Exception t)
            {
                sellyapp.handleException(t);
            }
            return false;
		}

		private void onItemSelected(LGB algb)
		{
			try
			{
				if (algb == null)
				{
					return;
				}
				if (algb.Equals(filteredModel.Selected))
				{
					return;
				}

				// Set here and again in executeSelection, which also sends the LGL refresh.
				filteredModel.Selected = algb;
				executeSelection(algb);
			}
			catch (global::System.Exception t)
			{
				sellyapp.handleException(t);
			}
		}


		//------------------
		private void synchronizeGUI()
		{
			// The Visible names are raised too, so the picker visibility is read again from the
			// current list counts.
			OnPropertyChanged("ObservedELLSelected");
			OnPropertyChanged("ObservedELLVisible");
			OnPropertyChanged("ObservedLKDSelected");
			OnPropertyChanged("ObservedLKDVisible");
			OnPropertyChanged("ObservedLGOSelected");
			OnPropertyChanged("ObservedLGOVisible");
			OnPropertyChanged("ObservedLGSSelected");
			OnPropertyChanged("ObservedLGSVisible");
			OnPropertyChanged("ObservedArtSearch");
			OnPropertyChanged("ObservedLGBSelected");
		}


		//-----------------------------------

		public bool ObservedELLVisible
		{
			get
			{
				return ObservedELLSearchModel.Count>0;
			}
			set
			{}
		}
		public bool ObservedLKDVisible
		{
			get
			{
				// Needs more than one entry, so a single customer account hides the picker.
				return ObservedLKDSearchModel.Count>1;
			}
			set
			{}
		}
		public bool ObservedLGOVisible
		{
			get
			{
				return ObservedLGOSearchModel.Count>0;
			}
			set
			{}
		}
		public bool ObservedLGSVisible
		{
			get
			{
				return ObservedLGSSearchModel.Count>0;
			}
			set
			{}
		}
	}
}
