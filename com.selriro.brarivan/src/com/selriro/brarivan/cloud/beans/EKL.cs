/*
 * Builds a purchase list from raw BigDecimal columns. isFlag turns the flag columns into booleans,
 * ekfGroupList is true when the list's own supplier id is missing or zero, and null ids become
 * ZERO. That defaulting lets writeToParcel call toPlainString on every id without a null check. A
 * second constructor copies another list under a new id. The Name setter records a ROW_EDITED flag
 * when change detection is on. Equality and hash use the id alone.
 */
namespace com.selriro.brarivan.cloud.beans
{
	using BigDecimal = com.selriro.brarivan.j2pcl.math.BigDecimal;

	using Context = android.content.Context;
	using Parcel = android.os.Parcel;
	using Parcelable = android.os.Parcelable;
	using Parcelable_CreatorIf = android.os.Parcelable_CreatorIf;

	/// <summary>
	/// A purchase list (EKL) of a supplier (LIF), as EKLConsumer reads it: EKL_0DYN, EKL_F0ZEKL
	/// and EKL_F0DEKL are flags (non-zero = set) for a system list, a favourite list and a
	/// distributed list; a list without an own supplier id (EKL_LIF_ID zero or missing) belongs
	/// to a purchasing group (EKF).
	/// </summary>
	public class EKL : DefaultDataBean<EKL>, SelectableDataBean
	{
		public static readonly android.os.Parcelable_Creator<EKL> CREATOR = new Parcelable_CreatorAnonymousInnerClassHelper();

		private class Parcelable_CreatorAnonymousInnerClassHelper : android.os.Parcelable_Creator<EKL>, Parcelable_CreatorIf
		{
			public Parcelable_CreatorAnonymousInnerClassHelper()
			{
			}

			public virtual EKL createFromParcel(Parcel source)
			{
				return new EKL(source);
			}

			public virtual EKL[] newArray(int size)
			{
				return new EKL[size];
			}

			public virtual Parcelable createFromParcel0(Parcel source)
			{
				return createFromParcel(source);
			}

			public virtual Parcelable[] newArray0(int size)
			{
				return newArray(size);
			}
		}

		public readonly BigDecimal id;
		private string name;
		public readonly string lfknr;
		public readonly string lifname;
		public readonly bool systemList;
		public readonly bool favouriteList;
		public readonly bool distributedList;
		public readonly bool ekfGroupList;
		public readonly int updatedWSTPRSEs;
		public readonly BigDecimal lifid;
		public readonly BigDecimal lkdid;
		private readonly BigDecimal ekllifid;

		/// <summary>
		/// A flag counts as set only when it is present and does not equal BigDecimal.ZERO; null
		/// and zero both mean unset.
		/// </summary>
		private static bool isFlag(BigDecimal aflag)
		{
			return aflag != null && !BigDecimal.ZERO.Equals(aflag);
		}

		/// <param name="lifid"> the supplier the list is shown for </param>
		/// <param name="lkdid"> the customer account of the list </param>
		/// <param name="ekllifid"> the list's own supplier </param>
		public EKL(BigDecimal id, string name, BigDecimal sort, string lfknr, string lifname, BigDecimal dyn, BigDecimal zekl, BigDecimal dekl, int updatedWSTPRSEs, BigDecimal lifid, BigDecimal lkdid, BigDecimal ekllifid)
		{
			this.id = id != null ? id : BigDecimal.ZERO;
			this.name = name;
			// A missing sort becomes 0.
			this.Sort = sort != null ? sort.longValue() : 0;
			this.lfknr = lfknr;
			this.lifname = lifname;
			this.systemList = isFlag(dyn);
			this.favouriteList = isFlag(zekl);
			this.distributedList = isFlag(dekl);
			// Derived from the raw argument, so a null or zero ekllifid marks a group list even
			// though the stored field below becomes ZERO.
			this.ekfGroupList = !isFlag(ekllifid);
			this.updatedWSTPRSEs = updatedWSTPRSEs;
			this.lifid = lifid != null ? lifid : BigDecimal.ZERO;
			this.lkdid = lkdid != null ? lkdid : BigDecimal.ZERO;
			this.ekllifid = ekllifid != null ? ekllifid : BigDecimal.ZERO;
		}

		/// <summary>
		/// A copy of asrc under another id.
		/// </summary>
		protected internal EKL(BigDecimal aid, EKL asrc)
		{
			// Every field except the id is taken from asrc, including the derived flags and Sort,
			// so asrc must not be null.
			this.id = aid != null ? aid : BigDecimal.ZERO;
			this.name = asrc.name;
			this.Sort = asrc.Sort;
			this.lfknr = asrc.lfknr;
			this.lifname = asrc.lifname;
			this.systemList = asrc.systemList;
			this.favouriteList = asrc.favouriteList;
			this.distributedList = asrc.distributedList;
			this.ekfGroupList = asrc.ekfGroupList;
			this.updatedWSTPRSEs = asrc.updatedWSTPRSEs;
			this.lifid = asrc.lifid;
			this.lkdid = asrc.lkdid;
			this.ekllifid = asrc.ekllifid;
		}

		public EKL(Parcel @in) : base(@in)
		{
			id = new BigDecimal(@in.readString());
			name = @in.readString();
			lfknr = @in.readString();
			lifname = @in.readString();
			// The four flags travel as one boolean array, in the same order that writeToParcel
			// builds it.
			bool[] flags = @in.createBooleanArray();
			systemList = flags[0];
			favouriteList = flags[1];
			distributedList = flags[2];
			ekfGroupList = flags[3];
			updatedWSTPRSEs = @in.readInt();
			// These strings are non-null because every constructor stores ZERO in place of a
			// missing id before writing.
			lifid = new BigDecimal(@in.readString());
			lkdid = new BigDecimal(@in.readString());
			ekllifid = new BigDecimal(@in.readString());
		}

		public override void writeToParcel(Parcel dest, int flags)
		{
			base.writeToParcel(dest, flags);
			dest.writeString(id.toPlainString());
			dest.writeString(name);
			dest.writeString(lfknr);
			dest.writeString(lifname);
			dest.writeBooleanArray(new bool[] {systemList, favouriteList, distributedList, ekfGroupList});
			dest.writeInt(updatedWSTPRSEs);
			dest.writeString(lifid.toPlainString());
			dest.writeString(lkdid.toPlainString());
			dest.writeString(ekllifid.toPlainString());
		}

		public override int GetHashCode()
		{
			int prime = 31;
			int result = 1;
			result = prime * result + ((id == null) ? 0 : id.GetHashCode());
			return result;
		}

		public override bool Equals(object obj)
		{
			if (this == obj)
			{
				return true;
			}
			if (obj == null)
			{
				return false;
			}
			if (this.GetType() != obj.GetType())
			{
				return false;
			}
			EKL other = (EKL) obj;
			if (id == null)
			{
				if (other.id != null)
				{
					return false;
				}
			}
			else if (!id.Equals(other.id))
			{
				return false;
			}
			return true;
		}

		public override string ToString()
		{
			return "EKL [id=" + id + ", name=" + name + "]";
		}

		public virtual string Name
		{
			get
			{
				return name;
			}
			set
			{
				string oldName = this.name;
				// Null becomes "", so the Equals call on the next line never runs on a null name.
				this.name = value != null ? value : "";
				// Only a real change marks the row. Setting "A" on a list named "A" adds no flag,
				// and with detectChanges off no flag is ever added.
				if (detectChanges && !this.name.Equals(oldName))
				{
					addRowflag(DbFlags.ROW_EDITED);
				}
			}
		}

		/// <summary>
		/// The supplier name is the secondary label and the list name the primary one.
		/// </summary>
		public virtual string getSecondarySelectionLabel(Context ctx)
		{
			return lifname;
		}

		public virtual string getPrimarySelectionLabel(Context ctx)
		{
			return name;
		}

		/// <summary>
		/// A list is never a remark or header row, and its selection image is always 0.
		/// </summary>
		public virtual bool RemarkOrHeader
		{
			get
			{
				return false;
			}
		}

		public virtual int getPrimarySelectionImage(Context ctx)
		{
			return 0;
		}
	}
}
