/*
 * Builds and keeps current a filtered list of EKP entries for one screen, in one of two modes
 * chosen at construction. In the normal mode an EKP is kept only if its WST belongs to the
 * selected LIF and matches a WSTPRSEUpdated entry for the selected, unlocked LKD. In dashboard
 * mode the list is a random mix of entries with and without pictures, about ten long, followed by
 * a "more" placeholder. Data-change callbacks and text searches both rebuild the list through
 * fillFilteredModel with a fresh BeanTransporterAnonymousInnerClassHelper. Observers are muted
 * during a rebuild and notified once at the end. After commit the filtered model is null, so later
 * callbacks and searches return early.
 */
using android.text;
using System.Collections.Generic;
using com.selriro.brarivan.j2pcl.math;
using com.selriro.brarivan.j2pcl.util;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.lists;
using com.selriro.brarivan.cloud.model;

namespace com.selriro.brarivan.cloud.transactions
{
	public class WST7ViewDetails4EKP0PrseUpdatedTransaction : WST7ViewDetails2Transaction<EKP, EKL>, INotifyPropertyChanged, IBrarivanDataBeanContext, IDataBeanMenuActionHandler, IObservedBrarivanDataBeanPropertyChannel
	{
		/// <summary>
		/// Cached observable view of the filtered model, created lazily by
		/// ObservedBrarivanArticleSearchModel and cleared by commit.
		/// </summary>
		private ObservableCollection<EKP> _observedEKP0Model = null;
		/// <summary>
		/// Minimal service activity that only passes the app to DefaultServiceActivity; the
		/// constructor hands a new instance to the base transaction.
		/// </summary>
		private class WST7ViewDetails4EKPPrseUpdatedServiceActivity : DefaultServiceActivity<EKP, EKL>
		{
			private readonly FoodApp sellyapp;
			public WST7ViewDetails4EKPPrseUpdatedServiceActivity(FoodApp sellyapp) : base(sellyapp)
			{
				this.sellyapp = sellyapp;
			}
		}
		private bool showRatingDlg = false;
		/// <summary>
		/// Last seen selections of the three base models. needsUpdate0 compares the current
		/// selections with these to detect a filter change.
		/// </summary>
		private EKL filtermodelekl;
		private LKD filtermodellkd;
		private LIF filtermodelell;
		private readonly EKL0SearchModel baseEKL0Model;
		private readonly LKDSearchModel baseLKDModel;
		private readonly ELLSearchModel baseELLModel;
		private readonly J2CList<WSTPRSEUpdated> filteredWstPrses;
		private readonly bool dashboardmode;
		/// <summary>
		/// Left-swipe menus. The two lists are identical except that only the added-to-basket list
		/// offers removal from the basket.
		/// </summary>
		private readonly J2CVector<IFoodAppMenueAction> LEFT_CELL_SWIPED_ACTIONS_ADDED2BASKET;
		private readonly J2CVector<IFoodAppMenueAction> LEFT_CELL_SWIPED_ACTIONS_NOT_ADDED2BASKET;


		public WST7ViewDetails4EKP0PrseUpdatedTransaction(FoodApp sellyapp, EKP aselected, Type caller, string title, bool showRatingDlg, EKL0SearchModel baseEKL0Model, LKDSearchModel baseLKDModel, ELLSearchModel baseELLModel, J2CList<WSTPRSEUpdated> filteredWstPrses, bool dashboardmode) : base(sellyapp, TransactionType4FoodApp.WST7VIEWDETAILS4EKP0PRSEUPDATED_TRANSACTION, aselected, caller, title, new WST7ViewDetails4EKPPrseUpdatedServiceActivity(sellyapp))
		{
			this.showRatingDlg = showRatingDlg;
			this.baseEKL0Model = baseEKL0Model;
			this.baseLKDModel = baseLKDModel;
			this.baseELLModel = baseELLModel;
			this.filteredWstPrses = filteredWstPrses;
			this.dashboardmode = dashboardmode;
			FoodAppMenueAction ACTION_ADD_2_BASKET = new FoodAppMenueAction(ServerEventType4FoodAppConst.BSP_DML, MenuActionDescriptor.INCR_BSP_ME, sellyapp.Resources.getString("action_wst_add_2_basket"));
			FoodAppMenueAction ACTION_ADD_X_2_BASKET = new FoodAppMenueAction(ServerEventType4FoodAppConst.BSP_DML, MenuActionDescriptor.SET_BSPME, sellyapp.Resources.getString("action_wst_add_x_2_basket"));
			FoodAppMenueAction ACTION_REMOVE_FROM_BASKET = new FoodAppMenueAction(ServerEventType4FoodAppConst.BSP_DML, MenuActionDescriptor.DELETE_BSP, sellyapp.Resources.getString("action_wst_remove_from_basket"));
			FoodAppMenueAction ACTION_ADD_2_COLDSTORE = new FoodAppMenueAction(ServerEventType4FoodAppConst.BSP_DML, MenuActionDescriptor.ADD_2_COLDSTORE, sellyapp.Resources.getString("action_wst_add_2_coldstore"));
			FoodAppMenueAction ACTION_ADD_2_EKL_SELECT_DLG = new FoodAppMenueAction(ServerEventType4FoodAppConst.EKP_DML, MenuActionDescriptor.ADD_2_EKL_SELECT_DLG, sellyapp.Resources.getString("action_wst_add_2_ekl"));
			FoodAppMenueAction ACTION_FIND_ALTERNATIVE = new FoodAppMenueAction(ServerEventType4FoodAppConst.WST7_SEARCH, MenuActionDescriptor.WST4SEARCH_FIND_ALTERNATIVE, sellyapp.Resources.getString("action_wst4search_find_alternative"));

			LEFT_CELL_SWIPED_ACTIONS_ADDED2BASKET = new J2CVector<IFoodAppMenueAction>(new IFoodAppMenueAction[]{ACTION_ADD_2_BASKET, ACTION_ADD_X_2_BASKET, ACTION_REMOVE_FROM_BASKET, ACTION_ADD_2_EKL_SELECT_DLG, ACTION_ADD_2_COLDSTORE, ACTION_FIND_ALTERNATIVE});

			LEFT_CELL_SWIPED_ACTIONS_NOT_ADDED2BASKET = new J2CVector<IFoodAppMenueAction>(new IFoodAppMenueAction[]{ACTION_ADD_2_BASKET, ACTION_ADD_X_2_BASKET, ACTION_ADD_2_EKL_SELECT_DLG, ACTION_ADD_2_COLDSTORE, ACTION_FIND_ALTERNATIVE});

		}
		/// <summary>
		/// Always true, so this transaction registers as an observer of the search model.
		/// </summary>
		protected internal override bool SearchModelObserver
		{
			get
			{
				return true;
			}
		}
		protected internal override SearchModelIf<EKP, EKL> SearchModel
		{
			get
			{
				return sellyapp.PresentationModel.EKP0SearchModel;
			}
		}
		/// <summary>
		/// Records the three current selections as the filter baseline before filling, so the first
		/// needsUpdate0 call only reports later changes. The EKL selection is stored, but only LIF
		/// and LKD go to the filter helper.
		/// </summary>
		protected internal override SearchModelIf<EKP, EKL> createAndFillFilteredModel()
		{
			EKP0SearchModel destModel2 = new EKP0SearchModel(sellyapp, this);
			filtermodelekl = baseEKL0Model.Selected;
			filtermodelell = baseELLModel.Selected;
			filtermodellkd = baseLKDModel.Selected;
			fillFilteredModel(destModel2, new BeanTransporterAnonymousInnerClassHelper(sellyapp, filtermodelell, filtermodellkd, filteredWstPrses, dashboardmode));
			return destModel2;
		}
		/// <summary>
		/// In dashboard mode the model is filled only when the app's EKL04EKP0SearchModel is the
		/// list that the statistics' wstPrseUpdatedEKLId refers to; otherwise destModel2 is left
		/// unfilled.
		/// </summary>
		protected internal override void fillFilteredModel(SearchModelIf<EKP, EKL> destModel2, BeanTransporter<EKP> filter)
		{
			if (dashboardmode)
			{
				if (sellyapp.PresentationModel.EKL04EKP0SearchModel == null || !sellyapp.PresentationModel.EKL04EKP0SearchModel.id.Equals(sellyapp.PresentationModel.EKSStatistics.wstPrseUpdatedEKLId))
				{
					return;
				}
			}
			base.fillFilteredModel(destModel2, filter);
		}
		/// <summary>
		/// After clearing, the next needsUpdate0 reports a change if any base selection is
		/// non-null.
		/// </summary>
		internal void resetFilters()
		{
			filtermodelekl = null;
			filtermodelell = null;
			filtermodellkd = null;
		}
		private bool needsUpdate()
		{
			if (!dashboardmode)
			{
				return needsUpdate0();
			}
			return needsUpdate1();
		}
		/// <summary>
		/// Has a side effect: it compares each selection with its stored value, then always
		/// overwrites the stored values, so a change is reported once. The checks stop at the first
		/// difference, in the order EKL, LKD, LIF.
		/// </summary>
		private bool needsUpdate0()
		{
			EKL _ekl = baseEKL0Model.Selected;

			LIF _lif = baseELLModel.Selected;

			LKD _lkd = baseLKDModel.Selected;

			bool newFilter = false;
			if (!newFilter)
			{
				newFilter = (_ekl == null && filtermodelekl != null) || (_ekl != null && filtermodelekl == null) || (_ekl != null && filtermodelekl != null && !_ekl.Equals(filtermodelekl));
			}
			if (!newFilter)
			{
				newFilter = (_lkd == null && filtermodellkd != null) || (_lkd != null && filtermodellkd == null) || (_lkd != null && filtermodellkd != null && !_lkd.Equals(filtermodellkd));
			}
			if (!newFilter)
			{
				newFilter = (_lif == null && filtermodelell != null) || (_lif != null && filtermodelell == null) || (_lif != null && filtermodelell != null && !_lif.Equals(filtermodelell));
			}

			filtermodelekl = baseEKL0Model.Selected;
			filtermodelell = baseELLModel.Selected;
			filtermodellkd = baseLKDModel.Selected;
			return newFilter;
		}
		/// <summary>
		/// Compares the app's current statistics with the last seen ones and stores them.
		/// currentEKSStats starts as the dummy statistics, so the first check compares against that
		/// value.
		/// </summary>
		private bool needsUpdate1()
		{
			if (sellyapp.PresentationModel.EKL04EKP0SearchModel == null || !sellyapp.PresentationModel.EKL04EKP0SearchModel.id.Equals(sellyapp.PresentationModel.EKSStatistics.wstPrseUpdatedEKLId))
			{
				return false;
			}
			bool needsupdate = !currentEKSStats.Equals(sellyapp.PresentationModel.EKSStatistics);
			currentEKSStats = sellyapp.PresentationModel.EKSStatistics;
			return needsupdate;
		}
		/// <summary>
		/// needsUpdate runs before the refill, so the filter fields are already refreshed when the
		/// helper is built from them.
		/// </summary>
		public override void notifyDataSetChanged(J2CList<EKP> observedList)
		{
			if (filteredModel == null)
			{
				return;
			}
			bool notifyobservers = ((EKP0SearchModel) filteredModel).NotifyObservers;
			EKP filtermodelEKP = ((EKP0SearchModel) filteredModel).Selected;

			if (!needsUpdate())
			{
				return;
			}

			// An active search text takes precedence: doPerformSearch0 rebuilds and re-filters, so
			// the text filter survives data changes.
			if (!string.IsNullOrEmpty(ObservedArtSearch))
			{
				doPerformSearch0(ObservedArtSearch);
				return;
			}

			// Observers are muted while the model is cleared and refilled. The finally block
			// restores the previous flag and sends one change notification, even if filling
			// throws.
			try
			{
				((EKP0SearchModel) filteredModel).NotifyObservers = false;
				((EKP0SearchModel) filteredModel).clear(baseEKL0Model.Selected);
				fillFilteredModel(filteredModel, new BeanTransporterAnonymousInnerClassHelper(sellyapp, filtermodelell, filtermodellkd, filteredWstPrses, dashboardmode));
				resetStatus();

				prefetchModelServices();
			}
			finally
			{
				((EKP0SearchModel) filteredModel).NotifyObservers = notifyobservers;
				((EKP0SearchModel) filteredModel).notifyDataHasChanged();
				reEnableExtendedSearch(filteredModel.List);
				synchronizeGUI();
			}
		}
		private class BeanTransporterAnonymousInnerClassHelper : BeanTransporter<EKP>
		{
			private readonly FoodApp _foodApp;
			private readonly LIF filterell;
			private readonly LKD filterlkd;
			private readonly J2CList<WSTPRSEUpdated> filteredWstPrses;
			private readonly bool dashboardmode;

			public BeanTransporterAnonymousInnerClassHelper(FoodApp foodApp, LIF filterell, LKD filterlkd, J2CList<WSTPRSEUpdated> filteredWstPrses, bool dashboardmode)
			{
				_foodApp = foodApp;
				this.filterell = filterell;
				this.filterlkd = filterlkd;
				this.filteredWstPrses = filteredWstPrses;
				this.dashboardmode = dashboardmode;
			}

			/// <summary>
			/// Fills dest from source. It is called by the base fillFilteredModel, and the mode
			/// flag picks the algorithm.
			/// </summary>
			public virtual void getFilteredList(J2CList<EKP> source, J2CList<EKP> dest)
			{
				if (!dashboardmode)
				{
					getFilteredList0(source, dest);
					return;
				}
				getFilteredList1(source, dest);
			}
			/// <summary>
			/// Leaves dest empty when no LIF is selected, when the LIF id is zero, or when the LKD
			/// is missing or locked. An EKP is kept when some update entry has the LKD's nr as
			/// lfkNr and the same WST id, prse and vlsId. wstAlreadyAdded keeps each WST to one
			/// entry, and kept entries get ordinals 1, 2, 3 and so on.
			/// </summary>
			private void getFilteredList0(J2CList<EKP> source, J2CList<EKP> dest)
			{
				if (filterell == null)
				{
					return;
				}
				if (BigDecimal.ZERO.Equals(filterell.id))
				{
					return;
				}
				if (filterlkd == null || !filterlkd.isUnlocked)
				{
					return;
				}
				J2CVector<WST> wstAlreadyAdded = new J2CVector<WST>();
				int index = 1;
				foreach (EKP ekp in source)
				{
					if (ekp == null || ekp.RemarkOrHeader || ekp.WST0 == null || !filterell.Equals(ekp.WST0.LIF))
					{
						continue;
					}
					for (int k = 0; k < filteredWstPrses.Count; k++)
					{
						WSTPRSEUpdated wstPrse = filteredWstPrses[k];
						if (wstPrse == null)
						{
							continue;
						}
						if (!filterlkd.nr.Equals(wstPrse.lfkNr))
						{
							continue;
						}
						if (ekp.WST0.id.Equals(wstPrse.wstId) && ekp.WST0.prse == wstPrse.PrseIst && ekp.WST0.vlsId.Equals(wstPrse.vlsId) && !wstAlreadyAdded.Contains(ekp.WST0))
						{
							wstAlreadyAdded.add(ekp.WST0);
							dest.Add(ekp);
							ekp.Ordinal = index;
							index++;
							break;
						}
					}
				}
			}
			/// <summary>
			/// Shuffles entries into two lists by inserting each at a random position; a random
			/// result at or past the current count appends. Header and remark rows are dropped.
			/// </summary>
			private void getFilteredList1(J2CList<EKP> source, J2CList<EKP> dest)
			{
				J2CVector<EKP> withPicList = new J2CVector<EKP>();
				J2CVector<EKP> withoutPicList = new J2CVector<EKP>();
				foreach (EKP ekp in source)
				{
					if (ekp == null || ekp.RemarkOrHeader)
					{
						continue;
					}
					if (!string.IsNullOrEmpty(ekp.PicIdStr))
					{
						int next = _foodApp.getNextRandom(withPicList.Count);
						if (next >= withPicList.Count)
						{
							withPicList.Add(ekp);
						}
						else
						{
							withPicList.Insert(next, ekp);
						}
						continue;
					}
					int nextx = _foodApp.getNextRandom(withoutPicList.Count);
					if (nextx >= withoutPicList.Count)
					{
						withoutPicList.Add(ekp);
					}
					else
					{
						withoutPicList.Insert(nextx, ekp);
					}
				}
				// Example with 5 picture entries: the ratio is 2.0, _with is round(2.5) = 3, and
				// without is round(0.5 + 0.5) = 1. Because 1/ratio is always between 0 and about
				// 0.67, without is always 1. With no pictures the ratio is 1.5 and _with is 2.
				double ratioWstWitoutPic = (double)withPicList.Count / 10.0 + 1.5;
				int _with = (int)System.Math.Round(ratioWstWitoutPic + 0.5, 0, MidpointRounding.AwayFromZero);
				int without = (int)System.Math.Round((1.0 / ratioWstWitoutPic) + 0.5, 0, MidpointRounding.AwayFromZero);
				int _withIndex = 0;
				int withoutIndex = 0;
				int toggle = 0;
				// Each round takes _with + toggle picture entries (toggle alternates 0 and -1, so
				// 3 then 2 in the example) and one entry without a picture, each inserted at a
				// random spot in dest. The limit of ten is checked only at the start of a round,
				// so a round can push dest past ten.
				while (dest.Count < withPicList.Count + withoutPicList.Count && dest.Count < 10)
				{
					bool something = false;
					for (int i = 0; i < _with + toggle; i++)
					{
						if (_withIndex < withPicList.Count)
						{
							int next = _foodApp.getNextRandom(dest.Count);
							if (next >= dest.Count)
							{
								dest.Add(withPicList[_withIndex]);
							}
							else
							{
								dest.Insert(next, withPicList[_withIndex]);
							}
							_withIndex++;
							something = true;
						}
					}
					for (int i = 0; i < without; i++)
					{
						if (withoutIndex < withoutPicList.Count)
						{
							int next = _foodApp.getNextRandom(dest.Count);
							if (next >= dest.Count)
							{
								dest.Add(withoutPicList[withoutIndex]);
							}
							else
							{
								dest.Insert(next, withoutPicList[withoutIndex]);
							}
							withoutIndex++;
							something = true;
						}
					}
					if (toggle == 0)
					{
						toggle = -1;
					}
					else
					{
						toggle = 0;
					}
					// Ends the loop when both lists are exhausted.
					if (!something)
					{
						break;
					}
				}
				// Appends a placeholder row whose id is zero and whose WST is the dummy WST.
				// Example: 14 candidates with 11 shown gives moreCount 3, and the resource text
				// has "{0}" replaced by "3". A count of one uses the singular resource instead.
				if (dest.Count < withPicList.Count + withoutPicList.Count)
				{
					int moreCount = withPicList.Count + withoutPicList.Count - dest.Count;
					string moreString;
					if (moreCount != 1)
					{
						moreString = _foodApp.Resources.getString("dashboard_more_prices_available").Replace("{0}", moreCount.ToString());
					}
					else
					{
						moreString = _foodApp.Resources.getString("dashboard_1_more_price_available");
					}
					dest.Add(new EKP(BigDecimal.ZERO, moreString, null, FoodAppConstant.dummyWST, null, null, -1, null));
				}
			}
		}

		/// <summary>
		/// Results are OR-ed, so the method returns true if any of the searches reports true. An
		/// exception is passed to handleException, and the value gathered so far is returned.
		/// </summary>
		public virtual bool doPerformSearch(string asearch, bool extendedSearch)
		{
			bool retVal = false;
			try
			{
				if (extendedSearch)
				{
					resetExtendedSearch();
				}
				retVal = retVal | doPerformSearch0(asearch);
				if (extendedSearch)
				{
					retVal = retVal | doPerformPrinsSearch(asearch, false, null);
					retVal = retVal | doPerformWST7Search(asearch, false, null);
				}
			}
			catch (Exception ex)
			{
				sellyapp.handleException(ex);
			}
			return retVal;

		}
		/// <summary>
		/// Stores the text first so notifyDataSetChanged can reapply it. Returns false when there
		/// is no model or the result equals the current contents, and true otherwise.
		/// </summary>
		private bool doPerformSearch0(string asearch)
		{
			if (filteredModel == null)
			{
				return false;
			}
			ObservedArtSearch = asearch;
			bool notifyobservers = ((EKP0SearchModel) filteredModel).NotifyObservers;
			bool changed = false;
			try
			{
				// Filters a freshly filled model, not the displayed one, so each search starts
				// from the full unfiltered set.
				EKP0SearchModel filteredModel2 = new EKP0SearchModel(sellyapp, this);
				fillFilteredModel(filteredModel2, new BeanTransporterAnonymousInnerClassHelper(sellyapp, filtermodelell, filtermodellkd, filteredWstPrses, dashboardmode));
				List<EKP> arts = (List<EKP>) filteredModel2.List;
				List<EKP> arts_filtered = arts;
				if (!TextUtils.isEmpty(asearch))
				{
					asearch = asearch.Trim().ToLower();
					// Splits on whitespace. Each word narrows the previous result, so all words
					// must match. A word matches if the lowercased BSTNr contains it, or if the
					// umlaut-replaced name, brand, EAN or LIF name contains its umlaut-replaced
					// form.
					string[] words = asearch.Split(null);
					for (int i = 0;i < words.Length;i++)
					{
						string worduml = FoodAppUtils.replaceUml(words[i]);
						arts_filtered = arts.FindAll(aekp0 =>
						{
							if (aekp0 == null)
							{
								return false;
							}
							if (aekp0.RemarkOrHeader)
							{
								return false;
							}
							string name = FoodAppUtils.replaceUml(aekp0.Name);
							string lifname = FoodAppUtils.replaceUml(aekp0.LIFName);
							string brand = FoodAppUtils.replaceUml(aekp0.WST0 != null ? aekp0.WST0.brand : null);
							string ean = FoodAppUtils.replaceUml(aekp0.WST0 != null ? aekp0.WST0.ean : null);
							if (!(!string.IsNullOrEmpty(aekp0.BSTNr) && aekp0.BSTNr.ToLower().Contains(words[i])))
							{
								if (!name.Contains(worduml) && !brand.Contains(worduml) && !ean.Contains(worduml))
								{
									return lifname.Contains(worduml);
								}
							}
							return true;
						});
						arts = arts_filtered;
					}
				}
				// The list counts as unchanged only when it has the same size as the displayed
				// model and every item is found in it. In that case the early return still runs
				// the finally block but sends no notification.
				bool haschanged = arts_filtered.Count != filteredModel.size();
				if (!haschanged)
				{
					for (int i = 0;i < arts_filtered.Count;i++)
					{
						EKP ekpx = filteredModel.getItem(arts_filtered[i]);
						if (ekpx == null)
						{
							haschanged = true;
							break;
						}
					}
				}
				if (!haschanged)
				{
					return false;
				}
				changed = true;
				((EKP0SearchModel) filteredModel).NotifyObservers = false;

				// Keeps the current selection so that addAll can restore it into the refilled
				// model.
				EKP tempekp0 = filteredModel.Selected;
				((EKP0SearchModel) filteredModel).clear(baseEKL0Model.Selected);
				((EKP0SearchModel) filteredModel).addAll(arts_filtered, tempekp0, baseEKL0Model.Selected);
				resetStatus();

				prefetchModelServices();
			}
			finally
			{
				((EKP0SearchModel) filteredModel).NotifyObservers = notifyobservers;
				if (changed)
				{
					((EKP0SearchModel) filteredModel).notifyDataHasChanged();
					synchronizeGUI();
				}

				reEnableExtendedSearch(filteredModel.List);
			}
			return true;
		}
		/// <summary>
		/// Detaches from the model and drops the cached view. filteredModel is then null, so later
		/// callbacks and searches return early.
		/// </summary>
		public override void commit()
		{
			base.commit();
			if (filteredModel != null)
			{
				filteredModel.unregisterObserver(this);
				((EKP0SearchModel) filteredModel).dismissObservableViewModel();
				_observedEKP0Model = null;
				filteredModel = null;
			}
		}
		public ObservableCollection<EKP> ObservedBrarivanArticleSearchModel
		{
			get
			{
				if (_observedEKP0Model == null)
				{
					_observedEKP0Model = ((EKP0SearchModel) filteredModel).ObservableViewModel;
				}
				return _observedEKP0Model;
			}
		}
		public EKP ObservedBrarivanArticleSelected
		{
			set
			{
				onItemSelected(value);
			}
			get
			{
				return filteredModel.Selected;
			}
		}
		/// <summary>
		/// Ignores null and reselection of the current item, which avoids a redundant prefetch and
		/// GUI sync.
		/// </summary>
		private void onItemSelected(EKP aekp0)
		{
			try
			{
				if (aekp0 == null)
				{
					return;
				}
				if (aekp0.Equals(filteredModel.Selected))
				{
					return;
				}
				filteredModel.Selected = aekp0;
				prefetchModelServices();
				synchronizeGUI();
			}
			catch (Exception ex)
			{
				sellyapp.handleException(ex);
			}
		}

		/// <summary>
		/// Records the action, then delegates with the observed collection and the article's EKP,
		/// or null for other beans.
		/// </summary>
		public override void OnDataBeanMenuAction(BrarivanDataBeanIf masterBean, BrarivanDataBeanIf childBean, IFoodAppMenueAction _action)
		{
			try
			{
				setCurrentDataBeanMenuAction(masterBean, childBean, _action);
				BrarivanArticle sa = masterBean as BrarivanArticle;
				_OnDataBeanMenuAction(masterBean, childBean, _action, _observedEKP0Model, sa != null ? sa.EKP0 : null, filtermodelell, filtermodelell, filtermodellkd);
			}
			catch (Exception ex)
			{
				sellyapp.handleException(ex);
			}
		}
		/// <summary>
		/// Writing the same element back at its own index makes the ObservableCollection raise a
		/// replace notification, so bound views redraw that row.
		/// </summary>
		public override void ObservedPropertyChanged(BrarivanDataBeanIf _source, string property, object value)
		{
			try
			{
				if (_ObservedPropertyChanged((BrarivanArticle) _source, property, value, filtermodellkd))
				{
					if (_observedEKP0Model != null && _observedEKP0Model.Contains(((BrarivanArticle) _source).EKP0))
					{
						_observedEKP0Model[_observedEKP0Model.IndexOf(((BrarivanArticle) _source).EKP0)] = ((BrarivanArticle) _source).EKP0;
					}
				}
			}
			catch (Exception ex)
			{
				sellyapp.handleException(ex);
			}
		}
		/// <summary>
		/// Returns null when no LKD filter is set, when the bean is null or has no WST, and for any
		/// event other than a left swipe. An Added2BasketME of zero or more selects the list that
		/// includes removal.
		/// </summary>
		public override J2CList<IFoodAppMenueAction> getDataBeanMenuActions(BrarivanDataBeanIf _source, DataBeanMenuActionEvent eventsource)
		{
			if (filtermodellkd == null)
			{
				return null;
			}
			if (_source == null)
			{
				return null;
			}
			BrarivanArticle sa = (BrarivanArticle) _source;
			if (sa.WST0 == null)
			{
				return null;
			}
			J2CVector<IFoodAppMenueAction> retVal = null;
			if (eventsource == DataBeanMenuActionEvent.LEFT_SWIPE_MENU)
			{
				if (sa.Added2BasketME >= 0)
				{
					retVal = LEFT_CELL_SWIPED_ACTIONS_ADDED2BASKET;
				}
				else
				{
					retVal = LEFT_CELL_SWIPED_ACTIONS_NOT_ADDED2BASKET;
				}
			}
			return retVal;
		}

		public virtual bool ShowRatingDlg
		{
			get
			{
				return showRatingDlg;
			}
			set
			{
				this.showRatingDlg = value;
			}
		}
		public string ObservedArtSearch
		{
			get;
			set;
		}

		/// <summary>
		/// Starts as the dummy statistics; needsUpdate1 replaces it with each statistics object it
		/// checks.
		/// </summary>
		private EKSStatistics currentEKSStats = FoodAppConstant.EKSStatisticDummy;
		public EKSStatistics CurrentEKSStats
		{
			get
			{
				return currentEKSStats;
			}
		}

		/// <summary>
		/// Service prefetch is skipped in dashboard mode; refreshESPModelService below likewise
		/// returns false there.
		/// </summary>
		protected internal override void prefetchModelServices()
		{
			if (dashboardmode)
			{
				return;
			}
			base.prefetchModelServices();
		}

		protected internal override bool refreshESPModelService(EKP bean)
		{
			if (dashboardmode)
			{
				return false;
			}
			return base.refreshESPModelService(bean);
		}
	}
}
