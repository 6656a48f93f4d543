/*
 * Tracks edits to a list of selectable beans inside a detail transaction and buffers them until
 * they are saved or discarded. Copy, sort, modify, new and remove operations change the filtered
 * model's list, mirror the change into the observable view collection and the sort collection when
 * those exist, and log the menu action in a global log plus per-bean action and version logs.
 * refreshSortValues renumbers Sort so values fall in list order. applyDataBeanModifications passes
 * the per-bean log to the subclass's saveChanges, then clears the logs. commit and rollback
 * release the observer registration, cached collections and outer references.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.lists;
using com.selriro.brarivan.cloud.model;
using com.selriro.brarivan.j2pcl.util;

namespace com.selriro.brarivan.cloud.transactions
{
	/// <summary>
	/// Subclasses supply menu actions, react to them by calling the protected On* methods, and
	/// persist the buffered edits in saveChanges.
	/// </summary>
	public abstract class EditSelectableTransaction<E, F, G> : WST4WGRDetailsTransaction<E, F, G>, IBrarivanDataBeanContext, IDataBeanMenuActionHandler, IObservedBrarivanDataBeanPropertyChannel, INotifyPropertyChanged where E : SelectableDataBean where F : BrarivanDataBeanIf where G : BrarivanArticle
	{
		private WST4WGRDetailsTransaction<E, F, G> _outerResultTransaction;

		private WST7ViewDetails2Transaction<G, E> _outerDetailsTransaction;

		private DefaultSearchModel<E, F> _outerBaseModel;

		protected WST7ViewDetails2Transaction<G, E> viewDetailsTransaction;

		private SearchModelIf<E, F> dummySearchModel;

		private ObservableCollection<E> _observedModel;

		private ObservableCollection<E> _observedSortModel;

		private bool anyItemsSortedYet;

		private readonly J2CList<IFoodAppMenueAction> actionLog;

		/// <summary>
		/// Keyed by the bean an action belongs to; a lookup that yields null is treated as no
		/// logged actions for that bean.
		/// </summary>
		private readonly Hashtable<E, J2CList<IFoodAppMenueAction>> actionLogPerBean;

		/// <summary>
		/// Parallel to actionLogPerBean: fillActionLog appends one version for each action, so both
		/// lists of a bean keep the same length.
		/// </summary>
		private readonly Hashtable<E, J2CList<BrarivanDataBeanIf>> versionsPerBean;

		private E latestTouchedBean;

		public abstract void ObservedPropertyChanged(BrarivanDataBeanIf source, string property, object value);

		public abstract J2CList<IFoodAppMenueAction> getDataBeanMenuActions(BrarivanDataBeanIf _source, DataBeanMenuActionEvent eventsource);

		public abstract void OnDataBeanMenuAction(BrarivanDataBeanIf masterBean, BrarivanDataBeanIf childBean, IFoodAppMenueAction _action);

		/// <summary>
		/// Logged by refreshSortValues for each bean whose Sort it rewrites, so renumbered beans
		/// count as modified.
		/// </summary>
		private readonly FoodAppMenueAction SELECTABLESORTACTION = new FoodAppMenueAction(null, MenuActionDescriptor.SELECTABLE_SORT, "sort");

		protected internal EditSelectableTransaction(FoodApp sellyapp, TransactionType4FoodApp type, E aselected, Type caller, string title) : base(sellyapp, type, aselected, caller, title)
		{
			actionLog = new J2CVector<IFoodAppMenueAction>();
			actionLogPerBean = new Hashtable<E, J2CList<IFoodAppMenueAction>>();
			versionsPerBean = new Hashtable<E, J2CList<BrarivanDataBeanIf>>();
		}

		/// <summary>
		/// Precedence: the outer result transaction's filtered model, then the outer base model,
		/// then a dummy model created once and reused.
		/// </summary>
		protected internal override SearchModelIf<E, F> SearchModel
		{
			get
			{
				if (_outerResultTransaction != null)
				{
					return _outerResultTransaction.FilteredModel;
				}
				if (_outerBaseModel != null)
				{
					return _outerBaseModel;
				}
				if (dummySearchModel == null)
				{
					dummySearchModel = new DummySearchModel(sellyapp, this);
				}
				return dummySearchModel;
			}
		}

		/// <summary>
		/// The lookup-specific observed properties of the base class carry nothing here: getters
		/// return null or default, and setters ignore the value.
		/// </summary>
		public override LIF ObservedELLSelected
		{
			get
			{
				return null;
			}
			set
			{
				// Dummy
			}
		}

		public override LKD ObservedLKDSelected
		{
			get
			{
				return null;
			}
			set
			{
				// Dummy
			}
		}

		public override ObservableCollection<G> ObservedBrarivanArticleSearchModel
		{
			get
			{
				return null;
			}
		}

		public override G ObservedBrarivanArticleSelected
		{
			get
			{
				return default(G);
			}
			set
			{
				// Dummy
			}
		}

		/// <summary>
		/// Clears the base model, so SearchModel now resolves to the result transaction's filtered
		/// model, and reports that list as changed.
		/// </summary>
		public void SetBaseTransaction(WST4WGRDetailsTransaction<E, F, G> _resultTransaction, WST7ViewDetails2Transaction<G, E> _detailsTransaction)
		{
			_outerResultTransaction = _resultTransaction;
			_outerDetailsTransaction = _detailsTransaction;
			_outerBaseModel = null;
			notifyDataSetChanged(SearchModel.List);
		}

		/// <summary>
		/// Clears both outer transactions, so SearchModel resolves to this model.
		/// </summary>
		public void SetBaseModel(DefaultSearchModel<E, F> outermodel)
		{
			_outerResultTransaction = null;
			_outerDetailsTransaction = null;
			_outerBaseModel = outermodel;
			notifyDataSetChanged(SearchModel.List);
		}

		/// <summary>
		/// The base commit runs first. The nested details transaction is then committed and
		/// dropped, this object stops observing the filtered model, and the cached collections are
		/// nulled so their getters rebuild them from a later model.
		/// </summary>
		public override void commit()
		{
			base.commit();
			if (viewDetailsTransaction != null)
			{
				viewDetailsTransaction.commit();
				viewDetailsTransaction = null;
			}
			if (filteredModel != null)
			{
				filteredModel.unregisterObserver(this);
				((DefaultSearchModel<E, F>)filteredModel).dismissObservableViewModel();
				_observedModel = null;
				_observedSortModel = null;
				filteredModel = null;
			}
			_outerResultTransaction = null;
			_outerDetailsTransaction = null;
			_outerBaseModel = null;
			dummySearchModel = null;
		}

		/// <summary>
		/// Same teardown as commit, but the base and nested details transactions are rolled back.
		/// </summary>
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
				((DefaultSearchModel<E, F>)filteredModel).dismissObservableViewModel();
				_observedModel = null;
				_observedSortModel = null;
				filteredModel = null;
			}
			_outerResultTransaction = null;
			_outerDetailsTransaction = null;
			_outerBaseModel = null;
			dummySearchModel = null;
		}

		/// <summary>
		/// Keeps Sort strictly falling along list order. The first item gets 1000000 if its Sort is
		/// below 1000. A later item whose Sort is not below the previous one gets the midpoint
		/// toward the next item when the gap exceeds 2, or else previous minus 1000. Example: sorts
		/// 1000000, 1000000, 500000 give the second item 1000000 - 500000/2 = 750000. Items already
		/// lower keep their value and become the new reference.
		/// </summary>
		private void refreshSortValues()
		{
			try
			{
				long previousSortValue = 0;
				foreach (E itemBean in filteredModel.List)
				{
					if (itemBean.Equals(filteredModel.getItem(0)))
					{
						if (itemBean.Sort < 1000)
						{
							itemBean.Sort = 1000000;
							fillActionLog(itemBean, SELECTABLESORTACTION, itemBean);
						}
						previousSortValue = itemBean.Sort;
					}
					else
					{
						if (itemBean.Sort >= previousSortValue)
						{
							// The position is used to find the following item. The last item has
							// no follower, so it steps down by 1000.
							int p = filteredModel.getItemPos(itemBean);
							if (p >= filteredModel.size() - 1)
							{
								previousSortValue = previousSortValue - 1000;
							}
							else
							{
								E nextItem = filteredModel.getItem(p + 1);
								long nextitemsortvalue = nextItem.Sort;
								// A gap of 3 or more leaves room for a value strictly between the
								// two. If the next value is close, equal or higher, the item steps
								// down by 1000 instead.
								if (previousSortValue - nextitemsortvalue > 2)
								{
									previousSortValue = previousSortValue - (previousSortValue - nextitemsortvalue) / 2;
								}
								else
								{
									previousSortValue = previousSortValue - 1000;
								}
							}
							itemBean.Sort = previousSortValue;
							fillActionLog(itemBean, SELECTABLESORTACTION, itemBean);
						}
						else
						{
							previousSortValue = itemBean.Sort;
						}
					}
				}
			}
			catch (Exception ex)
			{
				sellyapp.handleException(ex);
			}
		}

		/// <summary>
		/// Rebuilds the filtered list in the order of the sort collection. Notifications stay off
		/// so observers never see the cleared list. Renumbering runs only after OnSort has moved
		/// something. The finally block re-enables notifications, notifies and updates the GUI even
		/// when the rebuild throws.
		/// </summary>
		public void commitObservedSelectableSortModel()
		{
			try
			{
				filteredModel.NotifyObservers = false;
				filteredModel.clear(SearchModel.Parent);
				filteredModel.addAll(ObservedSelectableSortModel, SearchModel.Selected, SearchModel.Parent);
				if (anyItemsSortedYet)
				{
					refreshSortValues();
				}
			}
			catch (Exception ex)
			{
				sellyapp.handleException(ex);
			}
			finally
			{
				filteredModel.NotifyObservers = true;
				filteredModel.notifyDataHasChanged();
				synchronizeGUI();
			}
		}

		/// <summary>
		/// Does nothing until ObservedSelectableSortModel has created the collection. Null entries
		/// are skipped, and the sorted flag resets because the copy matches the current order.
		/// </summary>
		public void refreshObservedSelectableSortModel()
		{
			if (_observedSortModel != null)
			{
				_observedSortModel.Clear();
				anyItemsSortedYet = false;
				foreach (E selectable in filteredModel.List)
				{
					if (selectable != null)
					{
						_observedSortModel.Add(selectable);
					}
				}
			}
		}

		public ObservableCollection<E> ObservedSelectableSortModel
		{
			get
			{
				if (_observedSortModel == null)
				{
					// The collection carries this transaction as its data bean context for
					// binding.
					_observedSortModel = new ObservableSortCollection(this);
				}
				return _observedSortModel;
			}
		}

		public ObservableCollection<E> ObservedSelectableSearchModel
		{
			get
			{
				if (_observedModel == null)
				{
					// Requires filteredModel to be a DefaultSearchModel; the view model is cached
					// until commit or rollback.
					_observedModel = ((DefaultSearchModel<E, F>)filteredModel).ObservableViewModel;
				}
				return _observedModel;
			}
		}

		public E ObservedSelectableSelected
		{
			get
			{
				return filteredModel.Selected;
			}
			set
			{
				// onItemSelected ignores null and reselection of the current item.
				onItemSelected(value);
			}
		}

		private void onItemSelected(E aselectable)
		{
			try
			{
				if (aselectable == null)
				{
					return;
				}
				if (aselectable.Equals(filteredModel.Selected))
				{
					return;
				}
				filteredModel.Selected = aselectable;
			}
			catch (Exception ex)
			{
				sellyapp.handleException(ex);
			}
		}

		public void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raises change events so bindings re-read the modification flag and the selection.
		/// </summary>
		protected virtual void synchronizeGUI()
		{
			OnPropertyChanged("ObservedAnyDataBeanModifications");
			OnPropertyChanged("ObservedSelectableSelected");
		}

		protected internal override void fillFilteredModel(SearchModelIf<E, F> destModel2, BeanTransporter<E> filter)
		{
			base.fillFilteredModel(destModel2, filter);
		}

		/// <summary>
		/// Creates each per-bean list on first use. When versionbean is null, the master bean is
		/// stored as its own version.
		/// </summary>
		private void fillActionLog(E masterbean, IFoodAppMenueAction _action, E versionbean)
		{
			//IFoodAppMenueAction _action:		Aktion die letztlich die ursprüngliche ableitet, muss wegen Erbe Typ E haben
			//E versionbean										diese Version wird genommen bei der Aktion (z.B.SORT), ansonsten muss es die gleiche Instanz sein
			actionLog.add(_action);
			J2CList<IFoodAppMenueAction> beanLog = actionLogPerBean[masterbean];
			if (beanLog == null)
			{
				beanLog = new J2CVector<IFoodAppMenueAction>();
				actionLogPerBean[masterbean] = beanLog;
			}
			beanLog.add(_action);
			J2CList<BrarivanDataBeanIf> versionLog = versionsPerBean[masterbean];
			if (versionLog == null)
			{
				versionLog = new J2CVector<BrarivanDataBeanIf>();
				versionsPerBean[masterbean] = versionLog;
			}
			versionLog.add(versionbean == null ? (BrarivanDataBeanIf)masterbean : versionbean);
		}

		protected void OnCopy(E oldBean, E newBean, IFoodAppMenueAction _action)
		{
			// The copy is logged under the new bean with the source as its version; OnRemove
			// relies on this link. It is inserted right after the source in both lists, then
			// renumbered so it sorts between its neighbours.
			fillActionLog(newBean, _action, oldBean);
			filteredModel.List.Insert(filteredModel.getItemPos(oldBean) + 1, newBean);
			if (_observedModel != null)
			{
				_observedModel.Insert(_observedModel.IndexOf(oldBean) + 1, newBean);
			}
			refreshSortValues();
			filteredModel.Selected = filteredModel.getItem(newBean);
			latestTouchedBean = filteredModel.Selected;
		}

		/// <summary>
		/// Acts only when both beans are in the sort collection. It swaps their Sort values, logs
		/// the action under oldBean and moves oldBean to newBean's index.
		/// </summary>
		protected void OnSort(E oldBean, E newBean, IFoodAppMenueAction _action)
		{
			if (_observedSortModel == null)
			{
				return;
			}
			if (!_observedSortModel.Contains(oldBean))
			{
				return;
			}
			if (!_observedSortModel.Contains(newBean))
			{
				return;
			}
			int oldPos = _observedSortModel.IndexOf(oldBean);
			int newPos = _observedSortModel.IndexOf(newBean);
			long oldsortvalue = oldBean.Sort;
			long newsortvalue = newBean.Sort;
			oldBean.Sort = newsortvalue;
			newBean.Sort = oldsortvalue;
			fillActionLog(oldBean, _action, oldBean);
			_observedSortModel.Move(oldPos, newPos);
			if (_observedModel != null)
			{
				// Writing the same bean back into its slot raises a replace notification, so views
				// bound to the view model refresh its Sort.
				_observedModel[_observedModel.IndexOf(oldBean)] = oldBean;
			}
			// Tells commitObservedSelectableSortModel that renumbering is needed.
			anyItemsSortedYet = true;
			filteredModel.Selected = filteredModel.getItem(oldBean);
			latestTouchedBean = filteredModel.Selected;
		}

		/// <summary>
		/// Logged under the old bean with itself as version. The new bean takes the old one's
		/// position in both lists.
		/// </summary>
		protected void OnModify(E oldBean, E newBean, IFoodAppMenueAction _action)
		{
			fillActionLog(oldBean, _action, oldBean);
			filteredModel.List[filteredModel.getItemPos(oldBean)] = newBean;
			if (_observedModel != null)
			{
				_observedModel[_observedModel.IndexOf(oldBean)] = newBean;
			}
			filteredModel.Selected = filteredModel.getItem(newBean);
			latestTouchedBean = filteredModel.Selected;
		}

		/// <summary>
		/// The same index is used in both lists, so they are expected to line up.
		/// </summary>
		protected void OnNew(E newBean, int position, IFoodAppMenueAction _action)
		{
			fillActionLog(newBean, _action, newBean);
			filteredModel.List.Insert(position, newBean);
			if (_observedModel != null)
			{
				_observedModel.Insert(position, newBean);
			}
			refreshSortValues();
			filteredModel.Selected = filteredModel.getItem(newBean);
			latestTouchedBean = filteredModel.Selected;
		}

		/// <summary>
		/// Drops the bean's logs, then removes every bean that recorded it as a version, such as
		/// copies made from it. Dependents are collected before recursing because each recursive
		/// call removes entries from versionsPerBean while it would otherwise be enumerated.
		/// </summary>
		protected void OnRemove(E bean, IFoodAppMenueAction _action)
		{
			actionLogPerBean.Remove(bean);
			versionsPerBean.Remove(bean);
			J2CList<E> removeChildren = new J2CVector<E>();
			foreach (E masterkey in versionsPerBean.Keys)
			{
				if (versionsPerBean[masterkey].Contains(bean) && !removeChildren.Contains(masterkey))
				{
					removeChildren.Add(masterkey);
				}
			}
			foreach (E removeChild in removeChildren)
			{
				OnRemove(removeChild, _action);
			}
			// This recreates the bean's log, so the removal becomes its only recorded action.
			fillActionLog(bean, _action, bean);
			filteredModel.remove(bean);
			if (_observedModel != null)
			{
				_observedModel.Remove(bean);
			}
		}

		/// <summary>
		/// True only when both logs exist, are non-empty and have equal counts.
		/// </summary>
		public virtual bool getDataBeanModifications(BrarivanDataBeanIf bean, out J2CList<IFoodAppMenueAction> actions, out J2CList<BrarivanDataBeanIf> versions)
		{
			actions = null;
			versions = null;
			if ((actions = actionLogPerBean[(E)bean]) == null)
			{
				return false;
			}
			if ((versions = versionsPerBean[(E)bean]) == null)
			{
				return false;
			}
			return actions.Count > 0 && actions.Count == versions.Count;
		}

		/// <summary>
		/// oldpos comes from the filtered list and newpos from the sort collection. They differ
		/// after OnSort moved the bean and before the sort model is committed. A bean with no
		/// logged action reports false.
		/// </summary>
		public virtual bool getDataBeanChangedPositions(BrarivanDataBeanIf bean, out int oldpos, out int newpos)
		{
			oldpos = -1;
			newpos = -1;
			if (actionLogPerBean[(E)bean] == null)
			{
				return false;
			}
			oldpos = filteredModel.getItemPos((E)bean);
			newpos = _observedSortModel != null ? _observedSortModel.IndexOf((E)bean) : oldpos;
			return oldpos != newpos;
		}

		public bool ObservedAnyDataBeanModifications
		{
			get
			{
				// Compares the number of beans in each map.
				return actionLogPerBean.Count > 0 && actionLogPerBean.Count == versionsPerBean.Count;
			}
		}

		/// <summary>
		/// Only the logs and the latest bean are cleared; list contents and Sort values stay as
		/// edited.
		/// </summary>
		public void discardDataBeanModifications()
		{
			actionLogPerBean.Clear();
			versionsPerBean.Clear();
			actionLog.Clear();
			latestTouchedBean = default(E);
			synchronizeGUI();
		}

		/// <summary>
		/// When saveChanges throws, discard is skipped and the logs survive for another attempt.
		/// </summary>
		public void applyDataBeanModifications()
		{
			try
			{
				saveChanges(actionLogPerBean, latestTouchedBean);
				discardDataBeanModifications();
			}
			catch (Exception ex)
			{
				sellyapp.handleException(ex);
			}
		}

		protected abstract void saveChanges(Hashtable<E, J2CList<IFoodAppMenueAction>> _actionLogPerBean, E latestTouched);

		/// <summary>
		/// A plain default model bound to this transaction as context, used when no outer model is
		/// set.
		/// </summary>
		private sealed class DummySearchModel : DefaultSearchModel<E, F>
		{
			public DummySearchModel(FoodApp foodApp, IBrarivanDataBeanContext _dataBeanContext) : base(foodApp, _dataBeanContext)
			{
			}
		}

		private sealed class ObservableSortCollection : ObservableCollection<E>, IBrarivanDataBeanBindable
		{
			private readonly IBrarivanDataBeanContext _dataBeanContext;
			public IBrarivanDataBeanContext DataBeanContext
			{
				get
				{
					return _dataBeanContext;
				}
			}

			public ObservableSortCollection(IBrarivanDataBeanContext _dataBeanContext)
			{
				this._dataBeanContext = _dataBeanContext;
			}
		}
	}
}
