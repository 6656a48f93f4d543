/*
 * Holds an id, a name and a sort value for a selectable item, with equality and hash based only on
 * the id. A null id becomes zero and a null sort becomes 0. The name setter turns null into an
 * empty string and, while change detection is on, marks the row with flag 2 when the text changes.
 * The parcel carries the base fields, then the id as plain text and the name.
 */
namespace com.selriro.brarivan.cloud.beans
{
	using BigDecimal = com.selriro.brarivan.j2pcl.math.BigDecimal;

	using Context = android.content.Context;
	using Parcel = android.os.Parcel;
	using Parcelable_CreatorIf	= android.os.Parcelable_CreatorIf;
	using Parcelable = android.os.Parcelable;

	public class MNC : DefaultDataBean<MNC>, SelectableDataBean, BrarivanDataBeanIf
	{

		public readonly BigDecimal id;
		private string name;

		public MNC(BigDecimal id, string name, BigDecimal sort)
		{
			this.id = id != null ? id : BigDecimal.ZERO;
			this.name = name;
			this.Sort = sort != null ? sort.longValue() : 0;
		}

		public MNC(Parcel @in) : base(@in)
		{
			id = new BigDecimal(@in.readString());
			name = @in.readString();
		}

		public override void writeToParcel(Parcel dest, int flags)
		{
			base.writeToParcel(dest, flags);
			dest.writeString(id.toPlainString());
			dest.writeString(name);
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
			MNC other = (MNC) obj;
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

		public virtual string Name
		{
			get
			{
				return name;
			}
			set
			{
				string oldName = this.name;
	
				// Storing "" instead of null lets the Equals call below run on a non-null name.
				this.name = value != null ? value : "";
	
				// A null stored name counts as changed even when null is set again: old null and
				// new null store "", and "".Equals(null) is false, so flag 2 is added. Setting "A"
				// over "A" adds nothing.
				if (detectChanges && !this.name.Equals(oldName))
				{
					addRowflag(2);
				}
			}
		}


		public virtual string getSecondarySelectionLabel(Context ctx)
		{
			return null;
		}

		public virtual string getPrimarySelectionLabel(Context ctx)
		{
			return name;
		}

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

		public new static readonly android.os.Parcelable_Creator<MNC> CREATOR = new Parcelable_CreatorAnonymousInnerClassHelper();

		private class Parcelable_CreatorAnonymousInnerClassHelper : android.os.Parcelable_Creator<MNC>, Parcelable_CreatorIf
		{
			public Parcelable_CreatorAnonymousInnerClassHelper()
			{
			}

			public virtual MNC createFromParcel(Parcel source)
			{
				return new MNC(source);
			}

			public virtual MNC[] newArray(int size)
			{
				return new MNC[size];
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
	}
}
