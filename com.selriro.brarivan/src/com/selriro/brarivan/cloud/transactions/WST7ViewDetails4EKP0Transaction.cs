/*
 * Shows the EKP detail list filtered by a selected EKL item, and keeps a private copy of the
 * shared EKL0 list so the selection survives refreshes. The constructor copies that list and picks
 * a default selection. initDMLListener registers two server event handlers that only set dirty
 * flags. notifyDataSetChanged later uses those flags to rebuild the EKL0 copy and the filtered EKP
 * model, muting observers during the rebuild and sending one notification afterwards. commit and
 * rollback call resetDMLListener to unregister the handlers and clear the flags.
 */
using System;
using System.Collections.Generic;
using com.selriro.brarivan.app.transfer;
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.lists;
using com.selriro.brarivan.cloud.model;
using com.selriro.brarivan.j2pcl.util;
using Type = System.Type;

namespace com.selriro.brarivan.cloud.transactions
{

	/// <summary>
	/// Detail(WST7) Fetch Transaction Class in EKP0
	/// </summary>
	public class WST7ViewDetails4EKP0Transaction : WST7ViewDetailsTransaction<EKP, EKL>
	{
		private const string LOGTAG = "WST7ViewDetails4EKP0Transaction";
		/// <summary>
		/// Private copy of the shared EKL0 list. updateEKL0Model rebuilds it and the
		/// EKL0SearchModel property exposes it.
		/// </summary>
		private readonly EKL0SearchModel ekl0Model;
		/// <summary>
		/// Non-null only between initDMLListener and resetDMLListener; the handlers check this
		/// field before acting.
		/// </summary>
		private ServerEventListener ekl0DMLListener;
		private ServerEventListener ekp0DMLListener;
		/// <summary>
		/// Dirty flags set by the server event handlers. They are cleared when a rebuild uses them
		/// or when resetDMLListener runs.
		/// </summary>
		private bool ekl0needsupdateAfterDML;
		private bool ekp0needsupdateAfterDML;

		public WST7ViewDetails4EKP0Transaction(FoodApp sellyapp, EKP aselected, System.Type caller, string title, DefaultServiceActivity<EKP, EKL> serviceActivity) : base(sellyapp, TransactionType4FoodApp.WST7VIEWDETAILS4EKP0_TRANSACTION, aselected, caller, title, serviceActivity)
		{

			ekl0Model = new EKL0SearchModel(sellyapp, null);
			EKL0SearchModel ekl0SearchModel = sellyapp.PresentationModel.EKL0SearchModel;
			// addAll receives the shared list, the presentation model's EKL04EKP0SearchModel value
			// and the shared parent.
			ekl0Model.addAll(ekl0SearchModel.List, sellyapp.PresentationModel.EKL04EKP0SearchModel, ekl0SearchModel.Parent);

			// Defaults the selection to the first item; an empty list leaves Selected null.
			if (ekl0Model.Selected == null && !ekl0Model.Empty)
			{
				ekl0Model.Selected = ekl0Model.getItem(0);
			}
			prefetchModelServices();

		}

		public virtual void initDMLListener()
		{
			// Resetting first means a repeated call removes the earlier pair of handlers and
			// starts with both flags false.
			resetDMLListener();

			sellyapp.PresentationModel.registerServerEventListener(ServerEventType4FoodAppConst.EKL0_DML, ekl0DMLListener = new ServerEventListenerAnonymousInnerClassHelper(this));

			sellyapp.PresentationModel.registerServerEventListener(ServerEventType4FoodAppConst.EKP0_DML, ekp0DMLListener = new ServerEventListenerAnonymousInnerClassHelper2(this));
		}

		private class ServerEventListenerAnonymousInnerClassHelper : ServerEventListener
		{
			private readonly WST7ViewDetails4EKP0Transaction outerInstance;

			public ServerEventListenerAnonymousInnerClassHelper(WST7ViewDetails4EKP0Transaction outerInstance)
			{
				this.outerInstance = outerInstance;
			}

			public virtual void handleServerEvent(ServerEvent e)
			{
				if (outerInstance.ekl0DMLListener != null)
				{
					outerInstance.ekl0needsupdateAfterDML = true;
				}
			}
		}

		private class ServerEventListenerAnonymousInnerClassHelper2 : ServerEventListener
		{
			private readonly WST7ViewDetails4EKP0Transaction outerInstance;

			public ServerEventListenerAnonymousInnerClassHelper2(WST7ViewDetails4EKP0Transaction outerInstance)
			{
				this.outerInstance = outerInstance;
			}

			public virtual void handleServerEvent(ServerEvent e)
			{
				if (outerInstance.ekp0DMLListener != null)
				{
					// An EKP0 change marks both models dirty, so the next notifyDataSetChanged
					// also rebuilds the EKL0 copy.
					outerInstance.ekl0needsupdateAfterDML = true;
					outerInstance.ekp0needsupdateAfterDML = true;
				}
			}
		}

		protected internal override SearchModelIf<EKP, EKL> SearchModel
		{
			get
			{
				return sellyapp.PresentationModel.EKP0SearchModel;
			}
		}

		protected internal override SearchModelIf<EKP, EKL> createAndFillFilteredModel()
		{
			EKP0SearchModel filteredModel = new EKP0SearchModel(sellyapp, null);

			// The filtered model is cleared with this selection as its parent and is filled only
			// when the selection is non-null.
			ekl0Model.Selected = sellyapp.PresentationModel.EKL04EKP0SearchModel;
			filteredModel.clear(ekl0Model.Selected);

			if (ekl0Model.Selected != null && ekl0Model.Selected.Equals(sellyapp.PresentationModel.EKL04EKP0SearchModel))
			{
				fillFilteredModel(filteredModel, new BeanTransporterAnonymousInnerClassHelper(this));
			}
			return filteredModel;
		}

		private class BeanTransporterAnonymousInnerClassHelper : BeanTransporter<EKP>
		{
			private readonly WST7ViewDetails4EKP0Transaction outerInstance;

			public BeanTransporterAnonymousInnerClassHelper(WST7ViewDetails4EKP0Transaction outerInstance)
			{
				this.outerInstance = outerInstance;
			}

			public virtual void getFilteredList(J2CList<EKP> source, J2CList<EKP> dest)
			{
				foreach (EKP bean in source)
				{
					// Beans whose remark is true are dropped, e.g. source [a(false), b(true)]
					// gives dest [a].
					if (!bean.remark)
					{
						dest.Add(bean);
					}
				}
			}
		}

		private bool updateEKL0Model()
		{
			// Returns false when no EKL0 change is pending, so the caller can tell whether a
			// rebuild happened.
			if (!ekl0needsupdateAfterDML)
			{
				return false;
			}

			// The flag is cleared before the rebuild, so a rebuild that throws is not retried on
			// the next call.
			ekl0needsupdateAfterDML = false;
			try
			{
				EKL0SearchModel ekl0SearchModel = sellyapp.PresentationModel.EKL0SearchModel;
				// Muting stops clear and addAll from notifying on each change; the finally block
				// restores notifications and sends one, even on an exception.
				ekl0Model.NotifyObservers = false;
				ekl0Model.clear(ekl0SearchModel.Parent);
				ekl0Model.addAll(ekl0SearchModel.List, sellyapp.PresentationModel.EKL04EKP0SearchModel, ekl0SearchModel.Parent);
			}
			finally
			{
				ekl0Model.NotifyObservers = true;
				ekl0Model.notifyDataHasChanged();
			}
			return true;
		}

		public override void notifyDataSetChanged(J2CList<EKP> observedList)
		{
			bool changed = false;

			// Before the filtered model exists there is nothing to rebuild.
			if (filteredModel == null)
			{
				return;
			}

			// updateEKL0Model is the leftmost operand, so it runs on every call. The EKP model is
			// rebuilt when the EKL0 copy was refreshed, an EKP0 change is pending, or the filtered
			// parent no longer equals the selection. With no pending changes and a matching
			// parent, nothing happens.
			if (changed |= updateEKL0Model() || ekp0needsupdateAfterDML || (filteredModel.Parent == null || !filteredModel.Parent.Equals(ekl0Model.Selected)))
			{
				ekp0needsupdateAfterDML = false;
				try
				{
					filteredModel.NotifyObservers = false;
					filteredModel.clear(ekl0Model.Selected);

					if (ekl0Model.Selected != null && ekl0Model.Selected.Equals(sellyapp.PresentationModel.EKL04EKP0SearchModel))
					{
						fillFilteredModel(filteredModel, new BeanTransporterAnonymousInnerClassHelper2(this));
					}
				}
				finally
				{
					// Status is reinitialised before notifications resume, so observers see the
					// updated status.
					initializeStatus();
					filteredModel.NotifyObservers = true;
					filteredModel.notifyDataHasChanged();
				}
			}
		}

		private class BeanTransporterAnonymousInnerClassHelper2 : BeanTransporter<EKP>
		{
			private readonly WST7ViewDetails4EKP0Transaction outerInstance;

			public BeanTransporterAnonymousInnerClassHelper2(WST7ViewDetails4EKP0Transaction outerInstance)
			{
				this.outerInstance = outerInstance;
			}

			public virtual void getFilteredList(J2CList<EKP> source, J2CList<EKP> dest)
			{
				foreach (EKP bean in source)
				{
					if (!bean.remark)
					{
						dest.Add(bean);
					}
				}
			}
		}

		protected internal override bool SearchModelObserver
		{
			get
			{
				return true;
			}
		}

		public virtual EKL0SearchModel EKL0SearchModel
		{
			get
			{
				return ekl0Model;
			}
		}

		public override void commit()
		{
			base.commit();
			// After the base commit the handlers are removed, so later server events do not mark a
			// finished transaction.
			resetDMLListener();
		}

		public virtual void resetDMLListener()
		{
			if (ekl0DMLListener != null)
			{
				sellyapp.PresentationModel.removeServerEventListener(ServerEventType4FoodAppConst.EKL0_DML, ekl0DMLListener);
			}
			if (ekp0DMLListener != null)
			{
				sellyapp.PresentationModel.removeServerEventListener(ServerEventType4FoodAppConst.EKP0_DML, ekp0DMLListener);
			}
			// Nulling the fields makes any late handler call a no-op.
			ekl0DMLListener = null;
			ekp0DMLListener = null;
			ekl0needsupdateAfterDML = false;
			ekp0needsupdateAfterDML = false;
		}

		public override void rollback()
		{
			base.rollback();
			// Same cleanup as commit, so a rolled-back transaction stops listening.
			resetDMLListener();
		}
	}
}
