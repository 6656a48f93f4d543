/*
 * Wraps a BST bean in a transaction of type BST_SUBMIT_TRANSACTION. It also holds a flag, and the
 * bean and flag are both fixed at construction and only readable afterwards. Title, caller, id and
 * commit state come from DefaultTransaction.
 */
namespace com.selriro.brarivan.cloud.transactions
{
	using System;
	using BST = com.selriro.brarivan.cloud.beans.BST;

	public class BSTSubmitTransaction : DefaultTransaction
	{
		private readonly BST bst;
		private readonly bool finishBSTResultAfterCommit;

		public BSTSubmitTransaction(BST abst, Type caller, string title, bool finishBSTResultAfterCommit) : base(TransactionType4FoodApp.BST_SUBMIT_TRANSACTION, title, caller)
		{
			bst = abst;
			this.finishBSTResultAfterCommit = finishBSTResultAfterCommit;
		}

		public virtual BST BST
		{
			get
			{
				return bst;
			}
		}

		public virtual bool FinishBSTResultAfterCommit
		{
			get
			{
				return finishBSTResultAfterCommit;
			}
		}
	}

}
