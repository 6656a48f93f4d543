/*
 * A transaction of type EKL0_VIEW_ARTICLE that carries one EKL bean, fixed at construction. It
 * adds the bean to the title, caller and commit state from DefaultTransaction.
 */
namespace com.selriro.brarivan.cloud.transactions
{
	using System;
	using EKL = com.selriro.brarivan.cloud.beans.EKL;

	public class EKL0ViewArticleTransaction : DefaultTransaction
	{
		private readonly EKL ekl;

		public EKL0ViewArticleTransaction(EKL ekl, string activityTitle, Type caller) : base(TransactionType4FoodApp.EKL0_VIEW_ARTICLE, activityTitle, caller)
		{
			this.ekl = ekl;
		}

		public virtual EKL EKL
		{
			get
			{
				return ekl;
			}
		}
	}

}
