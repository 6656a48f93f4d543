/*
 * A details transaction over EKP items with an EKL parent. It reads the shared EKP0SearchModel of
 * the presentation model and builds its own filtered copy of it. The EKP0 consumer is partially
 * enabled for the transaction's lifetime. The constructor switches it on, and commit and rollback
 * each switch it off. No service activity is passed to the base class.
 */
namespace com.selriro.brarivan.cloud.transactions
{
	using System;
	using EKL = com.selriro.brarivan.cloud.beans.EKL;
	using EKP = com.selriro.brarivan.cloud.beans.EKP;
	using FoodApp = com.selriro.brarivan.cloud.app.FoodApp;
	using EKP0SearchModel = com.selriro.brarivan.cloud.lists.EKP0SearchModel;
	using com.selriro.brarivan.cloud.lists;
	using com.selriro.brarivan.j2pcl.util;

	public class EKL04WST7ViewDetailsTransaction : WST7ViewDetailsTransaction<EKP, EKL>
	{
		public EKL04WST7ViewDetailsTransaction(FoodApp sellyapp, EKP aselected, Type caller, string title) : base(sellyapp, TransactionType4FoodApp.EKL04WST7VIEWDETAILS_TRANSACTION, aselected, caller, title, null)
		{
			// Paired with the false calls in commit and rollback, so one of those must end the
			// transaction to undo this.
			sellyapp.PresentationModel.partiallyEnableEKP0Consumer(true);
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
			// The second constructor argument is null here, whereas the PRD4LRZ variant passes the
			// transaction itself.
			EKP0SearchModel searchModel = new EKP0SearchModel(sellyapp, null);
			fillFilteredModel(searchModel, new BeanTransporterAnonymousInnerClassHelper(this));
			return searchModel;
		}

		private class BeanTransporterAnonymousInnerClassHelper : com.selriro.brarivan.cloud.lists.BeanTransporter<com.selriro.brarivan.cloud.beans.EKP>
		{
			private readonly EKL04WST7ViewDetailsTransaction outerInstance;

			public BeanTransporterAnonymousInnerClassHelper(EKL04WST7ViewDetailsTransaction outerInstance)
			{
				this.outerInstance = outerInstance;
			}

			public virtual void getFilteredList(J2CList<EKP> source, J2CList<EKP> dest)
			{
				// Adds every source item to dest with no filtering, so the filtered model receives
				// a full copy.
				dest.AddRange(source);
			}
		}

		/// <summary>
		/// Ignores list changes, so the filtered model keeps the contents it received when it was
		/// created.
		/// </summary>
		public override void notifyDataSetChanged(J2CList<EKP> observableList)
		{
		}

		public override void commit()
		{
			// Base commit runs first and sets the commit flag before the consumer is disabled.
			base.commit();
			sellyapp.PresentationModel.partiallyEnableEKP0Consumer(false);

		}

		public override void rollback()
		{
			base.rollback();
			sellyapp.PresentationModel.partiallyEnableEKP0Consumer(false);
		}
	}

}
