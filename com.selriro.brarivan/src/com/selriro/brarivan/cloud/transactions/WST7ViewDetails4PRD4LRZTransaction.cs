/*
 * Keeps a private filtered PRD4LRZSearchModel of ABO items in step with the shared PRD4LRZ search
 * model of the presentation model. createAndFillFilteredModel builds the copy and records a key
 * made from the selected ERZ id, the selected LRZ id and a search token. notifyDataSetChanged
 * rebuilds the copy only when that key has changed, and observer notifications are suppressed
 * during the refill and restored in a finally block. A view reaches the copy through an
 * ObservableCollection and a selection property, and one left-swipe menu action is offered. commit
 * detaches from and drops the filtered model.
 */
namespace com.selriro.brarivan.cloud.transactions
{
	using System;
	using System.Collections.ObjectModel;
	using System.ComponentModel;
	using BigDecimal = com.selriro.brarivan.j2pcl.math.BigDecimal;
	using ABO = com.selriro.brarivan.cloud.beans.ABO;
	using DataBeanMenuActionEvent = com.selriro.brarivan.cloud.beans.DataBeanMenuActionEvent;
	using ERZ = com.selriro.brarivan.cloud.beans.ERZ;
	using IDataBeanMenuActionHandler = com.selriro.brarivan.cloud.beans.IDataBeanMenuActionHandler;
	using IObservedBrarivanDataBeanPropertyChannel = com.selriro.brarivan.cloud.beans.IObservedBrarivanDataBeanPropertyChannel;
	using IBrarivanDataBeanContext = com.selriro.brarivan.cloud.beans.IBrarivanDataBeanContext;
	using LRZ = com.selriro.brarivan.cloud.beans.LRZ;
	using PRD7Search = com.selriro.brarivan.cloud.beans.PRD7Search;
	using BrarivanArticle = com.selriro.brarivan.cloud.beans.BrarivanArticle;
	using BrarivanDataBeanIf = com.selriro.brarivan.cloud.beans.BrarivanDataBeanIf;
	using FoodApp = com.selriro.brarivan.cloud.app.FoodApp;
	using PRD4LRZSearchModel = com.selriro.brarivan.cloud.lists.PRD4LRZSearchModel;
	using com.selriro.brarivan.cloud.lists;
	using ServerEventType4FoodAppConst = com.selriro.brarivan.cloud.model.ServerEventType4FoodAppConst;
	using FoodAppMenueAction = com.selriro.brarivan.cloud.model.FoodAppMenueAction;
	using IFoodAppMenueAction = com.selriro.brarivan.cloud.model.IFoodAppMenueAction;
	using MenuActionDescriptor = com.selriro.brarivan.cloud.model.MenuActionDescriptor;
	using FoodAppUtils = com.selriro.brarivan.cloud.model.FoodAppUtils;
	using com.selriro.brarivan.j2pcl.util;

	public class WST7ViewDetails4PRD4LRZTransaction : WST7ViewDetails2Transaction<ABO, LRZ>, INotifyPropertyChanged, IBrarivanDataBeanContext, IDataBeanMenuActionHandler, IObservedBrarivanDataBeanPropertyChannel
	{
		/// <summary>
		/// Cached from the filtered model's ObservableViewModel on first read, and cleared on
		/// commit.
		/// </summary>
		private ObservableCollection<ABO> _observedABOModel;
		/// <summary>
		/// The last key produced by getSearchCRC. needsUpdate compares against it to spot a change
		/// in the ERZ or LRZ selection or in the search text.
		/// </summary>
		private string modelResetCRC;

		/// <summary>
		/// Built once in the constructor with a single action and returned unchanged for every left
		/// cell swipe.
		/// </summary>
		private readonly J2CVector<IFoodAppMenueAction> LEFT_CELL_SWIPED_ACTIONS;

		public WST7ViewDetails4PRD4LRZTransaction(FoodApp sellyapp, ABO aselected, Type caller, string title) : base(sellyapp, TransactionType4FoodApp.WST7VIEWDETAILS4PRD4LRZ_TRANSACTION, aselected, caller, title, new WST7ViewDetails4PRD4LRZServiceActivity(sellyapp))
		{
			// The label is read from the app resources once, at construction.
			FoodAppMenueAction faction = new FoodAppMenueAction(ServerEventType4FoodAppConst.WST7_SEARCH, MenuActionDescriptor.WST4SEARCH_FIND_ALTERNATIVE, sellyapp.Resources.getString("action_prd4search_find_sources"));
			LEFT_CELL_SWIPED_ACTIONS = (new J2CVector<IFoodAppMenueAction>(new IFoodAppMenueAction[] { faction }));
		}

		/// <summary>
		/// Overrides the base flag to true. commit later unregisters this instance from the
		/// filtered model.
		/// </summary>
		protected internal override bool SearchModelObserver
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Virtual, so a subclass can redirect SearchModel to a different shared model.
		/// </summary>
		protected internal virtual PRD4LRZSearchModel getPRD4LRZSearchModel()
		{
			return sellyapp.PresentationModel.PRD4LRZSearchModel;
		}

		protected internal override SearchModelIf<ABO, LRZ> SearchModel
		{
			get
			{
				return getPRD4LRZSearchModel();
			}
		}

		protected internal override SearchModelIf<ABO, LRZ> createAndFillFilteredModel()
		{
			// The transaction itself is passed as the second argument, whereas the EKP variant
			// passes null.
			PRD4LRZSearchModel searchModel = new PRD4LRZSearchModel(sellyapp, this);
			// Seeds the key with the literal token "$initSearch$", giving for example
			// "0;0;$initSearch$;" when nothing is selected. The first needsUpdate call therefore
			// differs, and forces a refill, unless ObservedArtSearch trims to that same token.
			modelResetCRC = getSearchCRC("$initSearch$");
			// The transporter ignores its arguments and copies the shared model's list, selection
			// and parent into the new model.
			fillFilteredModel(searchModel, new BeanTransporterAnonymousInnerClassHelper(sellyapp, SearchModel, searchModel));
			return searchModel;
		}

		/// <summary>
		/// This method should only be invoked from the Parent's
		/// setSelected(BrarivanArticle) method
		/// </summary>
		internal void resetFilters()
		{
		}

		/// <summary>
		/// A possible subclasse can override this method if needed </summary>
		///  <returns> false if the informations from the Parent models did not cange, that
		///          let determine the parent and this Transaction that nothing gas to do, be sure
		///          that sellyapp.prsModel().Lrn == null also returns false until the observer
		///          did no perfom a call to this method. </returns>
		protected internal virtual bool needsUpdate()
		{
			// The token is the trimmed ObservedArtSearch, and null or whitespace becomes an empty
			// token.
			string newCrc = getSearchCRC(ObservedArtSearch);
			bool isDifferent = !newCrc.Equals((modelResetCRC));
			// The new key is stored before returning, so a second call with nothing changed
			// returns false. Example: "0;0;;" followed by selecting LRZ 5 gives "0;5;;", which
			// returns true once and then false.
			modelResetCRC = newCrc;
			return isDifferent;
		}

		private string getSearchCRC(string stoken)
		{
			// A missing ERZ or LRZ selection contributes "0" to the key.
			ERZ erz = sellyapp.PresentationModel.ERZSearchModel.Selected;
			LRZ lrz = sellyapp.PresentationModel.LRZ4ERZSearchModel.Selected;
			string crc = "";
			// The key has the form erzId;lrzId;token; for example, ERZ 12, LRZ 5 and search "
			// milk " give "12;5;milk;". toPlainString keeps ids out of exponent notation.
			crc += (erz != null ? erz.id.toPlainString() : "0") + ";";
			crc += (lrz != null ? lrz.id.toPlainString() : "0") + ";";
			crc += (!string.IsNullOrWhiteSpace(stoken) ? stoken.Trim() : "") + ";";
			return crc;
		}

		public override void notifyDataSetChanged(J2CList<ABO> observedList)
		{
			// No filtered model exists before createAndFillFilteredModel or after commit, so
			// changes are ignored then.
			if (filteredModel == null)
			{
				return;
			}
			// Saved so the finally block can restore the setting even if the refill throws.
			bool previousValue = ((PRD4LRZSearchModel) filteredModel).NotifyObservers;
			_ = ((PRD4LRZSearchModel) filteredModel).Selected;
			if (!needsUpdate())
			{
				return;
			}
			// Notifications stay off during clear and refill, so observers see a single change,
			// fired from the finally block once the saved setting is back.
			try
			{
				((PRD4LRZSearchModel) filteredModel).NotifyObservers = false;
				((PRD4LRZSearchModel) filteredModel).clear(SearchModel.Parent); // clear first filters
																		   // otherwise the test of
																		   // the isRestable() method
																		   // put some item to rest
																		   // when the changed argument
																		   // is true
				_ = getPRD4LRZSearchModel().Selected;
				// Refills from the shared model's current list, selection and parent through the
				// transporter.
				fillFilteredModel(filteredModel, new BeanTransporterAnonymousInnerClassHelper(sellyapp, SearchModel, (PRD4LRZSearchModel) filteredModel));

				resetStatus();

				prefetchModelServices();
			}
			finally
			{
				((PRD4LRZSearchModel) filteredModel).NotifyObservers = previousValue;
				((PRD4LRZSearchModel) filteredModel).notifyDataHasChanged();
				// Runs even after an exception, so extended search and the GUI are always brought
				// in line with the current list.
				reEnableExtendedSearch(filteredModel.List);
				synchronizeGUI();
			}
		}

		public virtual bool doPerformSearch(string asearch, bool extendedSearch, bool forceExtendedSearch, LRZ alrz)
		{
			// Stays false unless extendedSearch is set and doPerformPrinsSearch reports a command.
			// When extendedSearch is false, nothing runs and false is returned.
			bool commandCreated = false;
			try
			{
				if (extendedSearch)
				{
					resetExtendedSearch();
					reEnableExtendedSearch(filteredModel.List);
					// fire an event into the GUI to reActivate the PRD5 extended search since it
					// had been deactivated for a next PRD7 research
					OnPropertyChanged("onDoPerformPRD7Search");

					// preparing the PSTSearch into the ERN
					commandCreated |= doPerformPrinsSearch(asearch, forceExtendedSearch, new PRD7Search(BigDecimal.valueOf(FoodAppUtils.nextUniqueID()), sellyapp.PresentationModel.ERZSearchModel.Selected, asearch, alrz != null ? alrz.id : BigDecimal.ZERO, sellyapp.PresentationModel.LRZ4ERZSearchModel.Empty));
				}
			}
			catch (Exception e)
			{
				// Exceptions are reported rather than rethrown, so the caller sees false.
				sellyapp.handleException(e);
			}
			return commandCreated;
		}

		public override void commit()
		{
			base.commit();
			// After this block, later notifyDataSetChanged calls return early and the observable
			// collection must be fetched again.
			if (filteredModel != null)
			{
				filteredModel.unregisterObserver(this);
				((PRD4LRZSearchModel) filteredModel).dismissObservableViewModel();
				_observedABOModel = null;
				filteredModel = null;
			}
		}

		public ObservableCollection<ABO> ObservedBrarivanArticleSearchModel
		{
			get
			{
				// Must first be read while a filtered model exists, because the getter reads
				// ObservableViewModel from it.
				if (_observedABOModel == null)
				{
					_observedABOModel = ((PRD4LRZSearchModel) filteredModel).ObservableViewModel;
				}
				return _observedABOModel;
			}
		}

		public ABO ObservedBrarivanArticleSelected
		{
			get
			{
				// Reads the filtered model, not the shared one.
				return filteredModel.Selected;
			}
			set
			{
				// Goes through onItemSelected, which ignores null and an item equal to the current
				// selection.
				onItemSelected(value);
			}
		}

		/// <summary>
		/// The search text used as the token in the change-detection key. It is only read when
		/// needsUpdate or doPerformSearch callers use it.
		/// </summary>
		public string ObservedArtSearch {get;set;}

		private void onItemSelected(ABO aabo)
		{
			try
			{
				// A null item or a repeated selection returns early, so no prefetch or GUI sync
				// runs.
				if (aabo == null)
				{
					return;
				}
				if (aabo.Equals((filteredModel.Selected)))
				{
					return;
				}
				filteredModel.Selected = aabo;
				// Prefetch and then GUI sync, the same order as in notifyDataSetChanged.
				prefetchModelServices();
				synchronizeGUI();
			}
			catch (Exception e)
			{
				sellyapp.handleException(e);
			}
		}

		/*
		 * ************************************************ command management
		 * ************************************************
		 */

		public override void OnDataBeanMenuAction(BrarivanDataBeanIf masterBean, BrarivanDataBeanIf childBean, IFoodAppMenueAction _action)
		{
			try
			{
				setCurrentDataBeanMenuAction(masterBean, childBean, _action);
				// Null unless masterBean is a BrarivanArticle, in which case its ABO0 is
				// forwarded.
				BrarivanArticle masterSArt = masterBean != null && (masterBean is BrarivanArticle) ? (BrarivanArticle) masterBean : null;
				// Passes the cached collection, which is null if
				// ObservedBrarivanArticleSearchModel was never read or after commit.
				_OnDataBeanMenuAction(masterBean, childBean, _action, _observedABOModel, masterSArt != null ? masterSArt.ABO0 : null, null, null, null);

			}
			catch (Exception e)
			{
				sellyapp.handleException(e);
			}
		}

		/*
		 * ********************************************************************************
		 * ****** ObservedBrarivanDataBeanProperty
		 * **************************************
		 * ********************************************************************************
		 */

		private class WST7ViewDetails4PRD4LRZServiceActivity : DefaultServiceActivity<ABO, LRZ>
		{
			/// <summary>
			/// Only stores the app; it adds no methods to DefaultServiceActivity&lt;ABO, LRZ&gt;.
			/// </summary>
			private readonly FoodApp sellyapp;

			public WST7ViewDetails4PRD4LRZServiceActivity(FoodApp sellyapp) : base(sellyapp)
			{
				this.sellyapp = sellyapp;
			}
		}

		public override void ObservedPropertyChanged(BrarivanDataBeanIf _source, string property, object value)
		{
			try
			{
			}
			catch (Exception e)
			{
				sellyapp.handleException(e);
			}
		}

		private class BeanTransporterAnonymousInnerClassHelper : com.selriro.brarivan.cloud.lists.BeanTransporter<com.selriro.brarivan.cloud.beans.ABO>
		{
			private readonly FoodApp sellyapp;
			private readonly SearchModelIf<ABO, LRZ> srcModel;
			private readonly PRD4LRZSearchModel searchModel;

			public BeanTransporterAnonymousInnerClassHelper(FoodApp sellyapp, SearchModelIf<ABO, LRZ> srcModel, PRD4LRZSearchModel searchModel)
			{
				this.sellyapp = sellyapp;
				this.srcModel = srcModel;
				this.searchModel = searchModel;
			}

			public virtual void getFilteredList(J2CList<ABO> source, J2CList<ABO> dest)
			{
				// Ignores source and dest. It adds the source model's list, with its selection and
				// parent, to the model captured in the constructor.
				searchModel.addAll(srcModel.List, srcModel.Selected, srcModel.Parent);
			}
		}

		public override J2CList<IFoodAppMenueAction> getDataBeanMenuActions(BrarivanDataBeanIf _source, DataBeanMenuActionEvent eventsource)
		{
			// Only articles with an ABO0 get actions; a null source or a missing ABO0 yields null.
			// A non-null source is cast to BrarivanArticle, so it must be one.
			if (_source == null)
			{
				return null;
			}
			if (((BrarivanArticle) _source).ABO0 == null)
			{
				return null;
			}
			J2CVector<IFoodAppMenueAction> menue = null;
			// Only LEFT_CELL_SWIPED returns the action list; every other event returns null.
			switch (eventsource)
			{
				case DataBeanMenuActionEvent.LEFT_CELL_SWIPED:
					return LEFT_CELL_SWIPED_ACTIONS;
			}
			return menue;
		}
	}
}
