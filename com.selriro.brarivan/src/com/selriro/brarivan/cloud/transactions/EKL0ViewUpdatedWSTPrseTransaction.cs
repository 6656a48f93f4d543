/*
 * A transaction of type EKL0_VIEW_UPDATED_WSTPRSES that carries an EKL bean fixed at construction.
 * It also carries a ShowRatingDlg flag, which, unlike the bean, can still be changed through its
 * setter.
 */
namespace com.selriro.brarivan.cloud.transactions
{
	using System;
	using EKL = com.selriro.brarivan.cloud.beans.EKL;

	public class EKL0ViewUpdatedWSTPrseTransaction : DefaultTransaction
	{
		private readonly EKL ekl;

		private bool showRatingDlg;

		public EKL0ViewUpdatedWSTPrseTransaction(EKL ekl, string activityTitle, Type caller, bool showRatingDlg) : base(TransactionType4FoodApp.EKL0_VIEW_UPDATED_WSTPRSES, activityTitle, caller)
		{
			this.ekl = ekl;
			this.showRatingDlg = showRatingDlg;
		}

		public virtual EKL EKL
		{
			get
			{
				return ekl;
			}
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
	}

}
