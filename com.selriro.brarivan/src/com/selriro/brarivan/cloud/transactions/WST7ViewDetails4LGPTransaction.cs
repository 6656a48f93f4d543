/*
 * Shows a filtered, pageable list of LGP rows for one detail view, kept in step with the
 * application's shared LGP search model. A filter key built from the search text and the
 * selections of five related search models decides whether a change in the shared model rebuilds
 * the filtered list or only appends the newly fetched page. Free-text search narrows the shared
 * list word by word. When the local result is empty, a help row offering an extended search is
 * added, but only after both the local search and a WST7 search have reported. Row menu actions
 * and property edits resolve the supplier and LKD before handing the work to the base class.
 * Paging requests are rate-limited to one outstanding server event.
 */
namespace com.selriro.brarivan.cloud.transactions
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.ComponentModel;
	using android.text;
	using weldedex.brarivan.transfer;
	using com.selriro.brarivan.j2pcl.util;
	using BigDecimal = com.selriro.brarivan.j2pcl.math.BigDecimal;
	using LGP = com.selriro.brarivan.cloud.beans.LGP;
	using LGO = com.selriro.brarivan.cloud.beans.LGO;
	using LGS = com.selriro.brarivan.cloud.beans.LGS;
	using LGBSearchModel = com.selriro.brarivan.cloud.lists.LGBSearchModel;
	using LGOSearchModel = com.selriro.brarivan.cloud.lists.LGOSearchModel;
	using LGPSearchModel = com.selriro.brarivan.cloud.lists.LGPSearchModel;
	using LGSSearchModel = com.selriro.brarivan.cloud.lists.LGSSearchModel;
	using LKDSearchModel = com.selriro.brarivan.cloud.lists.LKDSearchModel;
	using LoadMoreItemsResult = com.selriro.brarivan.cloud.lists.LoadMoreItemsResult;
	using WST4WGRSearchModel = com.selriro.brarivan.cloud.lists.WST4WGRSearchModel;
	using WST7FISearch = com.selriro.brarivan.cloud.beans.WST7FISearch;
	using WSTSearchModel = com.selriro.brarivan.cloud.lists.WSTSearchModel;
	using ServerEventType4FoodAppConst = com.selriro.brarivan.cloud.model.ServerEventType4FoodAppConst;
	using FoodAppUtils = com.selriro.brarivan.cloud.model.FoodAppUtils;
	using FoodAppZoomTopics = com.selriro.brarivan.cloud.model.FoodAppZoomTopics;
	using LGPHelp = com.selriro.brarivan.cloud.beans.LGPHelp;
	using IFoodAppMenueAction = com.selriro.brarivan.cloud.model.IFoodAppMenueAction;
	using FoodAppMenueAction = com.selriro.brarivan.cloud.model.FoodAppMenueAction;
	using MenuActionDescriptor = com.selriro.brarivan.cloud.model.MenuActionDescriptor;
	using DefaultServerEvent = com.selriro.brarivan.app.transfer.DefaultServerEvent;
	using com.selriro.brarivan.cloud.lists;
	using BrarivanArticle = com.selriro.brarivan.cloud.beans.BrarivanArticle;
	using LGB = com.selriro.brarivan.cloud.beans.LGB;
	using WST = com.selriro.brarivan.cloud.beans.WST;
	using ELLSearchModel = com.selriro.brarivan.cloud.lists.ELLSearchModel;
	using LRZSearchModel = com.selriro.brarivan.cloud.lists.LRZSearchModel;
	using WGRSearchModel = com.selriro.brarivan.cloud.lists.WGRSearchModel;
	using FoodApp = com.selriro.brarivan.cloud.app.FoodApp;
	using LIF = com.selriro.brarivan.cloud.beans.LIF;
	using LKD = com.selriro.brarivan.cloud.beans.LKD;
	using ServerEvent = com.selriro.brarivan.app.transfer.ServerEvent;
	using DataBeanMenuActionEvent = com.selriro.brarivan.cloud.beans.DataBeanMenuActionEvent;
	using BrarivanDataBeanIf = com.selriro.brarivan.cloud.beans.BrarivanDataBeanIf;
	using IBrarivanDataBeanContext = com.selriro.brarivan.cloud.beans.IBrarivanDataBeanContext;
	using IDataBeanMenuActionHandler = com.selriro.brarivan.cloud.beans.IDataBeanMenuActionHandler;
	using IObservedBrarivanDataBeanPropertyChannel = com.selriro.brarivan.cloud.beans.IObservedBrarivanDataBeanPropertyChannel;

	/// <summary>
	/// Acts as the filtered model's observer and incremental loading handler. It is also the
	/// data-bean context for the rows it shows.
	/// </summary>
	public class WST7ViewDetails4LGPTransaction : WST7ViewDetails2Transaction<LGP, LGB>, INotifyPropertyChanged, WST4WGRSearchModel.IIncrementalLoadingHandler<LGP>, IBrarivanDataBeanContext, IDataBeanMenuActionHandler, IObservedBrarivanDataBeanPropertyChannel
	{
		/// <summary>
		/// The getter returns the search text of the shared model, but only once a filtered model
		/// exists. The setter ignores every value, so assigning this property changes nothing.
		/// </summary>
		public string ObservedArtSearch
		{
			get
			{
				if (filteredModel != null)
				{
					return ((LGPSearchModel)SearchModel).ArtSearch;
				}
				return null;
			}
			set
			{
			}
		}

		/// <summary>
		/// Service activity handed to the base constructor. It only keeps the application reference
		/// next to the one the base class receives.
		/// </summary>
		private class WST7ViewDetails4LGPServiceActivity : DefaultServiceActivity<LGP, LGB>
		{
			private readonly FoodApp sellyapp;

			public WST7ViewDetails4LGPServiceActivity(FoodApp sellyapp) : base(sellyapp)
			{

				this.sellyapp = sellyapp;
			}
		}

		/// <summary>
		/// Fills a new filtered model from the shared model's list, selection and parent.
		/// </summary>
		private class BeanTransporterAnonymousInnerClassHelper : BeanTransporter<LGP>
		{
			private readonly SearchModelIf<LGP, LGB> srcModel;
			private readonly LGPSearchModel destModel;

			public BeanTransporterAnonymousInnerClassHelper(SearchModelIf<LGP, LGB> srcModel, LGPSearchModel destModel)
			{
				this.srcModel = srcModel;
				this.destModel = destModel;
			}

			public virtual void getFilteredList(com.selriro.brarivan.j2pcl.util.J2CList<LGP> source, com.selriro.brarivan.j2pcl.util.J2CList<LGP> dest)
			{
				bool extendLoad = false;
				// extendLoad is true only when RealArtCount > 0, FetchOffset >= 0, FetchCount > 0
				// and FetchCount >= RealArtCount. For example, RealArtCount 50 with FetchCount 50
				// gives true, while FetchCount 20 gives false. The non-short-circuit | evaluates
				// every operand.
				extendLoad = !(destModel.RealArtCount <= 0 | destModel.FetchOffset < 0 | destModel.FetchCount <= 0 | destModel.FetchCount < destModel.RealArtCount);
				destModel.addAll(srcModel.List, srcModel.Selected, srcModel.Parent, extendLoad);
			}
		}

		/// <summary>
		/// Returning true marks this transaction as an observer of the search model.
		/// </summary>
		protected internal override bool SearchModelObserver
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Swipe actions for a row whose Added2BasketME is &gt;= 0. The other vector is used when
		/// it is below 0.
		/// </summary>
		private readonly com.selriro.brarivan.j2pcl.util.J2CVector<IFoodAppMenueAction> LEFT_CELL_SWIPED_ACTIONS_ADDED2BASKET;
		private readonly com.selriro.brarivan.j2pcl.util.J2CVector<IFoodAppMenueAction> LEFT_CELL_SWIPED_ACTIONS_NOT_ADDED2BASKET;

		/// <summary>
		/// Menu action attached to the help row that offers an extended search.
		/// </summary>
		private readonly IFoodAppMenueAction WST4SEARCH_FIND_EXTENDED;

		private readonly ELLSearchModel ellModel;
		private readonly LKDSearchModel lkdModel;
		private readonly LGOSearchModel lgoModel;
		private readonly LGSSearchModel lgsModel;
		private readonly LGBSearchModel lgbModel;
		/// <summary>
		/// The iseditposme flag picks the swipe actions. When false, they act on the basket through
		/// BSP_DML. When true, they act on the LGP position through LGP_DML, and both swipe vectors
		/// are the same instance, so added and not-added rows show the same actions.
		/// </summary>
		public WST7ViewDetails4LGPTransaction(FoodApp sellyapp, LGP aselected, Type caller, string title, ELLSearchModel ellModel, LKDSearchModel lkdModel, LGOSearchModel lgoModel, LGSSearchModel lgsModel, LGBSearchModel lgbModel, bool iseditposme) : base(sellyapp, TransactionType4FoodApp.WST7VIEWDETAILS4LGP_TRANSACTION, aselected, caller, title, new WST7ViewDetails4LGPServiceActivity(sellyapp))
		{


			this.ellModel = ellModel;
			this.lkdModel = lkdModel;
			this.lgoModel = lgoModel;
			this.lgsModel = lgsModel;
			this.lgbModel = lgbModel;

			IFoodAppMenueAction ADD_2_COLDSTORE = new FoodAppMenueAction(ServerEventType4FoodAppConst.BSP_DML, MenuActionDescriptor.ADD_2_COLDSTORE, sellyapp.Resources.getString("action_wst_add_2_coldstore"));
			IFoodAppMenueAction ADD_2_EKT_DIALOG = new FoodAppMenueAction(ServerEventType4FoodAppConst.EKP_DML, MenuActionDescriptor.ADD_2_EKL_SELECT_DLG, sellyapp.Resources.getString("action_wst_add_2_ekl"));
			IFoodAppMenueAction WST4SEARCH_FIND_EXTENDED_ACTION = new FoodAppMenueAction(ServerEventType4FoodAppConst.WST7_SEARCH, MenuActionDescriptor.WST4SEARCH_FIND_ALTERNATIVE, sellyapp.Resources.getString("action_wst4search_find_alternative"));
			WST4SEARCH_FIND_EXTENDED = WST4SEARCH_FIND_EXTENDED_ACTION;
			if (!iseditposme)
			{
				IFoodAppMenueAction INCR_BSP_ME = new FoodAppMenueAction(ServerEventType4FoodAppConst.BSP_DML, MenuActionDescriptor.INCR_BSP_ME, sellyapp.Resources.getString("action_wst_add_2_basket"));
				IFoodAppMenueAction SET_BSP_ME = new FoodAppMenueAction(ServerEventType4FoodAppConst.BSP_DML, MenuActionDescriptor.SET_BSPME, sellyapp.Resources.getString("action_wst_add_x_2_basket"));
				IFoodAppMenueAction DELETE_BSP = new FoodAppMenueAction(ServerEventType4FoodAppConst.BSP_DML, MenuActionDescriptor.DELETE_BSP, sellyapp.Resources.getString("action_wst_remove_from_basket"));

				LEFT_CELL_SWIPED_ACTIONS_ADDED2BASKET = new J2CVector<IFoodAppMenueAction>(new IFoodAppMenueAction[]{INCR_BSP_ME, SET_BSP_ME, DELETE_BSP, ADD_2_COLDSTORE, WST4SEARCH_FIND_EXTENDED_ACTION});
				LEFT_CELL_SWIPED_ACTIONS_NOT_ADDED2BASKET = new J2CVector<IFoodAppMenueAction>(new IFoodAppMenueAction[]{INCR_BSP_ME, SET_BSP_ME, ADD_2_COLDSTORE, WST4SEARCH_FIND_EXTENDED_ACTION});
			}
			else
			{
				IFoodAppMenueAction INCR_EXP_ME = new FoodAppMenueAction(ServerEventType4FoodAppConst.LGP_DML, MenuActionDescriptor.INCR_POS_ME, sellyapp.Resources.getString("action_wst_add_2_poslgp"));
				IFoodAppMenueAction SET_EXP_ME = new FoodAppMenueAction(ServerEventType4FoodAppConst.LGP_DML, MenuActionDescriptor.SET_POSME, sellyapp.Resources.getString("action_wst_add_x_2_poslgp"));
				IFoodAppMenueAction DELETE_EXP = new FoodAppMenueAction(ServerEventType4FoodAppConst.LGP_DML, MenuActionDescriptor.DELETE_LGP, sellyapp.Resources.getString("action_wst_remove_from_lgp"));

				LEFT_CELL_SWIPED_ACTIONS_ADDED2BASKET = new J2CVector<IFoodAppMenueAction>(new IFoodAppMenueAction[]{INCR_EXP_ME, SET_EXP_ME, DELETE_EXP, ADD_2_COLDSTORE, WST4SEARCH_FIND_EXTENDED_ACTION});
				LEFT_CELL_SWIPED_ACTIONS_NOT_ADDED2BASKET = LEFT_CELL_SWIPED_ACTIONS_ADDED2BASKET;
			}

			// Stores the current filter key in currentcrc, so the first notifyDataSetChanged
			// rebuilds only if the filters changed since construction.
			this.checkLGPConsistency();
		}

		/// <summary>
		/// The unfiltered source is always the application's shared LGP search model.
		/// </summary>
		protected internal override SearchModelIf<LGP, LGB> SearchModel
		{
			get
			{
				return sellyapp.PresentationModel.LGPSearchModel;
			}
		}


		/// <summary>
		/// Copies the paging counters and search text from the shared model before filling.
		/// BeanTransporterAnonymousInnerClassHelper then decides extendLoad from those copied
		/// counters.
		/// </summary>
		protected internal override SearchModelIf<LGP, LGB> createAndFillFilteredModel()
		{
			LGPSearchModel lgpModel = new LGPSearchModel(sellyapp, this, true, true);
			lgpModel.RealArtCount = sellyapp.PresentationModel.LGPSearchModel.RealArtCount;
			lgpModel.FetchOffset = sellyapp.PresentationModel.LGPSearchModel.FetchOffset;
			lgpModel.FetchCount = sellyapp.PresentationModel.LGPSearchModel.FetchCount;
			lgpModel.ArtSearch = sellyapp.PresentationModel.LGPSearchModel.ArtSearch;

			this.fillFilteredModel(lgpModel, new BeanTransporterAnonymousInnerClassHelper(this.SearchModel, lgpModel));
			return lgpModel;
		}

		/// <summary>
		/// Index 0 marks that empty-result handling has run. Index 1 marks that a WST7 search
		/// success has arrived. Index 2 holds whether addNoResultsInfo added a no-results row.
		/// </summary>
		private readonly bool[] emptyResultMessagesReceived = new bool[3];

		private void resetEmptyResultMessageInfo()
		{
			emptyResultMessagesReceived[0] = false;
			emptyResultMessagesReceived[1] = false;
			emptyResultMessagesReceived[2] = false;
		}

		/// <summary>
		/// A built key always ends with ";", so "x" never matches one, and the next consistency
		/// check reports a change.
		/// </summary>
		internal void resetFilters()
		{
			currentcrc = "x";
			this.resetEmptyResultMessageInfo();
		}

		private string currentcrc = "x";

		/// <summary>
		/// Joins the trimmed search text, the selected ids and the filter id, isAll and isNone of
		/// the LGO, LGS and LGB models into one ";"-separated key, writing "null" for missing
		/// parts. It returns true when the key equals the stored one. Otherwise it stores the new
		/// key and returns false, so a second call with unchanged filters returns true.
		/// </summary>
		private bool checkLGPConsistency()
		{
			string cr = "";

			if (!string.IsNullOrWhiteSpace(ObservedArtSearch))
			{
				cr += ObservedArtSearch.Trim();
			}
			cr += ";";
			LIF lif = ellModel.Selected;
			LKD lkd = lkdModel.Selected;
			LGO lgo = lgoModel.Selected;
			LGS lgs = lgsModel.Selected;
			LGB lgb = lgbModel.Selected;

			cr += (lif != null ? lif.id.toPlainString() : "null") + ";";
			cr += (lkd != null ? lkd.id.toPlainString() : "null") + ";";
			cr += (lgo != null ? lgo.id.toPlainString() : "null") + ";" + (lgoModel.SELECTED_FILTER_ID != null ? lgoModel.SELECTED_FILTER_ID.ToString() : "null") + ";" + lgoModel.isAll.ToString() + ";" + lgoModel.isNone.ToString() + ";";
			cr += (lgs != null ? lgs.id.toPlainString() : "null") + ";" + (lgsModel.SELECTED_FILTER_ID != null ? lgsModel.SELECTED_FILTER_ID.ToString() : "null") + ";" + lgsModel.isAll.ToString() + ";" + lgsModel.isNone.ToString() + ";";
			cr += (lgb != null ? lgb.id.toPlainString() : "null") + ";" + (lgbModel.SELECTED_FILTER_ID != null ? lgbModel.SELECTED_FILTER_ID.ToString() : "null") + ";" + lgbModel.isAll.ToString() + ";" + lgbModel.isNone.ToString() + ";";

			if (cr == currentcrc)
			{
				return true;
			}

			this.currentcrc = cr;
			return false;
		}

		/// <summary>
		/// Each call also records the key, so only the first call after a filter change reports
		/// true.
		/// </summary>
		private bool needsUpdate()
		{
			return !this.checkLGPConsistency();
		}

		/// <summary>
		/// Runs when the shared model changes. It rebuilds the filtered list when the filters
		/// changed or the shared offset is &lt;= 0, and otherwise appends the newly fetched page.
		/// Observer notification is muted during the work and restored in finally, which also runs
		/// on the early return.
		/// </summary>
		public override void notifyDataSetChanged(com.selriro.brarivan.j2pcl.util.J2CList<LGP> observedList)
		{
			bool doSearch = true;

			if (filteredModel == null)
			{
				return;
			}

			bool notifyObservers = ((LGPSearchModel)filteredModel).NotifyObservers;
			LGP selected = ((LGPSearchModel)filteredModel).Selected;

			bool synchronizeGUI = this.needsUpdate();
			try
			{
				((LGPSearchModel)filteredModel).NotifyObservers = false;

				// doSearch is always true here, so this branch forces a full GUI resync. The
				// selection is taken from the shared model.
				if (synchronizeGUI || sellyapp.PresentationModel.LGPSearchModel.FetchOffset <= 0)
				{
					((LGPSearchModel)filteredModel).clear(SearchModel.Parent);
					selected = sellyapp.PresentationModel.LGPSearchModel.Selected;
					synchronizeGUI |= doSearch;
				}
				else if (((LGPSearchModel)filteredModel).FetchCount >= sellyapp.PresentationModel.LGPSearchModel.FetchCount)
				{
					((LGPSearchModel)filteredModel).FetchCount = 0;
					// A filtered FetchCount at or above the shared one means no new page arrived.
					// The count is zeroed and the case is reported instead of appended.
					this.sellyapp.handleException(new Exception("WST7ViewDetails4LGPTransaction: FilteredModel.FetchCount out of sync!"));
					return;
				}

				((LGPSearchModel)filteredModel).RealArtCount = sellyapp.PresentationModel.LGPSearchModel.RealArtCount;
				((LGPSearchModel)filteredModel).FetchOffset = sellyapp.PresentationModel.LGPSearchModel.FetchOffset;
				((LGPSearchModel)filteredModel).FetchCount = sellyapp.PresentationModel.LGPSearchModel.FetchCount;
				((LGPSearchModel)filteredModel).ArtSearch = sellyapp.PresentationModel.LGPSearchModel.ArtSearch;

				// Drops from the shared list every item the filtered model already holds, so
				// addAll receives only new rows. The loop runs backwards so RemoveAt does not
				// shift indices still to be visited.
				for (int i = SearchModel.List.Count - 1; i >= 0; i--)
				{
					if (filteredModel.getItem(SearchModel.List[i]) != null)
					{
						SearchModel.List.RemoveAt(i);
					}
				}

				bool extendLoad = false;
				if (synchronizeGUI)
				{
					// Same extendLoad rule as in the transporter, applied only on a full rebuild;
					// the append path passes false.
					extendLoad = !(((LGPSearchModel)filteredModel).RealArtCount <= 0 | ((LGPSearchModel)filteredModel).FetchOffset < 0 | ((LGPSearchModel)filteredModel).FetchCount <= 0 | ((LGPSearchModel)filteredModel).FetchCount < ((LGPSearchModel)filteredModel).RealArtCount);
				}
				((LGPSearchModel)filteredModel).addAll(SearchModel.List, selected, SearchModel.Parent, extendLoad);

				// On the append path, new filtered items are copied to the bound collection. For
				// example, with 20 observed and 35 filtered, items 20 to 34 are added; null items
				// are skipped.
				if (this._observedLGPModel != null && !synchronizeGUI)
				{
					for (int fetchCount = ((LGPSearchModel)filteredModel).size(), _observedLGPModelCount = this._observedLGPModel.Count; _observedLGPModelCount < fetchCount; _observedLGPModelCount++)
					{
						LGP data = ((LGPSearchModel)filteredModel).getItem(_observedLGPModelCount);
						if (data != null)
						{
							this._observedLGPModel.Add(data);
						}
					}
				}

				// A full rebuild resets the status, while an append only initializes it.
				if (synchronizeGUI)
				{
					resetStatus();
				}
				else
				{
					initializeStatus();
				}

				this.prefetchModelServices();
			}
			finally
			{
				((LGPSearchModel)filteredModel).NotifyObservers = notifyObservers;
				// The change is broadcast only after notifications are re-enabled, and extended
				// search is re-enabled for the new list.
				if (synchronizeGUI)
				{
					((LGPSearchModel)filteredModel).notifyDataHasChanged();

					reEnableExtendedSearch(filteredModel.List);
				}
				this.synchronizeGUI();
			}

		}

		/// <summary>
		/// Does nothing unless extendedSearch is true. In that case it resets the extended search
		/// and starts both searches. It returns true if either search started, and false if an
		/// exception was reported.
		/// </summary>
		public bool doPerformSearch(string asearch, bool extendedSearch)
		{
			bool searchStarted = false;
			try
			{
				if (extendedSearch)
				{
					resetExtendedSearch();
				}
				if (extendedSearch)
				{
					searchStarted |= this.doPerformPrinsSearch(asearch, false, null);
					searchStarted |= this.doPerformWST7Search(asearch, false, null);
				}
			}
			catch (Exception ex)
			{
				sellyapp.handleException(ex);
			}
			return searchStarted;
		}

		/// <summary>
		/// Filters the shared list by the search text and rebuilds the filtered model only if the
		/// result differs from what it already shows. It returns false when the filtered model is
		/// missing or nothing changed. finally re-enables extended search even on the unchanged
		/// path.
		/// </summary>
		private bool doPerformSearch0(string asearch)
		{
			if (filteredModel == null)
			{
				return false;
			}

			ObservedArtSearch = asearch;

			bool notifyObservers = ((LGPSearchModel)filteredModel).NotifyObservers;
			bool synchronizeGUI = false;
			try
			{
				// SEARCH PROCESS - filter LGP for asearch text
				// final searchForString criteria
				List<LGP> lgpList = (List<LGP>)SearchModel.List;
				List<LGP> filteredList = lgpList;
				if (!TextUtils.isEmpty(asearch))
				{
					asearch = asearch.Trim().ToLower();
					// Split(null) splits on whitespace. Each word narrows the list left by the
					// previous word, so a row must match every word. An empty word, from doubled
					// spaces, matches every row, because Contains("") is true.
					string[] words = asearch.Split(null);
					for (int i = 0; i < words.Length; i++)
					{
						string wordUml = FoodAppUtils.replaceUml(words[i]);
						filteredList = lgpList.FindAll(algp =>
						{
							// Remark or header rows are never search results.
							if (algp == null || algp.RemarkOrHeader)
							{
								return false;
							}
							string name = FoodAppUtils.replaceUml(algp.Name);
							string lifName = FoodAppUtils.replaceUml(algp.LIFName);
							string brand = FoodAppUtils.replaceUml(algp.WST0 != null ? algp.WST0.brand : null);
							string ean = FoodAppUtils.replaceUml(algp.WST0 != null ? algp.WST0.ean : null);
							// BSTNr is compared against the raw lowercased word. The other fields
							// are compared against the word after replaceUml.
							if (!TextUtils.isEmpty(algp.BSTNr) && algp.BSTNr.ToLower().Contains(words[i]))
							{
								return true;
							}
							return name.Contains(wordUml) || brand.Contains(wordUml) || ean.Contains(wordUml) || lifName.Contains(wordUml);
						});
						lgpList = filteredList;
					}
				}
				// check vs previously filtered LGP to avoid reset on extendSearch in case of no new results
				bool doupdate = !(filteredList.Count == filteredModel.size());
				if (!doupdate)
				{
					// crosscheck
					for (int i = 0; i < filteredList.Count; i++)
					{
						if (filteredModel.getItem(filteredList[i]) == null)
						{
							doupdate = true;
							break;
						}
					}
				}
				if (!doupdate)
				{
					return false;
				}
				// EON SEARCH PROCESS
				synchronizeGUI = true;
				((LGPSearchModel)filteredModel).NotifyObservers = false;

				// reset all previous extended search info of search modell - must do this, as on empty extension searches we have to return false results for WST7,prins_lgp searches
				resetEmptyResultMessageInfo();
				// The selection is kept across the clear and re-add.
				LGP selected = filteredModel.Selected;
				((LGPSearchModel)filteredModel).clear(SearchModel.Parent);
				((LGPSearchModel)filteredModel).addAll(filteredList, selected, SearchModel.Parent);
				// Its empty-result flags were just reset, so this call always reaches
				// addEmptyResultMsg0.
				addEmptyResultMsg(this.ObservedArtSearch);
				resetStatus();
				this.prefetchModelServices();
			}
			finally
			{
				((LGPSearchModel)filteredModel).NotifyObservers = notifyObservers;
				if (synchronizeGUI)
				{
					((LGPSearchModel)filteredModel).notifyDataHasChanged();
					this.synchronizeGUI();
				}

				reEnableExtendedSearch(filteredModel.List);

			}
			return true;
		}

		/// <summary>
		/// Only the first success after a reset counts. If empty-result handling already ran and
		/// the extended WST7 model has rows, the help row is added now.
		/// </summary>
		public override void onNotifyWST7SearchSucceeded(string asearch, WSTSearchModel amodel, ELLSearchModel alifmodel, LRZSearchModel alrzmodel, WGRSearchModel awgrmodel, WST7FISearch afiSearch)
		{
			base.onNotifyWST7SearchSucceeded(asearch, amodel, alifmodel, alrzmodel, awgrmodel, afiSearch);
			if (!emptyResultMessagesReceived[1])
			{
				emptyResultMessagesReceived[1] = true;
				if (emptyResultMessagesReceived[0] && !ExtendedWST7SearchModel.Empty)
				{
					addEmptyResultMsg0(asearch, true);
				}
			}
		}

		/// <summary>
		/// Runs the empty-result handling at most once per reset of the flags.
		/// </summary>
		private bool addEmptyResultMsg(string artSearch)
		{
			if (emptyResultMessagesReceived[0])
			{
				return false;
			}
			return addEmptyResultMsg0(artSearch, false);
		}

		/// <summary>
		/// Adds the help row only once a WST7 success has arrived with a non-empty extended model.
		/// The local search and the WST7 callback can come in either order, and whichever arrives
		/// second adds the row. On the callback path, index 2 decides, so the help row appears only
		/// if a no-results row was added first.
		/// </summary>
		private bool addEmptyResultMsg0(string artSearch, bool onNotifyWST7Search)
		{
			emptyResultMessagesReceived[0] = true;

			if (filteredModel == null)
			{
				return false;
			}
			bool notifyObservers = ((LGPSearchModel)filteredModel).NotifyObservers;
			bool synchronizeGUI = false;
			try
			{
				((LGPSearchModel)filteredModel).NotifyObservers = false;
				if (!onNotifyWST7Search)
				{
					// Sets both index 2 and synchronizeGUI to the outcome of adding the no-results
					// row.
					emptyResultMessagesReceived[2] = synchronizeGUI = ((LGPSearchModel)filteredModel).addNoResultsInfo(artSearch);
				}
				if (synchronizeGUI || (onNotifyWST7Search && emptyResultMessagesReceived[2]))
				{
					if (emptyResultMessagesReceived[1] && !ExtendedWST7SearchModel.Empty)
					{
						LGPHelp help = new LGPHelp(FoodAppUtils.nextUniqueID(), FoodAppZoomTopics.ZOOM_LGP_EXT_RESULTS, sellyapp.Resources.getString("zoom_lgpnoresults_01"));
						((LGPSearchModel)filteredModel).add(help, false);
						// Tapping the help row triggers the extended-search action.
						help.MenueAction = WST4SEARCH_FIND_EXTENDED;
						synchronizeGUI = true;
					}
				}
			}
			catch (Exception ex)
			{
				sellyapp.handleException(ex);
			}
			finally
			{
				((LGPSearchModel)filteredModel).NotifyObservers = notifyObservers;
				if (synchronizeGUI)
				{
					((LGPSearchModel)filteredModel).notifyDataHasChanged();
					this.synchronizeGUI();
				}
			}
			return synchronizeGUI;
		}

		/// <summary>
		/// Detaches from the filtered model after the base commit and clears it, along with the
		/// cached bound collection.
		/// </summary>
		public override void commit()
		{
			base.commit();

			if (filteredModel != null)
			{
				filteredModel.unregisterObserver(this);

				((LGPSearchModel)filteredModel).dismissObservableViewModel();

				((LGPSearchModel)filteredModel).IncrementalLoadingHandler = null;
				_observedLGPModel = null;
				filteredModel = null;
			}
		}

		private ObservableCollection<LGP> _observedLGPModel;
		/// <summary>
		/// Each read makes this transaction the incremental loading handler, and the first read
		/// caches the observable view. It needs filteredModel to be set.
		/// </summary>
		public ObservableCollection<LGP> ObservedBrarivanArticleSearchModel
		{
			get
			{
				if (((LGPSearchModel)filteredModel).IncrementalLoadingHandler != this)
				{
					((LGPSearchModel)filteredModel).IncrementalLoadingHandler = this;
				}

				if (_observedLGPModel == null)
				{
					_observedLGPModel = ((LGPSearchModel)filteredModel).ObservableViewModel;
				}
				return _observedLGPModel;
			}
		}

		public LGP ObservedBrarivanArticleSelected
		{
			get
			{
				return filteredModel.Selected;
			}
			set
			{
				this.onItemSelected(value);
			}
		}

		/// <summary>
		/// A null value or the current selection is ignored. Otherwise the selection changes, and
		/// prefetch and GUI sync follow.
		/// </summary>
		private void onItemSelected(LGP algp)
		{

			try
			{
				if (algp == null)
				{
					return;
				}
				if (algp.Equals(filteredModel.Selected))
				{
					return;
				}
				filteredModel.Selected = algp;
				this.prefetchModelServices();
				synchronizeGUI();
			}
			catch (Exception ex)
			{
				sellyapp.handleException(ex);
			}
		}

		/// <summary>
		/// Takes the WST from the master bean, falling back to the child bean. The selected
		/// supplier is kept only if it is a LIF or ZLF whose id matches the WST's lifId. Otherwise
		/// the supplier is looked up by lifId in the shared ELL list, with any LKD usable for DML.
		/// The resolved LIF is passed in two argument positions.
		/// </summary>
		public override void OnDataBeanMenuAction(BrarivanDataBeanIf masterBean, BrarivanDataBeanIf childBean, IFoodAppMenueAction _action)
		{
			try
			{
				setCurrentDataBeanMenuAction(masterBean, childBean, _action);

				bool isMaster = masterBean != null && masterBean is BrarivanArticle;
				bool isChild = childBean != null && childBean is BrarivanArticle;

				BrarivanArticle masterArtBean = isMaster ?(BrarivanArticle) masterBean : null;
				BrarivanArticle childArtBean = isChild ?(BrarivanArticle) childBean : null;

				WST masterWST = masterArtBean != null ? masterArtBean.WST0 : null;
				WST childWST = childArtBean != null ? childArtBean.WST0 : null;
				WST _wst = masterWST != null ? masterWST : childWST;
				BigDecimal lifId = _wst != null ? _wst.lifId : null;

				LIF selectedLIF = ellModel.Selected;
				LKD selectedLKD = lkdModel.Selected;
				if (selectedLIF == null || (!selectedLIF.IsLIF && !selectedLIF.IsZLF) || !selectedLIF.id.Equals(lifId))
				{
					selectedLIF = LIF.instance(lifId, this.sellyapp.PresentationModel.ELLSearchModel.List);
					selectedLKD = selectedLIF.getAnyLKD4DML();
				}

				this._OnDataBeanMenuAction(masterBean, childBean, _action, _observedLGPModel, masterArtBean != null ? masterArtBean.LGP0 : null, selectedLIF, selectedLIF, selectedLKD);
			}
			catch (Exception ex)
			{
				sellyapp.handleException(ex);
			}
		}

		/// <summary>
		/// Resolves the supplier and LKD the same way as the menu handler. When the base handler
		/// reports a change, it writes the row's LGP back at its own index, which raises a Replace
		/// notification on the ObservableCollection so bound views redraw that row.
		/// </summary>
		public override void ObservedPropertyChanged(BrarivanDataBeanIf _source, string property, object value)
		{
			try
			{
				BrarivanArticle source = _source != null && _source is BrarivanArticle ? (BrarivanArticle)_source : null;
				WST wst = source != null ? source.WST0 : null;

				BigDecimal lifId = wst != null ? wst.lifId : null;

				LIF selectedLIF = ellModel.Selected;
				LKD selectedLKD = lkdModel.Selected;
				if (selectedLIF == null || (!selectedLIF.IsLIF && !selectedLIF.IsZLF) || !selectedLIF.id.Equals(lifId))
				{
					selectedLIF = LIF.instance(lifId, this.sellyapp.PresentationModel.ELLSearchModel.List);
					selectedLKD = selectedLIF.getAnyLKD4DML();
				}

				if (_ObservedPropertyChanged((BrarivanArticle) _source, property, value, selectedLKD) && this._observedLGPModel != null && this._observedLGPModel.Contains(((BrarivanArticle) _source).LGP0))
				{
					this._observedLGPModel[this._observedLGPModel.IndexOf(((BrarivanArticle)_source).LGP0)] = ((BrarivanArticle)_source).LGP0;
				}
			}
			catch (Exception ex)
			{
				sellyapp.handleException(ex);
			}
		}

		/// <summary>
		/// Returns null for a null source, a row without a WST, or any event other than a left-cell
		/// swipe.
		/// </summary>
		public override J2CList<IFoodAppMenueAction> getDataBeanMenuActions(BrarivanDataBeanIf _source, DataBeanMenuActionEvent eventsource)
		{
			if (_source == null)
			{
				return null;
			}
			BrarivanArticle artBean = (BrarivanArticle)_source;
			if (artBean.WST0 == null)
			{
				return null;
			}

			J2CVector<IFoodAppMenueAction> menueactions = null;
			if (eventsource == DataBeanMenuActionEvent.LEFTCELL_SWIPED)
			{
				if (artBean.Added2BasketME >= 0)
				{
					menueactions = LEFT_CELL_SWIPED_ACTIONS_ADDED2BASKET;
				}
				else
				{
					menueactions = LEFT_CELL_SWIPED_ACTIONS_NOT_ADDED2BASKET;
				}
			}
			return menueactions;
		}

		/// <summary>
		/// Serves as both the lock object and the slot holding the last paging request.
		/// </summary>
		private readonly ServerEvent[] fetchMoreItemsBusy = new ServerEvent[1];

		/// <summary>
		/// Returns an empty result while the previous paging event is unfinished. Otherwise it
		/// creates a page-down request and runs it. The result always has Count 0, and offset,
		/// count and realcount are not used.
		/// </summary>
		public LoadMoreItemsResult fetchMoreItems(int offset, int count, int realcount)
		{
			lock (fetchMoreItemsBusy)
			{
				if (fetchMoreItemsBusy[0] != null && !fetchMoreItemsBusy[0].IsFinished)
				{
					return this.dummyFetchMoreItems0(offset, count, realcount);
				}

				fetchMoreItemsBusy[0] = new DefaultServerEvent(new Property[]{new Property("_LGL", "LGP_REQUEST_RANGE", "PAGEDOWN")}, ServerEventType4FoodAppConst.LGP_SEARCHED_FROMLGP4LGBDETAILS);
			}

			return this.fetchMoreItems0(offset, count, realcount);
		}

		private LoadMoreItemsResult dummyFetchMoreItems0(int offset, int count, int realcount)
		{
			return new LoadMoreItemsResult { Count = 0 };
		}

		/// <summary>
		/// Reads the event under the lock but executes it outside, so the lock is not held during
		/// the request.
		/// </summary>
		private LoadMoreItemsResult fetchMoreItems0(int offset, int count, int realcount)
		{
			try
			{
				ServerEvent evt = null;
				lock (fetchMoreItemsBusy)
				{
					evt = fetchMoreItemsBusy[0];
				}
				if (evt != null)
				{
					this.sellyapp.executeRequest(evt);
				}
			}
			catch (Exception ex)
			{
				this.sellyapp.handleException(ex);
			}

			return new LoadMoreItemsResult { Count = 0 };
		}
	}

}
