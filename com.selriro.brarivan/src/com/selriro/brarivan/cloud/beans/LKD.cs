/*
 * Holds one LKD row: id, nr, lfkId, info, pin and the owning lifId, with each BigDecimal stored as
 * ZERO when null. isUnlocked is not written to the Parcel. Both constructors derive it from lfkId
 * being non-zero, so it always agrees with lfkId. Equality and hash use id only, which
 * LIF.readLKDTable4LIF relies on when it matches a dummy LKD carrying just the selected id. Name
 * exposes nr.
 */
using System;

namespace com.selriro.brarivan.cloud.beans
{
	using Parcel = android.os.Parcel;
	using Parcelable_CreatorIf = android.os.Parcelable_CreatorIf;

	using ContentValues = android.content.ContentValues;
	using SQLiteStatement = android.database.sqlite.SQLiteStatement;
	using Parcelable = android.os.Parcelable;
	using android.os;
	using BigDecimal = com.selriro.brarivan.j2pcl.math.BigDecimal;

	public class LKD : DefaultDataBean<LKD>
	{

		public static readonly Parcelable_Creator<LKD> CREATOR = new Parcelable_CreatorAnonymousInnerClassHelper();

		private class Parcelable_CreatorAnonymousInnerClassHelper : Parcelable_Creator<LKD>, Parcelable_CreatorIf
		{
			public Parcelable_CreatorAnonymousInnerClassHelper()
			{
			}

			public virtual LKD createFromParcel(Parcel source)
			{
				return new LKD(source);
			}

			public virtual LKD[] newArray(int size)
			{
				return new LKD[size];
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
		public readonly string nr;
		public readonly BigDecimal lfkId;
		public readonly string info;
		public readonly bool isUnlocked;
		public readonly string pin;
		public readonly BigDecimal lifId;

		public LKD(BigDecimal id, string nr, BigDecimal lfkId, string info, string pin, BigDecimal lifId)
		{
			this.id = id != null ? id : BigDecimal.ZERO;
			this.nr = nr;
			this.lfkId = lfkId != null ? lfkId : BigDecimal.ZERO;
			this.info = info;
			// Computed from the already defaulted lfkId, so a null lfkId yields false.
			this.isUnlocked = !BigDecimal.ZERO.Equals(this.lfkId);
			this.pin = pin;
			this.lifId = lifId != null ? lifId : BigDecimal.ZERO;
		}

		/// <summary>
		/// Reads the fields in writeToParcel's order, then recomputes isUnlocked from the parsed
		/// lfkId.
		/// </summary>
		public LKD(Parcel @in) : base(@in)
		{
			id = new BigDecimal(@in.readString());
			nr = @in.readString();
			lfkId = new BigDecimal(@in.readString());
			info = @in.readString();
			pin = @in.readString();
			lifId = new BigDecimal(@in.readString());
			isUnlocked = !BigDecimal.ZERO.Equals(lfkId);
		}

		public override void writeToParcel(Parcel dest, int flags)
		{
			base.writeToParcel(dest, flags);
			dest.writeString(id.toPlainString());
			dest.writeString(nr);
			dest.writeString(lfkId.toPlainString());
			dest.writeString(info);
			dest.writeString(pin);
			dest.writeString(lifId.toPlainString());
		}

		/// <summary>
		/// Only id contributes, giving 31 plus the id hash, consistent with Equals.
		/// </summary>
		public override int GetHashCode()
		{
			int result = 1;
			result = 31 * result + ((id == null) ? 0 : id.GetHashCode());
			return result;
		}

		/// <summary>
		/// Only id is compared, so LKDs with the same id compare equal even when their lifId, nr or
		/// lock state differ.
		/// </summary>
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
			LKD other = (LKD) obj;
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
				return nr;
			}
		}

		public override string ToString()
		{
			return "LKD [id=" + id + ", nr=" + nr + ", lfkId=" + lfkId + ", info=" + info + "]";
		}
	}

}
