/*
 * Holds an ERZ record made of an id, a name, a picture id string and a promoted flag, and carries
 * it through Android Parcels. The constructor stores a null id as BigDecimal.ZERO, so
 * writeToParcel can call toPlainString without a null check and the Parcel constructor can parse
 * the id back from that text. Equality and hash rest on id alone, so records with the same id but
 * different name, picIdStr or promoted compare equal.
 */
using System;

namespace com.selriro.brarivan.cloud.beans
{
	using Parcel = android.os.Parcel;
	using Parcelable_CreatorIf = android.os.Parcelable_CreatorIf;

	using ContentValues = android.content.ContentValues;
	using Context = android.content.Context;
	using SQLiteStatement = android.database.sqlite.SQLiteStatement;
	using Parcelable = android.os.Parcelable;
	using android.os;
	using BigDecimal = com.selriro.brarivan.j2pcl.math.BigDecimal;

	public class ERZ : DefaultDataBean<ERZ>
	{

		public static readonly Parcelable_Creator<ERZ> CREATOR = new Parcelable_CreatorAnonymousInnerClassHelper();

		private class Parcelable_CreatorAnonymousInnerClassHelper : Parcelable_Creator<ERZ>, Parcelable_CreatorIf
		{
			public Parcelable_CreatorAnonymousInnerClassHelper()
			{
			}

			public virtual ERZ createFromParcel(Parcel source)
			{
				return new ERZ(source);
			}

			public virtual ERZ[] newArray(int size)
			{
				return new ERZ[size];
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
		public readonly string name;
		public readonly string picIdStr;
		public readonly bool promoted;

		public ERZ(BigDecimal id, string name, string picIdStr, bool promoted)
		{
			this.id = id != null ? id : BigDecimal.ZERO;
			this.name = name;
			this.picIdStr = picIdStr;
			this.promoted = promoted;
		}

		/// <summary>
		/// Reads in exactly the order writeToParcel writes after the base fields: id text, name,
		/// picIdStr, then a boolean array whose first element is promoted.
		/// </summary>
		public ERZ(Parcel @in) : base(@in)
		{
			id = new BigDecimal(@in.readString());
			name = @in.readString();
			picIdStr = @in.readString();
			promoted = @in.createBooleanArray()[0];
		}

		public override void writeToParcel(Parcel dest, int flags)
		{
			base.writeToParcel(dest, flags);
			dest.writeString(id.toPlainString());
			dest.writeString(name);
			dest.writeString(picIdStr);
			// promoted travels as a one-element boolean array; the Parcel constructor takes
			// element 0.
			dest.writeBooleanArray(new bool[]{promoted});
		}

		/// <summary>
		/// Uses only id, matching Equals; the result is 31 plus the id hash.
		/// </summary>
		public override int GetHashCode()
		{
			int result = 1;
			result = 31 * result + ((id == null) ? 0 : id.GetHashCode());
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
			ERZ other = (ERZ) obj;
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


	}

}
