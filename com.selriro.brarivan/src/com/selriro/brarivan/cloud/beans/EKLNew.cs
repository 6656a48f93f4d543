/*
 * Describes a purchase list that is still to be created as a copy of another one. The first
 * constructor gives it id zero and keeps the source list's id in srcid. Parcelling writes srcid
 * after the EKL fields and reads it back in that same order.
 */
namespace com.selriro.brarivan.cloud.beans
{
	using BigDecimal = com.selriro.brarivan.j2pcl.math.BigDecimal;

	using Parcel = android.os.Parcel;
	using Parcelable = android.os.Parcelable;
	using Parcelable_CreatorIf = android.os.Parcelable_CreatorIf;

	/// <summary>
	/// A new EKL (id zero) copied from the list srcid; saving it inserts a copy of that list.
	/// </summary>
	public class EKLNew : EKL
	{
		public static readonly android.os.Parcelable_Creator<EKLNew> CREATOREKLNEW = new Parcelable_CreatorAnonymousInnerClassHelper();

		private class Parcelable_CreatorAnonymousInnerClassHelper : android.os.Parcelable_Creator<EKLNew>, Parcelable_CreatorIf
		{
			public Parcelable_CreatorAnonymousInnerClassHelper()
			{
			}

			public virtual EKLNew createFromParcel(Parcel source)
			{
				return new EKLNew(source);
			}

			public virtual EKLNew[] newArray(int size)
			{
				return new EKLNew[size];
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

		public readonly BigDecimal srcid;

		public EKLNew(EKL asrc) : base(BigDecimal.ZERO, asrc)
		{
			this.srcid = asrc.id;
		}

		public EKLNew(Parcel @in) : base(@in)
		{
			// Reads srcid only after base(@in) has read the EKL fields, which is the order
			// writeToParcel uses. The plain string is what the BigDecimal string constructor reads
			// back.
			srcid = new BigDecimal(@in.readString());
		}

		public override void writeToParcel(Parcel dest, int flags)
		{
			base.writeToParcel(dest, flags);
			dest.writeString(srcid.toPlainString());
		}

		public override string ToString()
		{
			return "EKLNew [srcid=" + srcid + ", name=" + Name + "]";
		}
	}
}
