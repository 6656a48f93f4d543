/*
 * Base state for the concrete transactions. The type tag, title and caller type are fixed at
 * construction. The id starts at -1 until the setter is called. The commit flag is set by commit()
 * and is never cleared here. rollback() does nothing in this class, so subclasses override it to
 * undo their own side effects, as EKL04WST7ViewDetailsTransaction does.
 */
namespace com.selriro.brarivan.cloud.transactions
{
	using System;
	using Transaction = com.selriro.brarivan.app.model.Transaction;

	public abstract class DefaultTransaction : Transaction
	{
		private readonly TransactionType4FoodApp type;
		private readonly string activityTitle;

		private readonly Type caller;

		private bool commited = false;

		private long id = -1L;

		public DefaultTransaction(TransactionType4FoodApp type, string activityTitle, Type caller)
		{
			this.type = type;
			this.activityTitle = activityTitle;
			this.caller = caller;
		}

		public virtual string Title
		{
			get
			{
				return activityTitle;
			}
		}

		public virtual TransactionType4FoodApp Type
		{
			get
			{
				return type;
			}
		}

		public virtual Type Caller
		{
			get
			{
				return caller;
			}
		}

		public virtual bool Commited
		{
			get
			{
				return commited;
			}
		}

		public virtual void commit()
		{
			commited = true;
		}

		public virtual long Id
		{
			get
			{
				return id;
			}
			set
			{
				this.id = value;
			}
		}

		public virtual void rollback()
		{
		}
	}

}
