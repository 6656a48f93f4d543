/*
 * Wraps an existing BSP as a header row. The constructor copies the reference BSP's Ordinal, id,
 * Name, WST0, bstId and BSPTInfoValue into the base, adds the quick-order group type, id and name,
 * and stores a caller-supplied uniquePos. uniquePos is written after the base fields in a Parcel
 * and read back in the same order. It also takes part in equality and hashing, so two headers
 * built from the same BSP stay distinct when their guids differ. RemarkOrHeader is always true,
 * and the selection label is the Group value.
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

	public class BSPHeader : BSP
	{

		public static readonly Parcelable_Creator<BSPHeader> CREATORBSPHEADER = new Parcelable_CreatorAnonymousInnerClassHelper();

		/// <summary>
		/// Builds headers through the Parcel constructor. The ...0 methods return the same results
		/// typed as Parcelable, for callers that only see Parcelable_CreatorIf.
		/// </summary>
		private class Parcelable_CreatorAnonymousInnerClassHelper : Parcelable_Creator<BSPHeader>, Parcelable_CreatorIf
		{
			public Parcelable_CreatorAnonymousInnerClassHelper()
			{
			}

			public virtual BSPHeader createFromParcel(Parcel source)
			{
				return new BSPHeader(source);
			}

			public virtual BSPHeader[] newArray(int size)
			{
				return new BSPHeader[size];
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

		public readonly int uniquePos;

		/// <summary>
		/// Only the listed fields of refbsp are carried over; the other base arguments are null,
		/// and the quick-order values are placed between them.
		/// </summary>
		public BSPHeader(int guid, BSP refbsp, BigDecimal quickOrderGrpType, BigDecimal quickOrderGrpId, string quickOrderGrpName) : base(refbsp.Ordinal, refbsp.id, refbsp.Name, refbsp.WST0, refbsp.bstId, null, null, quickOrderGrpType, quickOrderGrpId, null, quickOrderGrpName, null, refbsp.BSPTInfoValue)
		{
			this.uniquePos = guid;
		}

		/// <summary>
		/// The base constructor consumes its fields first, so uniquePos is read last, mirroring
		/// writeToParcel.
		/// </summary>
		public BSPHeader(Parcel @in) : base(@in)
		{
			uniquePos = @in.readInt();
		}

		public override void writeToParcel(Parcel dest, int flags)
		{
			base.writeToParcel(dest, flags);
			dest.writeInt(uniquePos);
		}

		/// <summary>
		/// Starting from 1, this gives 31*(31+baseHash)+uniquePos. For example, a base hash of 0
		/// and a uniquePos of 2 give 963.
		/// </summary>
		public override int GetHashCode()
		{
			int result = 1;
			result = 31 * result + base.GetHashCode();
			result = 31 * result + uniquePos.GetHashCode();
			return result;
		}

		/// <summary>
		/// Requires the exact same runtime type, so a plain BSP never equals a header. It checks
		/// uniquePos first, then defers to BSP equality.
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
			BSPHeader other = (BSPHeader) obj;
			if (uniquePos != other.uniquePos)
			{
				return false;
			}
			return base.Equals(other);
		}


		public override string ToString()
		{
			return "BSPHeader [uniquePos=" + uniquePos + ", wgrname=" + Group + "]";
		}

		public override bool RemarkOrHeader
		{
			get
			{
				return true;
			}
		}


		public override string getPrimarySelectionLabel(Context ctx)
		{
			return Group;
		}
	}
}
