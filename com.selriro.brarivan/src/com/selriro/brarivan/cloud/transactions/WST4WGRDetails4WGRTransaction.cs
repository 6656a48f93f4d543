/*
 * Drives the goods-group detail screen: it keeps screen-local supplier (ELL), customer (LKD) and
 * assortment list (LST) models copied from the shared presentation model, plus a filtered group
 * (WGR) model, and turns each user choice into a server event. Selections arrive through the
 * Observed* binding properties, go to the onItemSelected overloads and end in executeRequest,
 * which clears the shared article list before sending. When results come back,
 * notifyDataSetChanged rebuilds the local models, refreshes the groups and raises property changes
 * so the bindings re-read. A lazily created child transaction holds the article list and extended
 * search. commit or rollback ends both and clears filteredModel, after which most methods return
 * early.
 */
using android.text;
using android.widget;
using com.selriro.brarivan.app.transfer;
using com.selriro.brarivan.j2pcl.lang;
using com.selriro.brarivan.j2pcl.math;
using com.selriro.brarivan.j2pcl.util;
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.lists;
using com.selriro.brarivan.cloud.model;
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
using weldedex.brarivan.transfer;

namespace com.selriro.brarivan.cloud.transactions
{


	public class WST4WGRDetails4WGRTransaction : WST4WGRDetailsTransaction<WGR, LST, WST>, INotifyPropertyChanged
	{
		/// <summary>
		/// Created on first use by getViewDetailsTransaction and set back to null by commit and
		/// rollback, so GUI callbacks must check it before use.
		/// </summary>
		private WST7ViewDetails4WST4WGRTransaction viewDetailsTransaction = null;
		private new const string LOGTAG = "WST4WGRDetails4WGRTransaction";

		/// <summary>
		/// Not readonly only by declaration; it is filled in place by clear and addAll, and
		/// CurrentLKD records which customer it was filled for.
		/// </summary>
		private LSTSearchModel4LKD lstModel;
		private readonly ELLSearchModel ellModel;
		private readonly LKDSearchModel lkdModel;
		/// <summary>
		/// Time of the last accepted search in Unix milliseconds, used by doPerformSearch0 to drop
		/// repeats within 2.5 seconds; zero means the next search is never throttled.
		/// </summary>
		private long searchStmp;

		public WST4WGRDetails4WGRTransaction(FoodApp sellyapp, WGR aselected, Type caller, string title) : base(sellyapp, TransactionType4FoodApp.WST4WGRDETAILS4WGR_TRANSACTION, aselected, caller, title)
		{
			ellModel = new ELLSearchModel(sellyapp, null);
			lstModel = new LSTSearchModel4LKD(sellyapp, null);
			lkdModel = new LKDSearchModel(sellyapp, null);
			// Starts false, so only a refresh flag from the presentation model or a later caller
			// turns the next request into a full synchronize.
			SynchronizeOnNextRequest = false;

			LSTSearchModel lstFull = sellyapp.PresentationModel.LSTSearchModel;
			ELLSearchModel ellFull = sellyapp.PresentationModel.ELLSearchModel;

			// The local models are copies of the shared lists, each given the shared model's
			// current selection, so choices made on this screen do not move the shared selections
			// until the server answers.
			ellModel.addAll(ellFull.List, sellyapp.PresentationModel.ELL4LSTSearchModel, ellFull.Parent);
			if (ellModel.Selected == null && !ellModel.Empty)
			{
				ellModel.Selected = ellModel.getItem(0);
			}

			LIF ell = sellyapp.PresentationModel.ELL4LSTSearchModel;
			// A missing supplier or missing customer array gives an empty array, so lkdModel stays
			// empty and ell.CurrentlySelectedLKD below is read only when ell is non-null.
			LKD[] lkds = ell != null && ell.LKDs != null ? ell.LKDs : new LKD[0];
			lkdModel.addAll(lkds, null, ell);
			if (lkdModel.Selected == null && !lkdModel.Empty)
			{
				lkdModel.Selected = ell.CurrentlySelectedLKD;
			}

			lstModel.addAll(lstFull.List, sellyapp.PresentationModel.LST4WGRSearchModel, lstFull.Parent);
			if (lstModel.Selected == null && !lstModel.Empty)
			{
				lstModel.Selected = lstModel.getItem(0);
			}

			// Recording the customer the list was filled for lets updateLSTModel tell later
			// whether a customer change needs a rebuild.
			lstModel.CurrentLKD = lkdModel.Selected;
		}

		protected internal override SearchModelIf<WGR, LST> SearchModel
		{
			get
			{
				return sellyapp.PresentationModel.WGRSearchModel;
			}
		}

		protected internal override SearchModelIf<WGR, LST> createAndFillFilteredModel()
		{
			WGRSearchModel wgrSearchModel = new WGRSearchModel(sellyapp, null);

			// The model is filled only if this selection takes and equals the shared LST4WGR list;
			// with a null list or a rejected selection the returned model stays empty.
			lstModel.Selected = sellyapp.PresentationModel.LST4WGRSearchModel;
			wgrSearchModel.clear(lstModel.Selected);
			// Carrying over the current article search lets notifyDataSetChanged detect a changed
			// search by comparing the two values.
			wgrSearchModel.ArtSearch = WGRSearchModel.ArtSearch;

			if (lstModel.Selected != null && lstModel.Selected.Equals(sellyapp.PresentationModel.LST4WGRSearchModel))
			{
				fillFilteredModel(wgrSearchModel, new BeanTransporterAnonymousInnerClassHelper());
			}
			return wgrSearchModel;
		}

		private bool updateLSTModel()
		{
			// Nothing is rebuilt when the customer the list was filled for still matches the
			// selected customer (both null counts as a match) and the list's parent is the
			// selected supplier; true tells the caller the list model changed.
			if ((lstModel.CurrentLKD == null && lkdModel.Selected == null || lstModel.CurrentLKD != null && lstModel.CurrentLKD.Equals(lkdModel.Selected)) && lstModel.Parent != null && lstModel.Parent.Equals(ellModel.Selected))
			{
				return false;
			}
			try
			{
				LSTSearchModel lstFull = sellyapp.PresentationModel.LSTSearchModel;
				// Observers are silenced during clear and addAll so the bound list sees one change
				// in the finally block instead of one per item, even if filling throws.
				lstModel.NotifyObservers = false;
				lstModel.clear(ellModel.Selected);
				lstModel.CurrentLKD = lkdModel.Selected;
				// Lists are copied only for the supplier the shared model holds; for any other
				// supplier the model stays empty until the server sends its lists.
				if (ellModel.Selected != null && ellModel.Selected.Equals(sellyapp.PresentationModel.ELL4LSTSearchModel))
				{
					lstModel.addAll(lstFull.List, sellyapp.PresentationModel.LST4WGRSearchModel, lstFull.Parent);
				}
			}
			finally
			{
				lstModel.NotifyObservers = true;
				lstModel.notifyDataHasChanged();
			}
			return true;
		}

		private bool updateLKDModel()
		{
			// The customer list depends only on the supplier, so an unchanged parent means no
			// rebuild.
			if (lkdModel.Parent != null && lkdModel.Parent.Equals(ellModel.Selected))
			{
				return false;
			}
			try
			{
				LIF ell = sellyapp.PresentationModel.ELL4LSTSearchModel;
				LKD[] lkds = ell != null && ell.LKDs != null ? ell.LKDs : new LKD[0];
				lkdModel.NotifyObservers = false;
				lkdModel.clear(ellModel.Selected);
				if (ellModel.Selected != null && ellModel.Selected.Equals(ell))
				{
					lkdModel.addAll(lkds, null, ell);
					if (lkdModel.Selected == null && !lkdModel.Empty)
					{
						lkdModel.Selected = ell.CurrentlySelectedLKD;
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

		public override void notifyDataSetChanged(J2CList <WGR> observedList)
		{
			if (filteredModel == null)
			{
				return;
			}
			// Resetting the throttle stamp lets a search typed right after a server answer go out
			// at once.
			searchStmp = 0L;
			bool lstUpdated = false;
			bool wgrRequery = false;
			// The single & makes updateLKDModel, updateLSTModel and the search comparison all run,
			// so both local models are refreshed even when the first one already changed. Only
			// when none changed and the groups still belong to the selected list are the fetch
			// counts refreshed in place; otherwise the group model is rebuilt.
			if (!(lstUpdated |= updateLKDModel()) & !(lstUpdated |= updateLSTModel()) & !(wgrRequery = !((WGRSearchModel) filteredModel).ArtSearch.Equals(WGRSearchModel.ArtSearch)) && filteredModel.Parent != null && filteredModel.Parent.Equals(lstModel.Selected))
			{
				WGR bean = filteredModel.getItem(filteredModel.Selected);
				if (bean != null)
				{
					// The same group in the unfiltered shared model gets the new fetch counts, so
					// both views show the same numbers.
					WGR bean4all = WGRSearchModel.getItem(bean); //All
					if (bean4all != null)
					{
						bean4all.copyFetchCountValues(bean);
					}
					if (bean.ObservedPropertyChannel != null)
					{
						((WGRObservedPropertyChannel) bean.ObservedPropertyChannel).WGRFetchCount = bean;
					}
				}
			}
			else
			{
				try
				{
					filteredModel.NotifyObservers = false;
					((WGRSearchModel) filteredModel).clear(lstModel.Selected);
					((WGRSearchModel) filteredModel).ArtSearch = WGRSearchModel.ArtSearch;
					if (lstModel.Selected != null && lstModel.Selected.Equals(sellyapp.PresentationModel.LST4WGRSearchModel))
					{
						fillFilteredModel(filteredModel, new BeanTransporterAnonymousInnerClassHelper());
					}
					string resultmsg = null;
					// The jump hint is built only when a real group (id not zero) is selected, it
					// has no hits and a search text is set.
					if (filteredModel.Selected != null && !filteredModel.Selected.id.Equals(BigDecimal.ZERO) && filteredModel.Selected.countwst <= 0 && !(string.ReferenceEquals(((WGRSearchModel) filteredModel).ArtSearch, null) || ((WGRSearchModel) filteredModel).ArtSearch.Length == 0))
					{
						// rescount totals the hit counts of the other groups, skipping id-zero
						// entries. Example: counts 0 (selected), 3 and 2 give 5, the plural text
						// and "5" in place of {0}; a single hit picks the singular text.
						int rescount = 0;
						// The first entry is the jump target, and executeSelection treats
						// selecting item 0 as a jump back by position.
						WGR jump2wgr = filteredModel.getItem(0);
						foreach (WGR wgr in filteredModel.List)
						{
							if (wgr != null && !wgr.id.Equals(BigDecimal.ZERO))
							{
								if (wgr.countwst > 0)
								{
									rescount += wgr.countwst;
								}
							}
						}
						if (rescount > 0)
						{
							string msg = sellyapp.Resources.getString(rescount == 1 ? "transaction_warn_no_results_in_wgr_1_other" : "transaction_warn_no_results_in_wgr_x_other");
							resultmsg = msg.Replace("{0}", rescount.ToString());

							// The current selections and search are captured now, so accepting the
							// warning later restores this exact state even if the user changed it
							// in between.
							LIF aell = ellModel.Selected;
							LKD alkd = lkdModel.Selected;
							LST alst = lstModel.Selected;
							string asearch = WGRSearchModel.ArtSearch;
							WST7ViewDetails4WST4WGRTransaction vdt = getViewDetailsTransaction();
							vdt.ObservedTransactionStatus = new TransactionWarnMessage(resultmsg, (ITransactionStatus tstatus) =>
							{
												if (filteredModel == null) //Shall not happen
												{
													return false;
												}
												// The warning is removed before anything else so it
												// is not shown again while the jump runs.
												getViewDetailsTransaction().ObservedTransactionStatus = null;
												try
												{
													ellModel.Selected = aell;
													lkdModel.Selected = alkd;
													lstModel.Selected = alst;
													filteredModel.Selected = jump2wgr;
													// Each setter may refuse a value that is no longer
													// in its list; the selection is then compared again
													// and the jump is dropped if any value did not take.
													if (ellModel.Selected != aell)
													{
														return false;
													}
													if (lkdModel.Selected != alkd)
													{
														return false;
													}
													if (lstModel.Selected != alst)
													{
														return false;
													}
													if (filteredModel.Selected != jump2wgr)
													{
														return false;
													}
													((WGRSearchModel) filteredModel).ArtSearch = null;
													// The filtered search is cleared and the captured
													// text is sent with force, so the server runs the
													// search across the jump target, including when no
													// refresh is pending.
													doSynchronizeServer(asearch, true);
												}
												catch (Exception x)
												{
													sellyapp.handleException(x);
												}
												return true;
							});
						}
					}
                    // Runs on the GUI thread after this method returns; resultmsg stays null when
                    // no other group has hits.
                    BrarivanGUIRunnable.Execute(sellyapp, (IGUIRunnableParameters obj) =>
                    {
                        try
                        {
                            if (viewDetailsTransaction == null) //Could happen, if FragmentActivity was closed in the meantime
                            {
                                return;
                            }
                            if (filteredModel == null) //Shall not happen
                            {
                                return;
                            }
                            viewDetailsTransaction.addEmptyResultMsg(resultmsg, WGRSearchModel.ArtSearch);
                        }
                        catch (Exception x)
                        {
                            sellyapp.handleException(x);
                        }
                    }
                    , null
                    );
				}
				finally
				{
					// Always re-enables and fires notifications, then raises the binding changes,
					// even if rebuilding threw.
					filteredModel.NotifyObservers = true;
					filteredModel.notifyDataHasChanged();
					synchronizeGUI();
				}
			}
		}

		public override void commit()
		{
			// The child is ended the same way as this transaction, then the observer is removed so
			// later data changes no longer reach notifyDataSetChanged.
			base.commit();
			if (viewDetailsTransaction != null)
			{
				viewDetailsTransaction.commit();
				viewDetailsTransaction = null;
			}
			if (filteredModel != null)
			{
				filteredModel.unregisterObserver(this);
				((WGRSearchModel) filteredModel).dismissObservableViewModel();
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
				((WGRSearchModel) filteredModel).dismissObservableViewModel();
				filteredModel = null;
			}
		}

		private void executeRequest(DefaultServerEvent sevent)
		{
			try
			{
				// The article list and its paging counters are cleared before the request, so old
				// rows and counts from the previous selection are not shown while the answer is
				// pending.
				sellyapp.PresentationModel.WST4WGRSearchModel.clear(false);
				sellyapp.PresentationModel.WST4WGRSearchModel.FetchOffset = 0;
				sellyapp.PresentationModel.WST4WGRSearchModel.FetchCount = 0;
				sellyapp.PresentationModel.WST4WGRSearchModel.RealArtCount = 0;
				sellyapp.PresentationModel.WST4WGRSearchModel.notifyDataHasChanged();
				if (viewDetailsTransaction != null)
				{
					viewDetailsTransaction.resetFilters();
				}
				// Failures are passed to handleException and not rethrown, so callers continue as
				// if the request had been sent.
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

		public virtual LSTSearchModel LSTSearchModel
		{
			get
			{
				return lstModel;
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

		public bool SynchronizeOnNextRequest
		{
			get;
			set;
		}

		/// <summary>
		/// Selects a group and asks the server for its articles; a pending full synchronize
		/// replaces the narrow request.
		/// </summary>
		public virtual void executeSelection(WGR bean, string search, bool checkSearch, bool resetRequestRange)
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
			if (doSynchronizeServer(search, false))
			{
				return;
			}
			bool isJumpBack = filteredModel.size() > 0 && bean.Equals(filteredModel.getItem(0));
			J2CVector <Property> properties = new J2CVector <Property>(4);
			// Both texts are trimmed before comparing, so "milk " and " milk" count as unchanged;
			// with checkSearch false the search text is never sent.
			string s1 = WGRSearchModel.ArtSearch != null ? WGRSearchModel.ArtSearch.Trim() : "";
			string s2 = search != null ? search.Trim() : "";
			bool changed = checkSearch && !s1.Equals(s2);
			if (changed)
			{
				properties.Add(new Property("SORTIMENT", "SET_REQUEST_RANGE", "RESET"));
				properties.Add(new Property("SORTIMENT", "SET_ART_SEARCH", s2));
				properties.Add(new Property("SORTIMENT", "SET_ART_BY_POS", new int[1]));
			}
			else if (resetRequestRange)
			{
				properties.Add(new Property("SORTIMENT", "SET_REQUEST_RANGE", "RESET"));
				properties.Add(new Property("SORTIMENT", "SET_ART_BY_POS", new int[1]));
			}
			// Selecting the first entry is sent by position, any other group by its id.
			if (isJumpBack)
			{
				properties.Add(new Property("SORTIMENT", "SET_GROUP_BY_POS", new int[0]));
			}
			else
			{
				properties.Add(new Property("SORTIMENT", "SET_WGR_BY_ID", bean.id));
			}
			sellyapp.PresentationModel.enableWST4WGRConsumer();
			try
			{
				// A changed search is reported as a search event, anything else as a group
				// selection.
				executeRequest(new DefaultServerEvent(properties.ToArray(), changed ? ServerEventType4FoodAppConst.WST4WGR_SEARCHED_FROMWST4WGRDETAILS : ServerEventType4FoodAppConst.WGR_SELECTED_FROMWST4WGRDETAILS));
			}
			catch (Exception x)
			{
				sellyapp.handleException(x);
			}
		}

		public void resetRequestRangeIfNeeded()
		{
			try
			{
				// A request is needed only when paging has moved past the first block.
				if (sellyapp.PresentationModel.WST4WGRSearchModel.FetchOffset <= 0)
				{
					return;
				}
				Property[] properties = new Property [2] {new Property("SORTIMENT", "SET_REQUEST_RANGE", "RESET"), new Property("SORTIMENT", "SET_ART_BY_POS", new int[1])};
				executeRequest(new DefaultServerEvent(properties, ServerEventType4FoodAppConst.WGR_SELECTED_FROMWST4WGRDETAILS));
			}
			catch (Exception x)
			{
				sellyapp.handleException(x);
			}
		}

		private WGRSearchModel WGRSearchModel
		{
			get
			{
				return (WGRSearchModel) SearchModel;
			}
		}

		/// <summary>
		/// Sends the complete screen state (mode, supplier, customer, list, reset range, search,
		/// group) in one event. Without force it runs only when the presentation model asks for a
		/// list refresh or SynchronizeOnNextRequest is set. Returns true whenever it built the
		/// request, even if sending failed, so callers skip their own narrower request.
		/// </summary>
		public virtual bool doSynchronizeServer(string search, bool force = false)
		{
			if (filteredModel == null)
			{
				return false;
			}
			if (!force && !sellyapp.PresentationModel.LSTRefreshRequired && !SynchronizeOnNextRequest)
			{
				return false;
			}
			// The flag is cleared before sending so one flag causes only one full synchronize.
			SynchronizeOnNextRequest = false;
			LIF aell = ellModel.Selected;
			LKD alkd = lkdModel.Selected;
			LST alst = lstModel.Selected;
			WGR awgr = filteredModel.Selected;
			J2CVector <Property> properties = new J2CVector <Property>(12);
			properties.Add(new Property("ENVIRONMENT", "TOGGLE_EKLMODE_MOBILE", "MODE_EKL_SELLYPING20"));
			if (aell != null)
			{
				properties.Add(new Property("SUPPLIER", "SET_SUPPLIER_BY_ID", aell.id));
			}
			if (alkd != null)
			{
				properties.Add(new Property("CUSTOMER_SELLYORDER", "SET_CUNO_BY_ID", alkd.id));
			}
			if (alst != null)
			{
				properties.Add(new Property("SORTIMENT", "SET_LST_BY_ID", alst.id));
			}
			properties.Add(new Property("SORTIMENT", "SET_REQUEST_RANGE", "RESET"));
			properties.Add(new Property("SORTIMENT", "SET_ART_BY_POS", new int[1]));
			// Empty search text is left out, so the server search is not set on this path.
			if (!(string.ReferenceEquals(search, null) || search.Length == 0))
			{
				properties.Add(new Property("SORTIMENT", "SET_ART_SEARCH", search.Trim()));
				properties.Add(new Property("SORTIMENT", "SET_ART_BY_POS", new int[1]));
			}
			if (awgr != null)
			{
				properties.Add(new Property("SORTIMENT", "SET_WGR_BY_ID", awgr.id));
			}
			sellyapp.PresentationModel.enableWST4WGRConsumer();
			try
			{
				executeRequest(new DefaultServerEvent(properties.ToArray(), ServerEventType4FoodAppConst.WGR_SYNCHRONIZE_FROMWST4WGRDETAILS));
			}
			catch (Exception x)
			{
				sellyapp.handleException(x);
			}
			return true;
		}

		public virtual bool doPerformSearch(string asearch, bool extendedSearch)
		{
			bool ret = false;
			try
			{
				ret |= doPerformSearch0(asearch);
				// The extended search is queued only when the child exists, and it runs whether or
				// not the main search was throttled.
				if (viewDetailsTransaction != null & extendedSearch)
				{
                    sellyapp.invokeLater(new ExtendedSearchRunnableGUI(sellyapp, viewDetailsTransaction, asearch));
				}
			}
			catch (Exception x)
			{
				sellyapp.handleException(x);
			}
			return ret;
		}

		/// <summary>
		/// Holds the child transaction captured when it was queued, so a later commit that clears
		/// the field does not stop this run.
		/// </summary>
		private sealed class ExtendedSearchRunnableGUI : Runnable
		{
			private readonly FoodApp sellyapp;
			private readonly WST7ViewDetails4WST4WGRTransaction viewDetailsTransaction;
			private readonly string asearch;
			public ExtendedSearchRunnableGUI(FoodApp sellyapp, WST7ViewDetails4WST4WGRTransaction viewDetailsTransaction, string asearch)
			{
				this.sellyapp = sellyapp;
				this.viewDetailsTransaction = viewDetailsTransaction;
				this.asearch = asearch;
			}

			public void run()
			{
				try
				{
					viewDetailsTransaction.resetExtendedSearch();
					viewDetailsTransaction.doPerformPrinsSearch(asearch, false, null);
					viewDetailsTransaction.doPerformWST7Search(asearch, false, null);
				}
				catch (Exception x)
				{
					sellyapp.handleException(x);
				}
			}
		}
           
		private bool doPerformSearch0(string asearch)
		{
			long ctimemillis = DateTimeHelperClass.CurrentUnixTimeMillis();
			// Example: a search accepted at 10000 ms blocks one at 12000 ms (10000 >= 9500) but
			// lets one at 12600 ms through (10000 < 10100). A blocked call returns false and sends
			// nothing.
			if (searchStmp >= ctimemillis - 2500) //2,5 seconds
			{
				return false;
			}
			searchStmp = ctimemillis;
			// A pending full synchronize already carries the search, so the plain search request
			// is skipped.
			if (doSynchronizeServer(asearch, false))
			{
				return true;
			}
			sellyapp.PresentationModel.enableWST4WGRConsumer();
			try
			{
				// A null search is sent as an empty string after the range reset.
				Property[] properties = new Property[2] {new Property("SORTIMENT", "SET_REQUEST_RANGE", "RESET"), new Property("SORTIMENT", "SET_ART_SEARCH", !string.ReferenceEquals(asearch, null) ? asearch.Trim() : "")};
				executeRequest(new DefaultServerEvent(properties, ServerEventType4FoodAppConst.WST4WGR_SEARCHED_FROMWST4WGRDETAILS));
			}
			catch (Exception x)
			{
				sellyapp.handleException(x);
			}
			return true;
		}

		public ObservableCollection <LST> ObservedLSTSearchModel
		{
			get
			{
				return LSTSearchModel.ObservableViewModel;
			}
		}

		/// <summary>
		/// Reads the local selection; setting routes through onItemSelected, which sends a request
		/// when the value differs.
		/// </summary>
		public LST ObservedLSTSelected
		{
			get
			{
				return LSTSearchModel.Selected;
			}
			set
			{
				onItemSelected(value);
			}
		}

		public ObservableCollection <LIF> ObservedELLSearchModel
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
				onItemSelected(value);
			}
		}

		public ObservableCollection <LKD> ObservedLKDSearchModel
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

		public WST7ViewDetails4WST4WGRTransaction getViewDetailsTransaction()
		{
			if (viewDetailsTransaction == null)
			{
				// Built for the article currently selected in the shared WST4WGR model; after
				// commit or rollback the next call creates a fresh child.
				viewDetailsTransaction = new WST7ViewDetails4WST4WGRTransaction(sellyapp, sellyapp.PresentationModel.WST4WGRSearchModel.Selected, null, null);
			}
			return viewDetailsTransaction;
		}

		public override ObservableCollection <WST> ObservedBrarivanArticleSearchModel
		{
			get
			{
				return getViewDetailsTransaction().ObservedBrarivanArticleSearchModel;
			}
		}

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

		public ObservableCollection <BrarivanArticle> ObservedBrarivanArticleExtendedSearchModel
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

		public ObservableCollection <WGR> ObservedWGRSearchModel
		{
			get
			{
				// Reads filteredModel directly, so it needs the model to exist, and commit and
				// rollback set it to null.
				return ((WGRSearchModel) filteredModel).ObservableViewModel;
			}
		}

		public WGR ObservedWGRSelected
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
				return ((WGRSearchModel) filteredModel).ArtSearch;
			}
			set
			{
				// Stores only the trimmed text; it is sent with the next list, customer or group
				// choice, while the getter keeps showing the search last applied to the groups.
				textBoxArtSearch = value != null ? value.Trim() : "";
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Latest text from the search box, trimmed; it starts empty so appendSearch sees no change
		/// until the user types.
		/// </summary>
		private string textBoxArtSearch = "";

		private void onItemSelected(LIF aell)
		{
			try
			{
				if (aell == null)
				{
					return;
				}
				// Reselecting the current supplier sends nothing.
				if (aell.Equals(ELLSearchModel.Selected))
				{
					return;
				}
				ELLSearchModel.Selected = aell;
				// The supplier id is saved as a preference so it can be preselected next time.
				sellyapp.putPreference("i.ell.4.lif.preselected", aell.id.toPlainString());
				// A preferred customer number wins over the supplier's current customer and is
				// cleared right away, so it applies to one request only.
				string alfknr = aell.PreferredLFKNr != null ? aell.PreferredLFKNr : (aell.CurrentlySelectedLKD != null ? aell.CurrentlySelectedLKD.nr : null);
				aell.PreferredLFKNr = null; //Only use for one time...
				if (doSynchronizeServer(null, false))
				{
					return;
				}
				sellyapp.PresentationModel.enableWST4WGRConsumer();
				// The list comes from the history for this supplier and customer, with the dummy
				// list as the fallback.
				Property[] properties = new Property[3] {new Property("SUPPLIER", "SET_SUPPLIER_BY_ID", aell.id), new Property("CUSTOMER_SELLYORDER", "SELECT_CUNO_BY_LFKNR", alfknr), new Property("SORTIMENT", "SET_LST_BY_ID", sellyapp.PresentationModel.getLSTHistoryItem(aell, aell.CurrentlySelectedLKD, FoodAppConstant.dummyLST).id)};
				executeRequest(new DefaultServerEvent(properties, ServerEventType4FoodAppConst.ELL_SELECTED_FROMWST4WGRDETAILS));
			}
			catch (Exception x)
			{
				sellyapp.handleException(x);
			}
		}

		private void onItemSelected(LST alst)
		{
			try
			{
				if (alst == null)
				{
					return;
				}
				if (alst.Equals(LSTSearchModel.Selected))
				{
					return;
				}
				LSTSearchModel.Selected = alst;
				// The choice is stored under the current supplier and customer, so
				// getLSTHistoryItem returns it when that pair is chosen again.
				sellyapp.PresentationModel.putLSTHistoryItem(ELLSearchModel.Selected, LKDSearchModel.Selected, alst);
				// The typed search text goes along, so a full synchronize also applies it.
				if (doSynchronizeServer(textBoxArtSearch, false))
				{
					return;
				}
				sellyapp.PresentationModel.enableWST4WGRConsumer();
				executeRequest(new DefaultServerEvent(appendSearch(textBoxArtSearch, new Property [1] {new Property("SORTIMENT", "SET_LST_BY_ID", alst.id)}), ServerEventType4FoodAppConst.LST_SELECTED_FROMWST4WGRDETAILS));
			}
			catch (Exception x)
			{
				sellyapp.handleException(x);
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
				if (LKDSearchModel.Parent != null)
				{
					// The choice is recorded on the supplier and saved under a preference key per
					// supplier id, so each supplier remembers its own customer.
					LKDSearchModel.Parent.CurrentlySelectedLKD = alkd;
					string only4lif = "i.lkd.4.lif.preselected." + LKDSearchModel.Parent.id.toPlainString();
					sellyapp.putPreference(only4lif, alkd.nr);
				}
				if (doSynchronizeServer(textBoxArtSearch, false))
				{
					return;
				}
				sellyapp.PresentationModel.enableWST4WGRConsumer();
				// The list is taken from the history for the new customer, with the current list
				// or, when none is selected, the dummy list as the fallback.
				executeRequest(new DefaultServerEvent(appendSearch(textBoxArtSearch, new Property [3] {new Property("SORTIMENT", "SET_REQUEST_RANGE", "RESET"), new Property("CUSTOMER_SELLYORDER", "SET_CUNO_BY_ID", alkd.id), new Property("SORTIMENT", "SET_LST_BY_ID", sellyapp.PresentationModel.getLSTHistoryItem(LKDSearchModel.Parent, alkd, LSTSearchModel.Selected != null ? LSTSearchModel.Selected : FoodAppConstant.dummyLST).id)}), ServerEventType4FoodAppConst.LKD_SELECTED_FROMWST4WGRDETAILS));
			}
			catch (Exception x)
			{
				sellyapp.handleException(x);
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
				if (awgr.Equals(filteredModel.Selected))
				{
					return;
				}
				filteredModel.Selected = awgr;
				// checkSearch is false, so typed text is not sent with a group choice, while the
				// request range is reset to the first block.
				executeSelection(awgr, textBoxArtSearch, false, true);
			}
			catch (Exception x)
			{
				sellyapp.handleException(x);
			}
		}

		/// <summary>
		/// Adds a range reset, the search and a position property only when the trimmed text
		/// differs from the search applied to the groups. Example: applied "" and text "apple" add
		/// three properties; " apple " against "apple" adds none.
		/// </summary>
		private Property[] appendSearch(string search, Property[] properties)
		{
			if (properties == null)
			{
				return null;
			}
			J2CVector <Property> _properties = new J2CVector <Property>(properties.Length + 3);
			_properties.addAll(properties);
			string s1 = ((WGRSearchModel) filteredModel).ArtSearch != null ? ((WGRSearchModel) filteredModel).ArtSearch.Trim() : "";
			string s2 = search != null ? search.Trim() : "";
			bool changed = !s1.Equals(s2);
			if (changed)
			{
				_properties.add(new Property("SORTIMENT", "SET_REQUEST_RANGE", "RESET"));
				_properties.add(new Property("SORTIMENT", "SET_ART_SEARCH", s2));
				_properties.add(new Property("SORTIMENT", "SET_ART_BY_POS", new int[1]));
			}
			return _properties.toArray(new Property[0]);
		}

		/// <summary>
		/// Raises a change for every bound property, including the visibility flags, so the
		/// bindings re-read selections and choices after a rebuild.
		/// </summary>
		private void synchronizeGUI()
		{
			OnPropertyChanged("ObservedELLSelected");
			OnPropertyChanged("ObservedELLVisible");
			OnPropertyChanged("ObservedLSTSelected");
			OnPropertyChanged("ObservedLSTVisible");
			OnPropertyChanged("ObservedLKDSelected");
			OnPropertyChanged("ObservedLKDVisible");
			OnPropertyChanged("ObservedArtSearch");
			OnPropertyChanged("ObservedWGRSelected");
		}

		/// <summary>
		/// A choice with one entry or none is hidden.
		/// </summary>
		public bool ObservedELLVisible
		{
			get
			{
				return ObservedELLSearchModel.Count > 1;
			}
			set
			{
			}
		}

		public bool ObservedLSTVisible
		{
			get
			{
				return ObservedLSTSearchModel.Count > 1;
			}
			set
			{
			}
		}

		public bool ObservedLKDVisible
		{
			get
			{
				return ObservedLKDSearchModel.Count > 1;
			}
			set
			{
			}
		}

		/// <summary>
		/// List model that also remembers which customer it was filled for, which updateLSTModel
		/// compares with the selected customer.
		/// </summary>
		private class LSTSearchModel4LKD : LSTSearchModel
		{
			public LSTSearchModel4LKD(FoodApp sellyapp, IBrarivanDataBeanContext _dataBeanContext) : base(sellyapp, _dataBeanContext)
			{
			}

			private LKD currentLKD;

			public virtual LKD CurrentLKD
			{
				get
				{
					return currentLKD;
				}
				set
				{
					currentLKD = value;
				}
			}
		}

		/// <summary>
		/// Per-group change channel; setting WGRFetchCount leaves the wrapped group unchanged and
		/// only tells bindings to re-read it.
		/// </summary>
		private class WGRObservedPropertyChannel : IObservedBrarivanDataBeanPropertyChannel, INotifyPropertyChanged
		{
			private readonly WGR _wgr;

			public event PropertyChangedEventHandler PropertyChanged;

			public WGRObservedPropertyChannel(WGR wgr)
			{
				_wgr = wgr;
			}

			public void ObservedPropertyChanged(BrarivanDataBeanIf source, string property, object value)
			{
			}

			public WGR WGRFetchCount
			{
				get
				{
					return _wgr;
				}
				set
				{
					OnPropertyChanged("WGRFetchCount");
				}
			}

			private void OnPropertyChanged(string propertyName)
			{
				if (PropertyChanged != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
				}
			}
		}

		private class BeanTransporterAnonymousInnerClassHelper : BeanTransporter<WGR>
		{
			public BeanTransporterAnonymousInnerClassHelper()
			{
			}

			/// <summary>
			/// Copies every group without filtering and gives each a fresh channel, which
			/// notifyDataSetChanged later casts back to WGRObservedPropertyChannel.
			/// </summary>
			public virtual void getFilteredList(J2CList <WGR> source, J2CList <WGR> dest)
			{
				dest.AddRange(source);
				foreach (WGR wgr in dest)
				{
					if (wgr != null)
					{
						wgr.ObservedPropertyChannel = new WGRObservedPropertyChannel(wgr);
					}
				}
			}
		}
	}

}
