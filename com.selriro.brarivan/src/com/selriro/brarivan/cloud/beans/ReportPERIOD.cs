/*
 * Holds the id and name of one report period, moves both through an Android Parcel, and answers
 * the selection interfaces with fixed values. Both selection labels are null, the image is 0, and
 * the period is never a remark or header row. Equality and hashing use only the id, so two periods
 * with the same id and different names count as equal.
 */
namespace com.selriro.brarivan.cloud.beans
{
	using Context = android.content.Context;
	using Parcel = android.os.Parcel;
	using Parcelable = android.os.Parcelable;
	using android.os;
	using Parcelable_CreatorIf = android.os.Parcelable_CreatorIf;
	using BigDecimal = com.selriro.brarivan.j2pcl.math.BigDecimal;

	public class ReportPERIOD : DefaultDataBean<ReportPERIOD>, SelectableDataBean, BrarivanDataBeanIf
	{
		public readonly BigDecimal id;
		public readonly string name;

		public ReportPERIOD(BigDecimal id, string name)
		{
			// A null id becomes ZERO, so periods built with null ids compare equal.
			this.id = id != null ? id : BigDecimal.ZERO;
			this.name = name;
		}

		public ReportPERIOD(Parcel @in) : base(@in)
		{
			// Reads the base fields, the id string and then the name, mirroring the order in
			// writeToParcel.
			id = new BigDecimal(@in.readString());
			name = @in.readString();
		}

		public override void writeToParcel(Parcel dest, int flags)
		{
			base.writeToParcel(dest, flags);
			dest.writeString(id.toPlainString());
			dest.writeString(name);
		}

		public bool RemarkOrHeader
		{
			get
			{
				return false;
			}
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
			if (this.GetType() != obj.GetType())
			{
				// A subclass instance never equals a ReportPERIOD, even with the same id.
				return false;
			}
			ReportPERIOD other = (ReportPERIOD) obj;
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

		/// <summary>
		/// The selection methods ignore ctx and return fixed values, so a list showing periods gets
		/// no label from these methods.
		/// </summary>
		public string getSecondarySelectionLabel(Context ctx)
		{
			return null;
		}

		public string getPrimarySelectionLabel(Context ctx)
		{
			return null;
		}

		public int getPrimarySelectionImage(Context ctx)
		{
			return 0;
		}


		public static readonly Parcelable_Creator<ReportPERIOD> CREATOR = new Parcelable_CreatorAnonymousInnerClassHelper();

		private class Parcelable_CreatorAnonymousInnerClassHelper : Parcelable_Creator<ReportPERIOD>, Parcelable_CreatorIf
		{
			public Parcelable_CreatorAnonymousInnerClassHelper()
			{
			}

			public virtual ReportPERIOD createFromParcel(Parcel source)
			{
				return new ReportPERIOD(source);
			}

			public virtual ReportPERIOD[] newArray(int size)
			{
				return new ReportPERIOD[size];
			}

			/// <summary>
			/// The non-generic forwarders serve callers that know only Parcelable_CreatorIf.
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
