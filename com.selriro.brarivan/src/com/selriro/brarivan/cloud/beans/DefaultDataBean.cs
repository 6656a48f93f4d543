/*
 * Keeps the bookkeeping every data bean shares: a sort key, rowflag bits from DbFlags, and a
 * creation timestamp in Unix milliseconds. Subclasses extend the parcel layout by calling the
 * Parcel constructor and base.writeToParcel first. Change tracking is off until startDetectChanges
 * is called, and a parcel does not restore it.
 */
using System;

namespace com.selriro.brarivan.cloud.beans
{
	using J2CException = com.selriro.brarivan.j2pcl.lang.J2CException;
	using CloneNotSupportedException = com.selriro.brarivan.j2pcl.lang.CloneNotSupportedException;
	using NotImplementedException = com.selriro.brarivan.j2pcl.lang.NotImplementedException;

	using Parcel = android.os.Parcel;
	using Parcelable = android.os.Parcelable;

	/// <summary>
	/// Default mutable implementation.
	/// </summary>
	public abstract class DefaultDataBean<E> : BrarivanDataBean<E>
	{
		/// <summary>
		/// Each kind is its own power of two, so a bean can test them with a bitwise and, as
		/// LGPHelp does with its type.
		/// </summary>
		public const int HELP_BEAN = 1;
		public const int INFO_BEAN = 2;
		public const int ZOOM_BEAN = 4;
		public const int REAL_SELECTION_BEAN = 8;
		public const int ALL_SELECTION_BEAN = 16;
		public const int NONE_SELECTION_BEAN = 32;

		/// <summary>
		/// The primary bean does not check for any changes on the properties.
		/// </summary>
		protected internal bool detectChanges;

		private long lsort;

		private int rowflag;
		private long beanStmp;

		public IObservedBrarivanDataBeanPropertyChannel ObservedPropertyChannel {get;set;}

		protected internal DefaultDataBean() : base()
		{
			this.beanStmp = DateTimeHelperClass.CurrentUnixTimeMillis();
		}

		protected internal DefaultDataBean(Parcel @in) : base()
		{
			this.lsort = @in.readLong();
			this.rowflag = @in.readInt();
			this.beanStmp = @in.readLong();
		}

		public virtual int describeContents()
		{
			return 0;
		}

		public virtual void writeToParcel(Parcel dest, int flags)
		{
			dest.writeLong(lsort);
			dest.writeInt(rowflag);
			dest.writeLong(beanStmp);
		}

		public virtual long Sort
		{
			get { return lsort; }
			// After startDetectChanges, a new value that differs from the old one marks the row
			// ROW_EDITED. Otherwise rowflag is left alone.
			set
			{
				long l0 = lsort;
				this.lsort = value;
				if (detectChanges && value != l0)
				{
					addRowflag(DbFlags.ROW_EDITED);
				}
			}
		}

		public virtual int Rowflag
		{
			get { return rowflag; }
			set { rowflag = value; }
		}

		public virtual void addRowflag(int rowflag)
		{
			this.rowflag |= rowflag;
		}

		public virtual void removeRowflag(int rowflag)
		{
			this.rowflag &= ~rowflag;
		}

		/// <summary>
		/// The copy comes from clone, which subclasses must override. On CloneNotSupportedException
		/// the trace is printed and default(E) is returned.
		/// </summary>
		public virtual E cloneBean()
		{
			try
			{
				return (E) clone();
			}
			catch (CloneNotSupportedException e)
			{
				J2CException.printStackTrace(e);
			}
			return default(E);
		}

		protected internal virtual object clone()
		{
			throw new NotImplementedException();
		}

		public virtual void startDetectChanges()
		{
			this.detectChanges = true;
		}

		public virtual long BeanStmp
		{
			set
			{
				beanStmp = value;
			}
			get
			{
				return beanStmp;
			}
		}
	}
}
