/*
 * Edits the EKL entries under the search model's current parent and sends the edits to the server
 * as one batch. The filtered list leaves out system, distributed and group entries and the one
 * whose id is FoodAppConstant.eklIdDyn4DiffList. Swipe menu actions are handed to the base class's
 * OnCopy, OnModify, OnRemove, OnNew and OnSort, after names are made unique within that filtered
 * list. On save, the per-bean action log is split into removed and changed beans, and
 * doSaveEKLOnServer turns them into a table of rows for one EKL_DML request. Menu actions read
 * filteredModel without a null check, so the filtered model must already exist when they arrive.
 */
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.lists;
using com.selriro.brarivan.cloud.model;
using weldedex.brarivan.transfer;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using com.selriro.brarivan.j2pcl.math;
using com.selriro.brarivan.j2pcl.util;
using com.selriro.brarivan.app.transfer;


using ArrayList = com.selriro.brarivan.j2pcl.util.J2CVector<object>;
using HashMap = com.selriro.brarivan.j2pcl.util.Hashtable<object, object>;
using List = System.Collections.IList;
using Vector = com.selriro.brarivan.j2pcl.util.J2CVector<object>;


namespace com.selriro.brarivan.cloud.transactions{
	using com.selriro.brarivan.j2pcl.util;
	using com.selriro.brarivan.cloud.beans;
	using LIF = com.selriro.brarivan.cloud.beans.LIF;
	using com.selriro.brarivan.cloud.model;
	using FoodAppMenueAction = com.selriro.brarivan.cloud.model.FoodAppMenueAction;
	using BeanTransporter = com.selriro.brarivan.cloud.lists.BeanTransporter<com.selriro.brarivan.cloud.beans.EKL>;
	using EKPSearchModel = com.selriro.brarivan.cloud.lists.EKPSearchModel;
	using EKLSearchModel4LKD = com.selriro.brarivan.cloud.lists.EKLSearchModel4LKD;
	using com.selriro.brarivan.j2pcl.math;
	using com.selriro.brarivan.cloud.app;
	
	using TextUtils = android.text.TextUtils;
	
	
	
	/// <summary>
	/// The type arguments give EKL as the edited bean, LIF as the parent type and EKP as the detail
	/// type used by getViewDetailsTransaction.
	/// </summary>
	public class EKLEditTransaction : EditSelectableTransaction<com.selriro.brarivan.cloud.beans.EKL, com.selriro.brarivan.cloud.beans.LIF, com.selriro.brarivan.cloud.beans.EKP>
	{
		
		/// <summary>
		/// All four actions use the EKL_DML server event type and differ only by descriptor and
		/// label. Only the new action is public, because it is not in the swipe list.
		/// </summary>
		public readonly FoodAppMenueAction EKLNEWACTION;
		private readonly FoodAppMenueAction EKLREMOVEACTION;
		private readonly FoodAppMenueAction EKLRENAMEACTION;
		private readonly FoodAppMenueAction EKLCOPYACTION;
		
		/// <summary>
		/// Swipe actions in display order: rename, copy, remove. getDataBeanMenuActions returns
		/// this same vector every time.
		/// </summary>
		private readonly J2CVector<IFoodAppMenueAction> LEFT_CELL_SWIPED_ACTIONS;
		
		public EKLEditTransaction(FoodApp sellyapp, EKL aselected, Type caller, string title) : base(sellyapp, TransactionType4FoodApp.EKLEDIT_TRANSACTION, aselected, caller, title)
		{
			EKLREMOVEACTION = new FoodAppMenueAction(ServerEventType4FoodAppConst.EKL_DML, MenuActionDescriptor.EKL_REMOVE, sellyapp.Resources.getString("action_ekl_remove"));
			EKLRENAMEACTION = new FoodAppMenueAction(ServerEventType4FoodAppConst.EKL_DML, MenuActionDescriptor.EKL_RENAME, sellyapp.Resources.getString("action_ekl_rename"));
			EKLCOPYACTION = new FoodAppMenueAction(ServerEventType4FoodAppConst.EKL_DML, MenuActionDescriptor.EKL_COPY, sellyapp.Resources.getString("action_ekl_copy"));
			EKLNEWACTION = new FoodAppMenueAction(ServerEventType4FoodAppConst.EKL_DML, MenuActionDescriptor.EKL_NEW, sellyapp.Resources.getString("action_ekl_new"));
			LEFT_CELL_SWIPED_ACTIONS = new J2CVector<IFoodAppMenueAction>(new IFoodAppMenueAction[]{EKLRENAMEACTION, EKLCOPYACTION, EKLREMOVEACTION});
		}
		
		/// <summary>
		/// Passed to truncateToMaxLength, which cuts at this value minus 9, so base names are kept
		/// to 41 characters before "..." and any count suffix are added.
		/// </summary>
		private const int EKL_NAME_LENGTH = 50;
		
		/// <summary>
		/// Returns null while the search model has no parent. The sort value is the first filtered
		/// item's Sort plus 1000, or 10000000 when the list is empty; for example, a first Sort of
		/// 5000 gives 6000. The id of zero marks it as unsaved, which doSaveEKLOnServer turns into
		/// an INSERT row.
		/// </summary>
		public EKL EKLNewPrototyp
		{
			get
			{
				if (SearchModel.Parent == null)
				{
					return null;
				}
				return new EKL(BigDecimal.ZERO, sellyapp.Resources.getString("action_ekl_new_prototyp_name"), BigDecimal.valueOf(filteredModel.size() > 0?filteredModel.getItem(0).Sort + 1000l:10000000l), null, SearchModel.Parent.name, null, null, null, 0, SearchModel.Parent.id, BigDecimal.ZERO, SearchModel.Parent.id);
			}
			
		}
		
		
		/// <summary>
		/// Counts copy rows this instance has put into payloads. Once it passes
		/// MAX_COPYCOUNT_PER_TRANSACTION, further copy rows are left out of the request, while
		/// inserts without a source and updates are still sent.
		/// </summary>
		private int currentCopyCount = 0;
		private const int MAX_COPYCOUNT_PER_TRANSACTION = 3;
		
		/// <summary>
		/// Created once from the EKPSearchModel selection at the time of the first call. Later
		/// calls return the same instance even if that selection has changed since.
		/// </summary>
		public WST7ViewDetails4EKPDummyTransaction getViewDetailsTransaction()
		{
			if (viewDetailsTransaction == null)
			{
				viewDetailsTransaction = new WST7ViewDetails4EKPDummyTransaction(sellyapp, sellyapp.PresentationModel.EKPSearchModel.Selected, null, null);
			}
			return (WST7ViewDetails4EKPDummyTransaction) viewDetailsTransaction;
		}
		
		private class BeanTransporterAnonymousInnerClassHelper : BeanTransporter
		{
			public BeanTransporterAnonymousInnerClassHelper(EKLEditTransaction outerInstance)
			{
				this.outerInstance = outerInstance;
			}
			
			private readonly EKLEditTransaction outerInstance;
			
			/// <summary>
			/// Copies into dest, in source order, only the entries that are none of: system list,
			/// distributed list, group list or the dynamic-diff id.
			/// </summary>
			public virtual void getFilteredList(J2CList<com.selriro.brarivan.cloud.beans.EKL> source, J2CList<com.selriro.brarivan.cloud.beans.EKL> dest)
			{
				foreach (com.selriro.brarivan.cloud.beans.EKL ekl in source)
				{
					if (!ekl.systemList && !ekl.distributedList && !ekl.ekfGroupList && !FoodAppConstant.eklIdDyn4DiffList.Equals(ekl.id))
					{
						dest.@add(ekl);
					}
				}
			}
		}
		
		/// <summary>
		/// Builds a fresh model scoped to the parent with no current LKD, fills it through the
		/// filter above and selects the first item, or null when nothing passed the filter.
		/// </summary>
		protected internal override SearchModelIf<EKL, LIF> createAndFillFilteredModel()
		{
			EKLSearchModel4LKD b = new EKLSearchModel4LKD(sellyapp, this);
			b.clear(SearchModel.Parent);
			b.CurrentLKD = null;
			fillFilteredModel(b, new BeanTransporterAnonymousInnerClassHelper(this));
			b.Selected = b.size() > 0?b.getItem(0):null;
			return b;
		}
		
		/// <summary>
		/// Rebuilds the existing filtered model in place, in the same steps as
		/// createAndFillFilteredModel. Observers are muted during the rebuild, and the finally
		/// block turns them back on, fires one change notification and resyncs the GUI even if
		/// filling throws. Nothing happens before the filtered model has been created.
		/// </summary>
		public override void notifyDataSetChanged(J2CList<com.selriro.brarivan.cloud.beans.EKL> observedList)
		{
			if (filteredModel == null)
			{
				return ;
			}
			try
			{
				filteredModel.NotifyObservers = false;
				filteredModel.clear(SearchModel.Parent);
				((EKLSearchModel4LKD) filteredModel).CurrentLKD = null;
				fillFilteredModel(filteredModel, new BeanTransporterAnonymousInnerClassHelper(this));
				filteredModel.Selected = filteredModel.size() > 0?filteredModel.getItem(0):null;
			}
			finally
			{
				filteredModel.NotifyObservers = true;
				filteredModel.notifyDataHasChanged();
				synchronizeGUI();
			}
		}
		
		
		protected override void synchronizeGUI()
		{
			base.synchronizeGUI();
		}
		
		public override void ObservedPropertyChanged(BrarivanDataBeanIf source, string property, System.Object value)
		{
		}
		
		/// <summary>
		/// Returns actions only for an EKL source and a left-cell swipe. Every other source or
		/// event gives null.
		/// </summary>
		public override J2CList<IFoodAppMenueAction> getDataBeanMenuActions(BrarivanDataBeanIf _source, DataBeanMenuActionEvent eventsource)
		{
			if (_source == null)
			{
				return null;
			}
			if (!(_source is com.selriro.brarivan.cloud.beans.EKL))
			{
				return null;
			}
			J2CVector<IFoodAppMenueAction> V = null;
			switch (eventsource)
			{
				case com.selriro.brarivan.cloud.beans.DataBeanMenuActionEvent.LEFT_CELL_SWIPED:
					V = LEFT_CELL_SWIPED_ACTIONS;
					break;
				
			}
			return V;
		}
		
		/// <summary>
		/// Observers stay muted while the action changes the model. Exceptions go to the app's
		/// handler instead of reaching the caller, and the finally block restores notifications and
		/// resyncs the GUI.
		/// </summary>
		public override void OnDataBeanMenuAction(BrarivanDataBeanIf masterBean, BrarivanDataBeanIf childBean, IFoodAppMenueAction _action)
		{
			try
			{
				filteredModel.NotifyObservers = false;
				_OnDataBeanMenuAction(masterBean, childBean, _action);
			}
			catch (Exception e)
			{
				sellyapp.handleException(e);
			}
			finally
			{
				filteredModel.NotifyObservers = true;
				synchronizeGUI();
			}
		}
		
		
		
		/// <summary>
		/// masterBean is the bean being acted on; for copy, rename and sort, childBean carries the
		/// copy, the edited values or the sort partner. Empty names cancel rename and new without
		/// calling the base class.
		/// </summary>
		private void  _OnDataBeanMenuAction(BrarivanDataBeanIf masterBean, BrarivanDataBeanIf childBean, IFoodAppMenueAction _action)
		{
			switch (_action.Descriptor)
			{
				
				case MenuActionDescriptor.EKL_COPY: 
					com.selriro.brarivan.cloud.beans.EKL masterekl = (com.selriro.brarivan.cloud.beans.EKL) masterBean;
					com.selriro.brarivan.cloud.beans.EKL copyofekl = (com.selriro.brarivan.cloud.beans.EKL) childBean;
					// The copy gets a name that no other filtered entry uses before OnCopy runs.
					// For example, copying "Milk" while "Milk" exists gives "Milk (1)".
					copyofekl.Name = findUniqueName(copyofekl);
					OnCopy(masterekl, copyofekl, _action);
					break;
				
				case MenuActionDescriptor.EKL_REMOVE: 
					OnRemove((com.selriro.brarivan.cloud.beans.EKL) masterBean, _action);
					break;
				
				case MenuActionDescriptor.EKL_RENAME: 
					com.selriro.brarivan.cloud.beans.EKL masterekl1 = (com.selriro.brarivan.cloud.beans.EKL) masterBean;
					com.selriro.brarivan.cloud.beans.EKL copyofekl1 = (com.selriro.brarivan.cloud.beans.EKL) childBean;
					// Gives the trimmed name, or "" when Name is null or empty, so the comparison
					// below cannot fail on null.
					string masterkeyname = String.ReferenceEquals(TextUtils.isEmpty(masterekl1.Name) ? null : masterekl1.Name.Trim(), null)?"":masterekl1.Name.Trim();
					string copyekyname = String.ReferenceEquals(TextUtils.isEmpty(copyofekl1.Name) ? null : copyofekl1.Name.Trim(), null)?"":copyofekl1.Name.Trim();
					if (TextUtils.isEmpty(copyekyname))
					{
						break;
					}
					
					copyofekl1.Name = findUniqueName(copyofekl1);
					copyekyname = copyofekl1.Name;
					
					// A rename that, after making the name unique, ends up equal to the current
					// trimmed name is dropped, so no modify action is logged.
					if (!masterkeyname.Equals(copyekyname))
					{
						OnModify(masterekl1, copyofekl1, _action);
					}
					break;
				
				case MenuActionDescriptor.EKL_NEW: 
					
					com.selriro.brarivan.cloud.beans.EKL masterekbean = (com.selriro.brarivan.cloud.beans.EKL) masterBean;
					if (TextUtils.isEmpty(String.ReferenceEquals(TextUtils.isEmpty(masterekbean.Name) ? null : masterekbean.Name.Trim(), null)?"":masterekbean.Name.Trim()))
					{
						break;
					}
					
					masterekbean.Name = findUniqueName(masterekbean);
					// Counts the favourite lists in the filtered model. The new bean takes the
					// Sort of the last favourite found in list order and keeps its own Sort when
					// there is none.
					int ifavlist = 0;
					
					foreach (EKL ekl in filteredModel.List)
					{
						if (ekl.favouriteList)
						{
							ifavlist++;
							masterekbean.Sort = ekl.Sort;
						}
					}
					
					OnNew(masterekbean, ifavlist, _action);
					break;
				
				
				case MenuActionDescriptor.SELECTABLE_SORT: 
				{
					com.selriro.brarivan.cloud.beans.EKL masterekbean1 = (com.selriro.brarivan.cloud.beans.EKL) masterBean;
					com.selriro.brarivan.cloud.beans.EKL childeklbean = (com.selriro.brarivan.cloud.beans.EKL) childBean;
					// Dropping an entry onto itself does not reorder anything.
					if (masterekbean1.Equals(childeklbean))
					{
						break;
					}
					OnSort(masterekbean1, childeklbean, _action);
					break;
				}
				
				default: 
					break;
				
			}
		}
		
		/// <summary>
		/// Removes every group of digits in parentheses, wherever it occurs, and then trims. For
		/// example, "Milk (2)" becomes "Milk" and "A(1)B" becomes "AB".
		/// </summary>
		private string stripCountSuffix(string name)
		{
			return (new Regex("(\\(\\d+\\))").Replace(name, "")).Trim();
		}
		
		/// <summary>
		/// Strips count suffixes, truncates, then appends " (cycle)" when cycle is above 0, or
		/// gives just "(cycle)" when the base is empty. Each clash with another bean's trimmed name
		/// recurses with cycle+1. For example, "Milk (1)" with other beans named "Milk" and "Milk
		/// (1)" tries "Milk", then "Milk (1)", and returns "Milk (2)". The bean itself is skipped
		/// through Equals, so keeping its own name is not counted as a clash.
		/// </summary>
		private string findUniqueName(EKL masterekl, int cycle = 0)
		{
			string TRIM = truncateToMaxLength(stripCountSuffix(masterekl.Name), EKL_NAME_LENGTH);
			string newName = (TextUtils.isEmpty(TRIM)?(cycle == 0?"":"(" + cycle + ")"):TRIM + (cycle == 0?"":" (" + cycle + ")"));
			
			foreach (com.selriro.brarivan.cloud.beans.EKL ekl in filteredModel.List)
			{
				if (ekl != null && !ekl.Equals(masterekl))
				{
					string TRIM23 = String.ReferenceEquals(TextUtils.isEmpty(ekl.Name) ? null : ekl.Name.Trim(), null)?"":ekl.Name.Trim();
					if (newName.Equals(TRIM23))
					{
						return findUniqueName(masterekl, cycle + 1);
					}
				}
			}
			return newName;
		}
		
		/// <summary>
		/// With maxlength 50, any name longer than 41 characters is cut to 41, trimmed and given
		/// "...". For example, a 60-character name becomes at most 44 characters.
		/// </summary>
		private string truncateToMaxLength(string name, int maxlength)
		{
			if (name.Length > maxlength - 9)
			{
				return (name.Substring(0, maxlength - 9)).Trim() + "...";
			}
			else
			{
				return name;
			}
		}
		
		
		/// <summary>
		/// Builds one string row per bean in the column order of the header inserted further down.
		/// </summary>
		private void  doSaveEKLOnServer(IList<com.selriro.brarivan.cloud.beans.EKL> changed, IList<com.selriro.brarivan.cloud.beans.EKL> removed, com.selriro.brarivan.cloud.beans.EKL latestTouchedBean)
		{
			J2CList<string[]> ekldata = new J2CVector<string[]>();
			foreach (com.selriro.brarivan.cloud.beans.EKL ekl in removed)
			{
				// Removed beans with id zero were never stored on the server, so no DELETE row is
				// sent for them.
				if (!BigDecimal.ZERO.Equals(ekl.id))
				{
					ekldata.@add(new string[]{((int) servereventtype_dml_logic.DELETE).ToString(), ekl.id.toPlainString(), ekl.Name, ekl.Sort.ToString(), (string) null, null, null});
				}
			}
			
			foreach (com.selriro.brarivan.cloud.beans.EKL ekl in changed)
			{
				// An id of zero makes an INSERT row, and any other id makes an UPDATE row.
				int state = BigDecimal.ZERO.Equals(ekl.id)?((int) servereventtype_dml_logic.INSERT):((int) servereventtype_dml_logic.UPDATE);
				// Only an EKLNew with a non-zero srcid counts as a copy. For an INSERT, the ID
				// column then carries that source id, and it is null for a plain new entry.
				string oldid = (ekl is EKLNew && !BigDecimal.ZERO.Equals(((EKLNew) ekl).srcid))?((EKLNew) ekl).srcid.toPlainString():(null);
				if (oldid != null)
				{
					currentCopyCount++;
				}
				
				if (oldid == null || currentCopyCount <= MAX_COPYCOUNT_PER_TRANSACTION)
				{
					// LFK_NR and LKD_ID are sent as null when lkdid is zero.
					ekldata.@add(new string[] {state.ToString(), state == ((int) servereventtype_dml_logic.UPDATE)?ekl.id.toPlainString():oldid, ekl.Name, ekl.Sort.ToString(), ekl.lifid.toPlainString(), BigDecimal.ZERO.Equals(ekl.lkdid)?(string)null:ekl.lfknr, BigDecimal.ZERO.Equals(ekl.lkdid)?(string)null:ekl.lkdid.toPlainString()});
				}
			}
			
			// When every row was filtered out, no request is sent at all. The header is added only
			// after this check, so a header on its own is never sent.
			if (ekldata.Count <= (0))
			{
				return ;
			}
			
			((IList<string[]>) ekldata).Insert(0, new string[]{"DML", "ID", "NAME", "SORT", "LIF_ID", "LFK_NR", "LKD_ID"});
			
			// A single request carries the mode toggle, the row table, a position selector of 0
			// and the latest touched bean's name for selection, or null when there is none.
			sellyapp.executeRequest(new DefaultServerEvent(new Property[]{new Property("ENVIRONMENT", "TOGGLE_EKLMODE_MOBILE", "MODE_EKL_SELLYPING20"), new Property("EKL", "EKL0_DML", ekldata.ToArray()), new Property("EKL", "SET_EKL_BY_POS", new int[]{0}), new Property("EKL", "SET_EKL_BY_NAME", latestTouchedBean != null?latestTouchedBean.Name:null)}, ServerEventType4FoodAppConst.EKL_DML));
		}
		
		/// <summary>
		/// Sorts each logged bean into a single bucket. Any remove action wins; otherwise an
		/// unsaved bean with a new or copy action, or else any bean with a rename or sort action,
		/// goes into changed. Each inner loop stops once its list contains the bean. Changed
		/// entries are taken from the filtered model, so its current values are the ones sent.
		/// </summary>
		protected override void saveChanges(Hashtable<com.selriro.brarivan.cloud.beans.EKL, J2CList<IFoodAppMenueAction>> _actionLogPerBean, com.selriro.brarivan.cloud.beans.EKL latestTouchedBean)
		{
			IList<com.selriro.brarivan.cloud.beans.EKL> removed = new J2CVector<com.selriro.brarivan.cloud.beans.EKL>();
			IList<com.selriro.brarivan.cloud.beans.EKL> changed = new J2CVector<com.selriro.brarivan.cloud.beans.EKL>();
			foreach (com.selriro.brarivan.cloud.beans.EKL ekl in _actionLogPerBean.Keys)
			{
				foreach (IFoodAppMenueAction action in _actionLogPerBean[(com.selriro.brarivan.cloud.beans.EKL) ekl])
				{
					MenuActionDescriptor descr = action.Descriptor;
					if (descr == MenuActionDescriptor.EKL_REMOVE)
					{
						removed.Add(ekl);
					}
					if (removed.Contains(ekl))
					{
						break;
					}
				}
				
				if (!removed.Contains(ekl))
				{
					if (BigDecimal.ZERO.Equals(ekl.id))
					{
						foreach (IFoodAppMenueAction action in _actionLogPerBean[(com.selriro.brarivan.cloud.beans.EKL) ekl])
						{
							MenuActionDescriptor descr = action.Descriptor;
							if (descr == MenuActionDescriptor.EKL_NEW || descr == MenuActionDescriptor.EKL_COPY)
							{
								changed.Add(filteredModel.getItem(ekl));
							}
							if (changed.Contains(ekl))
							{
								break;
							}
						}
					}
					if (!changed.Contains(ekl))
					{
						foreach (IFoodAppMenueAction action in _actionLogPerBean[(com.selriro.brarivan.cloud.beans.EKL) ekl])
						{
							MenuActionDescriptor descr = action.Descriptor;
							if (descr == MenuActionDescriptor.EKL_RENAME || descr == MenuActionDescriptor.SELECTABLE_SORT)
							{
								changed.Add(filteredModel.getItem(ekl));
							}
							if (changed.Contains(ekl))
							{
								break;
							}
						}
					}
				}
			}
			
			
			doSaveEKLOnServer(changed, removed, latestTouchedBean);
		}
		
		
		
		/// <summary>
		/// Always returns null, and values that are set are discarded.
		/// </summary>
		public String ObservedArtSearch
		{
			get
			{
				return null;
			}
			
			set
			{
			}
			
		}
	}
}
