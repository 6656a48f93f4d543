/*
 * Holds the id and name of one report range and moves both through an Android Parcel. The id
 * travels as its plain decimal string and is rebuilt with the BigDecimal string constructor.
 * Equality and hashing look only at the id, so two ranges that differ only in name count as equal.
 */
namespace com.selriro.brarivan.cloud.beans
{
	using Parcel = android.os.Parcel;
	using Parcelable = android.os.Parcelable;
	using android.os;
	using Parcelable_CreatorIf = android.os.Parcelable_CreatorIf;
	using BigDecimal = com.selriro.brarivan.j2pcl.math.BigDecimal;

	public class ReportRANGE : DefaultDataBean<ReportRANGE>
	{
		public readonly BigDecimal id;
		public readonly string name;

		public ReportRANGE(BigDecimal id, string name)
		{
			// A null id becomes ZERO, so two ranges built with null ids compare equal.
			this.id = id != null ? id : BigDecimal.ZERO;
			this.name = name;
		}

		public ReportRANGE(Parcel @in) : base(@in)
		{
			id = new BigDecimal(@in.readString());
			name = @in.readString();
		}

		public override void writeToParcel(Parcel dest, int flags)
		{
			base.writeToParcel(dest, flags);
			// Written after the base fields and before the name; the Parcel constructor reads in
			// this same order.
			dest.writeString(id.toPlainString());
			dest.writeString(name);
		}

		public override int GetHashCode()
		{
			const int prime = 31;
			int result = 1;
			// Because the first constructor never leaves id null, the hash works out to 31 +
			// id.GetHashCode().
			result = prime * result + (id == null ? 0 : id.GetHashCode());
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
			// A subclass instance never equals a ReportRANGE, even when both have the same id.
			if (this.GetType() != obj.GetType())
			{
				return false;
			}
			ReportRANGE other = (ReportRANGE) obj;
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


		public static readonly Parcelable_Creator<ReportRANGE> CREATOR = new Parcelable_CreatorAnonymousInnerClassHelper();

		private class Parcelable_CreatorAnonymousInnerClassHelper : Parcelable_Creator<ReportRANGE>, Parcelable_CreatorIf
		{
			public Parcelable_CreatorAnonymousInnerClassHelper()
			{
			}

			public virtual ReportRANGE createFromParcel(Parcel source)
			{
				return new ReportRANGE(source);
			}

			public virtual ReportRANGE[] newArray(int size)
			{
				return new ReportRANGE[size];
			}

			/// <summary>
			/// The non-generic forwarders serve callers that know only Parcelable_CreatorIf and
			/// return the same objects as the typed methods.
			/// </summary>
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
