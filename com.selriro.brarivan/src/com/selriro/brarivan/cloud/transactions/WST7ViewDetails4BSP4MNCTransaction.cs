/*
 * Keeps a private filtered copy of the app-wide BSP4MNC search model, exposes it to a view as an
 * observable collection and a selected item, and handles the menu actions offered on its rows. The
 * copy is rebuilt in notifyDataSetChanged only when the ';'-joined id string of the shared list
 * differs from the one last stored in crcWSTId. Each rebuild of a model runs with its observers
 * switched off and ends with a single change notification. Menu actions enter through
 * OnDataBeanMenuAction and are dispatched by server event type and descriptor.
 * getDataBeanMenuActions builds the long-click menu, and commit detaches and drops both the
 * filtered model and its observable view.
 */
namespace com.selriro.brarivan.cloud.transactions
{

	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.ComponentModel;
	using System.Text;
	using DefaultServerEvent = com.selriro.brarivan.app.transfer.DefaultServerEvent;
	using ServerEvent = com.selriro.brarivan.app.transfer.ServerEvent;
	using BSP4MNC = com.selriro.brarivan.cloud.beans.BSP4MNC;
	using BSP4MNCReportEntryPLBReported = com.selriro.brarivan.cloud.beans.BSP4MNCReportEntryPLBReported;
	using DataBeanMenuActionEvent = com.selriro.brarivan.cloud.beans.DataBeanMenuActionEvent;
	using EKS = com.selriro.brarivan.cloud.beans.EKS;
	using IDataBeanMenuActionHandler = com.selriro.brarivan.cloud.beans.IDataBeanMenuActionHandler;
	using IfBSP4MNCReportEntry = com.selriro.brarivan.cloud.beans.IfBSP4MNCReportEntry;
	using IObservedBrarivanDataBeanPropertyChannel = com.selriro.brarivan.cloud.beans.IObservedBrarivanDataBeanPropertyChannel;
	using IBrarivanDataBeanContext = com.selriro.brarivan.cloud.beans.IBrarivanDataBeanContext;
	using MNC = com.selriro.brarivan.cloud.beans.MNC;
	using PLB = com.selriro.brarivan.cloud.beans.PLB;
	using BrarivanArticle = com.selriro.brarivan.cloud.beans.BrarivanArticle;
	using BrarivanDataBeanIf = com.selriro.brarivan.cloud.beans.BrarivanDataBeanIf;
	using TransactionInfoMessage = com.selriro.brarivan.cloud.beans.TransactionInfoMessage;
	using WST7FISearch = com.selriro.brarivan.cloud.beans.WST7FISearch;
	using FoodApp = com.selriro.brarivan.cloud.app.FoodApp;
	using BSP4MNCSearchModel = com.selriro.brarivan.cloud.lists.BSP4MNCSearchModel;
	using ELLSearchModel = com.selriro.brarivan.cloud.lists.ELLSearchModel;
	using LRZSearchModel = com.selriro.brarivan.cloud.lists.LRZSearchModel;
	using com.selriro.brarivan.cloud.lists;
	using WGRSearchModel = com.selriro.brarivan.cloud.lists.WGRSearchModel;
	using WSTSearchModel = com.selriro.brarivan.cloud.lists.WSTSearchModel;
	using ServerEventType4FoodApp = com.selriro.brarivan.cloud.model.ServerEventType4FoodApp;
	using ServerEventType4FoodAppConst = com.selriro.brarivan.cloud.model.ServerEventType4FoodAppConst;
	using ServerEventType4FoodAppEnum = com.selriro.brarivan.cloud.model.ServerEventType4FoodAppEnum;
	using IFoodAppMenueAction = com.selriro.brarivan.cloud.model.IFoodAppMenueAction;
	using FoodAppMenueAction = com.selriro.brarivan.cloud.model.FoodAppMenueAction;
	using MenuActionDescriptor = com.selriro.brarivan.cloud.model.MenuActionDescriptor;
	using PLBObserver = com.selriro.brarivan.cloud.receiver.PLBObserver;
	using FoodAppUtils = com.selriro.brarivan.cloud.model.FoodAppUtils;
	using BigDecimal = com.selriro.brarivan.j2pcl.math.BigDecimal;
	using com.selriro.brarivan.j2pcl.util;
	using TextUtils = android.text.TextUtils;
	using Property = weldedex.brarivan.transfer.Property;

	public class WST7ViewDetails4BSP4MNCTransaction : WST7ViewDetails2Transaction<BSP4MNC, MNC>, INotifyPropertyChanged, IBrarivanDataBeanContext, IDataBeanMenuActionHandler, IObservedBrarivanDataBeanPropertyChannel, PLBObserver
	{

		/// <summary>
		/// Cached observable view of the filtered model; filled lazily by the getter and set back
		/// to null on commit.
		/// </summary>
		private ObservableCollection<BSP4MNC> _observedBSPModel;
		/// <summary>
		/// Id string of the shared list as recorded by the last checkAndSetCRCId call, used to
		/// detect list changes.
		/// </summary>
		private string crcWSTId = "";

		/// <summary>
		/// Passes this transaction's type and a new service activity to the base class; no other
		/// state is set up here.
		/// </summary>
		public WST7ViewDetails4BSP4MNCTransaction(FoodApp sellyapp, BSP4MNC aselected, Type caller, string title) : base(sellyapp, TransactionType4FoodApp.WST7VIEWDETAILS4BSP4MNC_TRANSACTION, aselected, caller, title, new WST7ViewDetails4BSP4MNCServiceActivity(sellyapp))
		{
		}

		/// <summary>
		/// {@inheritDoc}
		/// </summary>
		protected internal override bool SearchModelObserver
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// {@inheritDoc}
		/// </summary>
		protected internal override SearchModelIf<BSP4MNC, MNC> SearchModel
		{
			get
			{
				// Source of all data: the shared model in the presentation model, which the
				// filtered model copies.
				return sellyapp.PresentationModel.BSP4MNCSearchModel;
			}
		}

		/// <summary>
		/// return true iff wst list does not change.
		/// </summary>
		/// <returns> </returns>
		private bool checkAndSetCRCId()
		{
			// Joins the ids of the non-null entries with ';', so ids 12 and 7 give "12;7". Order
			// counts, so the same ids in another order are treated as a change.
			StringBuilder wstids = new StringBuilder();
			foreach (BrarivanArticle article in SearchModel.List)
			{
				if (article != null)
				{
					if (wstids.Length > 0)
					{
						wstids.Append(";");
					}
					wstids.Append(((BSP4MNC) article).id.toPlainString());
				}
			}
			// The comparison must happen before the overwrite below, otherwise the method would
			// always return true.
			bool res = wstids.ToString().Equals(crcWSTId);
			crcWSTId = wstids.ToString();
			return res;
		}

		/// <summary>
		/// {@inheritDoc}
		/// </summary>
		protected internal override SearchModelIf<BSP4MNC, MNC> createAndFillFilteredModel()
		{
			BSP4MNCSearchModel filteredList = new BSP4MNCSearchModel(sellyapp, this, true);
			// Records the current id string so that a later notifyDataSetChanged rebuilds only if
			// the shared list has changed since this copy; the return value is not needed here.
			checkAndSetCRCId();
			// The transporter fills filteredList from the whole shared model.
			fillFilteredModel(filteredList, new BeanTransporterAnonymousInnerClassHelper(SearchModel, filteredList));
			return filteredList;
		}

		/// <summary>
		/// Service activity handed to the base constructor; it keeps its own reference to the app.
		/// </summary>
		private class WST7ViewDetails4BSP4MNCServiceActivity : DefaultServiceActivity<BSP4MNC, MNC>
		{
			private readonly FoodApp sellyapp;

			public WST7ViewDetails4BSP4MNCServiceActivity(FoodApp sellyapp) : base(sellyapp)
			{
				this.sellyapp = sellyapp;
			}
		}

		private class BeanTransporterAnonymousInnerClassHelper : com.selriro.brarivan.cloud.lists.BeanTransporter<BSP4MNC>
		{
			private readonly SearchModelIf<BSP4MNC, MNC> srcModel;
			private readonly BSP4MNCSearchModel destModel;

			public BeanTransporterAnonymousInnerClassHelper(SearchModelIf<BSP4MNC, MNC> srcModel, BSP4MNCSearchModel destModel)
			{
				this.srcModel = srcModel;
				this.destModel = destModel;
			}

			public virtual void getFilteredList(J2CList<BSP4MNC> source, J2CList<BSP4MNC> dest)
			{
				// Ignores the source and dest lists and copies the complete source list, its
				// selection and its parent into the destination model.
				destModel.addAll(srcModel.List, srcModel.Selected, srcModel.Parent, true);
			}
		}

		internal void resetFilters()
		{
		}

		private bool needsUpdate()
		{
			// Has the side effect of storing the new id string, so a second call with an unchanged
			// list returns false.
			return !checkAndSetCRCId();
		}

		/// <summary>
		/// {@inheritDoc}
		/// </summary>
		public override void notifyDataSetChanged(J2CList<BSP4MNC> observedList)
		{
			// Nothing to refresh before the filtered model exists or after commit has cleared it.
			if (filteredModel == null)
			{
				return;
			}
			// The current notify flag is saved so the finally block can restore it after the
			// rebuild.
			bool notify = ((BSP4MNCSearchModel) filteredModel).NotifyObservers;
			BSP4MNC beforeselected = ((BSP4MNCSearchModel) filteredModel).Selected;
			// Returns before the try, so an unchanged list skips both the rebuild and the
			// notification in finally.
			if (!needsUpdate())
			{
				return;
			}
			try
			{
				((BSP4MNCSearchModel) filteredModel).NotifyObservers = false;
				((BSP4MNCSearchModel) filteredModel).clear(SearchModel.Parent);
				// The selection is re-read from the shared model, replacing the value read above,
				// so the rebuilt copy follows the shared selection.
				beforeselected = sellyapp.PresentationModel.BSP4MNCSearchModel.Selected;
				((BSP4MNCSearchModel) filteredModel).addAll(SearchModel.List, beforeselected, SearchModel.Parent, true);
				resetStatus();
				prefetchModelServicesComplete(true, true, false, false, true);
			}
			finally
			{
				((BSP4MNCSearchModel) filteredModel).NotifyObservers = notify;
				((BSP4MNCSearchModel) filteredModel).notifyDataHasChanged();
				// Runs even if the rebuild throws; with no catch, the exception still propagates
				// after the flag is restored and observers are notified once.
				reEnableExtendedSearch(filteredModel.List);
				synchronizeGUI();
			}
		}

		/// <summary>
		/// {@inheritDoc}
		/// </summary>
		public virtual bool doPerformSearch(string asearch, bool extendedSearch, int hkft)
		{
			// Results of the individual searches are OR-ed, so true means at least one of them
			// reported success. If an exception occurs, it is passed to the app handler and the
			// value gathered so far is returned.
			bool res = false;
			try
			{
				if (extendedSearch)
				{
					resetExtendedSearch();
				}
				res |= doPerformSearch0(asearch, hkft);
				if (extendedSearch)
				{
					res |= doPerformPrinsSearch(asearch, false, null);
					// The extended WST7 search gets a fresh unique id, the search text and the
					// value 100, with every other filter left null.
					res |= doPerformWST7Search(asearch, true, new WST7FISearch(BigDecimal.valueOf(FoodAppUtils.nextUniqueID()), null, null, null, null, null, (BigDecimal) null, null, asearch, 100));
				}
			}
			catch (Exception ex)
			{
				sellyapp.handleException(ex);
			}
			return res;
		}

		private bool doPerformSearch0(string asearch, int hkft)
		{
			if (filteredModel == null)
			{
				// Returns false only when there is no filtered model; otherwise it refreshes the
				// extended search state and the GUI and reports success.
				return false;
			}
			reEnableExtendedSearch(filteredModel.List);
			synchronizeGUI();
			return true;
		}

		public override void commit()
		{
			// Base cleanup runs first; the filtered model is then unregistered and its observable
			// view dismissed before both references are dropped.
			base.commit();
			if (filteredModel != null)
			{
				filteredModel.unregisterObserver(this);
				((BSP4MNCSearchModel) filteredModel).dismissObservableViewModel();
				_observedBSPModel = null;
				filteredModel = null;
			}
		}

		public ObservableCollection<BSP4MNC> ObservedBrarivanArticleSearchModel
		{
			get
			{
				// Lazily fetched from the filtered model once and then reused until commit clears
				// it.
				if (_observedBSPModel == null)
				{
					_observedBSPModel = ((BSP4MNCSearchModel) filteredModel).ObservableViewModel;
				}
				return _observedBSPModel;
			}
		}

		public BSP4MNC ObservedBrarivanArticleSelected
		{
			get
			{
				return filteredModel.Selected;
			}
			set
			{
				// Selection goes through onItemSelected, so null and the current selection are
				// ignored.
				onItemSelected(value);
			}
		}

		private void onItemSelected(BSP4MNC absp)
		{
			try
			{
				// Null and unchanged selections return early, so prefetching and GUI sync happen
				// only on a real change.
				if (absp == null)
				{
					return;
				}
				if (absp.Equals(filteredModel.Selected))
				{
					return;
				}
				filteredModel.Selected = absp;
				prefetchModelServicesComplete(true, true, false, false, true);
				synchronizeGUI();
			}
			catch (Exception ex)
			{
				sellyapp.handleException(ex);
			}
		}

		/// <seealso cref= com.selriro.brarivan.cloud.transactions.WST7ViewDetails2Transaction#onNotifyWST7SearchSucceeded(java.lang.String, com.selriro.brarivan.cloud.lists.WSTSearchModel, com.selriro.brarivan.cloud.lists.ELLSearchModel, com.selriro.brarivan.cloud.lists.LRZSearchModel, com.selriro.brarivan.cloud.lists.WGRSearchModel, com.selriro.brarivan.cloud.beans.WST7FISearch) </seealso>
		public override void onNotifyWST7SearchSucceeded(string asearch, WSTSearchModel amodel, ELLSearchModel alifmodel, LRZSearchModel alrzmodel, WGRSearchModel awgrmodel, WST7FISearch afiSearch)
		{
			// Base handling runs first; the WST4MNC model is then refilled from the extended
			// search result with notifications suppressed and restored in finally.
			base.onNotifyWST7SearchSucceeded(asearch, amodel, alifmodel, alrzmodel, awgrmodel, afiSearch);
			bool notify = sellyapp.PresentationModel.WST4MNCSearchModel.NotifyObservers;
			try
			{
				sellyapp.PresentationModel.WST4MNCSearchModel.NotifyObservers = false;
				sellyapp.PresentationModel.WST4MNCSearchModel.clear(sellyapp.PresentationModel.WST4MNCSearchModel.Parent);
				sellyapp.PresentationModel.WST4MNCSearchModel.addAll(ExtendedWST7SearchModel.List, ExtendedWST7SearchModel.Selected, sellyapp.PresentationModel.WST4MNCSearchModel.Parent);
				// When no group ids were searched, the models below the searched level are
				// refreshed: a supplier-id search updates only groups, a location-id search
				// updates suppliers and groups, and any other search updates locations, suppliers
				// and groups.
				if (afiSearch != null && afiSearch.wgrids == null)
				{
					// either lif or lrz or wgr search
					// update:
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
			catch (Exception ex)
			{
				sellyapp.handleException(ex);
			}
			finally
			{
				sellyapp.PresentationModel.WST4MNCSearchModel.NotifyObservers = notify;
				sellyapp.PresentationModel.WST4MNCSearchModel.notifyDataHasChanged();
			}
		}

		public override void OnDataBeanMenuAction(BrarivanDataBeanIf masterBean, BrarivanDataBeanIf childBean, IFoodAppMenueAction _action)
		{
			try
			{
				// The action is recorded before dispatch; any exception from either step goes to
				// the app handler.
				setCurrentDataBeanMenuAction(masterBean, childBean, _action);
				_OnDataBeanMenuAction(masterBean, childBean, _action);
			}
			catch (Exception ex)
			{
				sellyapp.handleException(ex);
			}
		}

		private void _OnDataBeanMenuAction(BrarivanDataBeanIf masterBean, BrarivanDataBeanIf childBean, IFoodAppMenueAction _action)
		{
			// Actions whose id is not a ServerEventType4FoodApp, or that have no master bean, are
			// ignored; article is null when the master bean is not a BrarivanArticle.
			ServerEventType4FoodApp seenum = _action.Id is ServerEventType4FoodApp ? (ServerEventType4FoodApp) _action.Id : null;
			if (seenum == null)
			{
				return;
			}
			if (masterBean == null)
			{
				return;
			}
			BrarivanArticle article = masterBean is BrarivanArticle ? (BrarivanArticle) masterBean : null;
			ServerEventType4FoodAppEnum se = seenum.enumValue();
			switch (se)
			{
			case com.selriro.brarivan.cloud.model.ServerEventType4FoodAppEnum.BSP_DML:
				{
					if (_action.Descriptor == com.selriro.brarivan.cloud.model.MenuActionDescriptor.DELETE_BSP)
					{
						resetFilters();
						// Removal happens only when the article has a BSP0 and Added2BasketME is
						// negative. The entry is then removed from the FI model, the shared model,
						// the filtered model and the observable view, and a status message names
						// the article in place of "{0}".
						if (article != null && article.BSP0 != null && article.Added2BasketME < 0)
						{
							sellyapp.PresentationModel.BSP4FISearchModel.remove(((BSP4MNC) article.BSP0));
							sellyapp.PresentationModel.BSP4MNCSearchModel.remove(((BSP4MNC) article.BSP0));
							if (filteredModel != null)
							{
								filteredModel.remove(((BSP4MNC) article.BSP0));
							}
							if (_observedBSPModel != null)
							{
								_observedBSPModel.Remove((BSP4MNC) article.BSP0);
							}
							resetStatus();
							string txt = sellyapp.Resources.getString("bsp4mnc_item_has_been_removed");
							txt = txt.Replace("{0}", article.Name);
							ObservedTransactionStatus = new TransactionInfoMessage(txt);
							onNotifyPRDXChanged();
						}
					}
					else if (_action.Descriptor == com.selriro.brarivan.cloud.model.MenuActionDescriptor.WST4MNC_FIND_ALTERNATIVE)
					{
						resetFilters();
						resetExtendedSearch();
						if (article != null && article.WST0 != null)
						{
							// Two property notifications are raised before the search starts. The
							// WST0 id is used both as the search text and as one of the search
							// filter fields.
							OnPropertyChanged("onDoPerformWST7Search");
							OnPropertyChanged("onDoPerformWST7SearchAlternative");
							doPerformWST7Search(article.WST0.id.toPlainString(), true, new WST7FISearch(BigDecimal.valueOf(FoodAppUtils.nextUniqueID()), null, null, null, null, article.WST0.id.toPlainString(), (BigDecimal) null, null, article.WST0.id.toPlainString(), 100));
						}
					}
					// Setting the item to itself at its own index makes the ObservableCollection
					// raise a replace notification, so the view redraws that row. This runs for
					// every BSP_DML descriptor.
					if (_observedBSPModel != null && _observedBSPModel.Contains((BSP4MNC) article.BSP0))
					{
						_observedBSPModel[_observedBSPModel.IndexOf((BSP4MNC) article.BSP0)] = (BSP4MNC) article.BSP0;
					}
				}
				break;
			case com.selriro.brarivan.cloud.model.ServerEventType4FoodAppEnum.PRDABO_P_ABO_DML:
				{
					toggleABO(article);
				}
				break;
			case com.selriro.brarivan.cloud.model.ServerEventType4FoodAppEnum.PRDABO_P_ABO_DML_ACKN:
				{
					// A null article passes null to acknowledgeIngredients instead of returning.
					acknowledgeIngredients(article != null ? article.PRD0 : null);
				}
				break;
			case com.selriro.brarivan.cloud.model.ServerEventType4FoodAppEnum.ESP_DML_WITHINEKSDETAIL_FRAGMENT:
				{
					EKS eks = childBean is EKS ? (EKS) childBean : null;
					// A missing article ends the whole handler, while a missing EKS or EKS without
					// wst only leaves this case.
					if (article == null)
					{
						return;
					}
					if (eks == null || eks.wst == null)
					{
						break;
					}
					// TOGGLE_ACTION runs doESPDml and ACKN_ACTION runs doESPAccept; any other
					// descriptor does nothing.
					if (_action.Descriptor == com.selriro.brarivan.cloud.model.MenuActionDescriptor.TOGGLE_ACTION)
					{
						doESPDml((BSP4MNC) article.BSP0, article.WST0, eks);
					}
					else if (_action.Descriptor == com.selriro.brarivan.cloud.model.MenuActionDescriptor.ACKN_ACTION)
					{
						doESPAccept((BSP4MNC) article.BSP0, article.WST0, eks);
					}
				}
				break;
			case com.selriro.brarivan.cloud.model.ServerEventType4FoodAppEnum.ESA_DML_WITHINEKSDETAIL_FRAGMENT:
				{
					EKS eks = childBean is EKS ? (EKS) childBean : null;
					if (article == null)
					{
						return;
					}
					if (eks == null || eks.wst == null)
					{
						break;
					}
					doESADml((BSP4MNC) article.BSP0, eks);
				}
				break;
			case com.selriro.brarivan.cloud.model.ServerEventType4FoodAppEnum.WST7_R_PLB_INS:
			{
				if (_action.Descriptor == com.selriro.brarivan.cloud.model.MenuActionDescriptor.PLB_INS)
				{
					if (article != null && article.WST0 != null)
					{
						// Sends the request through doPLBInsert, then inserts a report entry at
						// index 0 so the newest entry appears first.
						doPLBInsert(new PLB[] {new PLB(article.WST0.id, 0, 1)});
						string @string = sellyapp.Resources.getString("action_foodinspection_plbins_msg_full");
						@string = @string.Replace("{0}", article.Name);
						((IList<IfBSP4MNCReportEntry>) sellyapp.PresentationModel.BSP4MNCReport).Insert(0, new BSP4MNCReportEntryPLBReported((BSP4MNC) article.BSP0, @string));
					}
				}
				else if (_action.Descriptor == com.selriro.brarivan.cloud.model.MenuActionDescriptor.BSP4MNC_PLB_INS_COMPLAIN_DLG || _action.Descriptor == com.selriro.brarivan.cloud.model.MenuActionDescriptor.PRDX_PLB_INS_COMPLAIN_DLG)
				{
					// The complaint dialog needs a non-empty PrdIdStr. The article is selected
					// first through the property setter, so the dialog can read it from
					// ObservedBrarivanArticleSelected.
					if (article != null && !TextUtils.isEmpty(article.PrdIdStr))
					{
						ObservedBrarivanArticleSelected = (BSP4MNC) article.BSP0;
						onNotifyPLBComplainDialog(article.PrdIdStr);
					}
				}
				// Same in-place replace as above, so the row is redrawn after a PLB action.
				if (_observedBSPModel != null && _observedBSPModel.Contains((BSP4MNC) article.BSP0))
				{
					_observedBSPModel[_observedBSPModel.IndexOf((BSP4MNC) article.BSP0)] = (BSP4MNC) article.BSP0;
				}
			}
			break;
			}
		}

		public void doPLBInsert(PLB[] plb)
		{
			try
			{
				// Null or empty input is ignored, and only the first element is used.
				if (plb == null || plb.Length == 0)
				{
					return;
				}
				PLB p = plb[0];
				// The local bean is updated before the request is sent, so the view can show the
				// new count and state right away.
				p.PLBCount = p.PLBCount + 1;
				p.CanRequest = 0;
				// Sends a WST7_R_PLB_INS server event whose single property carries the WST id as
				// a plain string.
				sellyapp.executeRequest((ServerEvent) new DefaultServerEvent(new Property[] {new Property("_WSTXX", "WSTXX_R_PLB_INS", p.wstId.toPlainString())}, ServerEventType4FoodAppConst.WST7_R_PLB_INS), false);
				string msg = sellyapp.Resources.getString("action_foodinspection_plbins_msg");
				ObservedTransactionStatus = new TransactionInfoMessage(msg);
				onNotifyPLBChanged();
			}
			catch (Exception ex)
			{
				sellyapp.handleException(ex);
			}
		}

		public void onNotifyPLBChanged()
		{
			// Raises a property change named after this method, which the view can observe.
			OnPropertyChanged("onNotifyPLBChanged");
		}

		private void onNotifyPLBComplainDialog(string prdidstr)
		{
			OnPropertyChanged("onNotifyPLBComplainDialog");
		}

		public void clearPLBCache(PLB[] plbs)
		{
		}

		public override void ObservedPropertyChanged(BrarivanDataBeanIf _source, string property, object value)
		{
			try
			{
				// The source is cast to BrarivanArticle. When the base class reports a match, the
				// matching row is replaced in place so the view redraws it.
				bool matchfound = _ObservedPropertyChanged((BrarivanArticle) _source, property, value, null);
				if (matchfound && _observedBSPModel != null && _observedBSPModel.Contains((BSP4MNC) ((BrarivanArticle) _source).BSP0))
				{
					_observedBSPModel[_observedBSPModel.IndexOf((BSP4MNC) ((BrarivanArticle) _source).BSP0)] = (BSP4MNC) ((BrarivanArticle) _source).BSP0;
				}
			}
			catch (Exception ex)
			{
				sellyapp.handleException(ex);
			}
		}

		/// <seealso cref= com.selriro.brarivan.cloud.beans.IDataBeanMenuActionHandler#getDataBeanMenuActions(com.selriro.brarivan.cloud.beans.BrarivanDataBeanIf, com.selriro.brarivan.cloud.beans.DataBeanMenuActionEvent) </seealso>
		public override J2CList<IFoodAppMenueAction> getDataBeanMenuActions(BrarivanDataBeanIf _source, DataBeanMenuActionEvent eventsource)
		{
			// Returns null rather than an empty list when there is no source or the article has no
			// WST0.
			if (_source == null)
			{
				return null;
			}
			BrarivanArticle article = (BrarivanArticle)_source;
			if (article.WST0 == null)
			{
				return null;
			}
			J2CVector<IFoodAppMenueAction> v = new J2CVector<IFoodAppMenueAction>();
			// Only LONGCLICK_ACTION adds items; any other event returns an empty list.
			switch (eventsource)
			{
				case com.selriro.brarivan.cloud.beans.DataBeanMenuActionEvent.LONGCLICK_ACTION:
				{
					// A negative BSP0 id gets the two edit actions. Otherwise the menu offers
					// either a plain PLB insert or the complaint dialog, depending on whether
					// PrdIdStr is empty, plus the find-alternative action.
					if (((BSP4MNC) article.BSP0).id.longValue() < 0)
					{
						v.add(new FoodAppMenueAction(ServerEventType4FoodAppConst.BSP_DML, MenuActionDescriptor.EDIT_MANUAL_BSP4MNC, sellyapp.Resources.getString("action_foodinspection_edit_bsp4mnc_manually")));
						v.add(new FoodAppMenueAction(ServerEventType4FoodAppConst.BSP_DML, MenuActionDescriptor.EDIT_ALLERGENS_4_MANUAL_BSP4MNC, sellyapp.Resources.getString("action_foodinspection_edit_bsp4mnc_allergens")));
					}
					else
					{
						if (TextUtils.isEmpty(article.PrdIdStr))
						{
							v.add(new FoodAppMenueAction(ServerEventType4FoodAppConst.WST7_R_PLB_INS, MenuActionDescriptor.PLB_INS, sellyapp.Resources.getString("action_menu_plb_ins")));
						}
						else
						{
							v.add(new FoodAppMenueAction(ServerEventType4FoodAppConst.WST7_R_PLB_INS, MenuActionDescriptor.BSP4MNC_PLB_INS_COMPLAIN_DLG, sellyapp.Resources.getString("action_menu_plb_ins_complain_menutxt")));
						}
						v.add(new FoodAppMenueAction(ServerEventType4FoodAppConst.BSP_DML, MenuActionDescriptor.WST4MNC_FIND_ALTERNATIVE, sellyapp.Resources.getString("action_wst4mnc_find_alternative")));
					}
					// Delete is appended last for every long-click menu.
					v.add(new FoodAppMenueAction(ServerEventType4FoodAppConst.BSP_DML, MenuActionDescriptor.DELETE_BSP, sellyapp.Resources.getString("action_wst_remove_from_fi_list")));
					break;
				}
			}
			return v;
		}

	}


}
