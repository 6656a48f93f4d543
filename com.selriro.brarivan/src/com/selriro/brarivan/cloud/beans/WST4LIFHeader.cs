/*
 * Turns a WST into a header row. The constructor passes the reference WST's id, lifname, lifId,
 * lstName, wgrName and LIF to the base, passes null for most other arguments, and stores a
 * caller-supplied uniquePos. uniquePos follows the base fields in the Parcel and takes part in
 * equality and hash, so headers that share base data but have different guids stay distinct.
 * RemarkOrHeader is always true, and the selection label is LIFName.
 */
using System;

namespace com.selriro.brarivan.cloud.beans
{
	using Parcel = android.os.Parcel;
	using Parcelable_CreatorIf = android.os.Parcelable_CreatorIf;

	using BigDecimal = com.selriro.brarivan.j2pcl.math.BigDecimal;

	using ContentValues = android.content.ContentValues;
	using Context = android.content.Context;
	using SQLiteStatement = android.database.sqlite.SQLiteStatement;
	using Parcelable = android.os.Parcelable;
	using android.os;

	public class WST4LIFHeader : WST
	{

		public static readonly Parcelable_Creator<WST4LIFHeader> CREATORWST4LIF = new Parcelable_CreatorAnonymousInnerClassHelper();

		private class Parcelable_CreatorAnonymousInnerClassHelper : Parcelable_Creator<WST4LIFHeader>, Parcelable_CreatorIf
		{
			public Parcelable_CreatorAnonymousInnerClassHelper()
			{
			}

			public virtual WST4LIFHeader createFromParcel(Parcel source)
			{
				return new WST4LIFHeader(source);
			}

			public virtual WST4LIFHeader[] newArray(int size)
			{
				return new WST4LIFHeader[size];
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
		/// Only the listed fields of refwst are carried over; the other reference arguments are
		/// null.
		/// </summary>
		public WST4LIFHeader(int guid, WST refwst) : base(refwst.id, null, refwst.lifname, null, null, null, null, null, null, null, null, null, null, null, null, refwst.lifId, null, refwst.lstName, refwst.wgrName, refwst.LIF, -1)
		{
			this.uniquePos = guid;
		}

		/// <summary>
		/// The base reads its fields first, so uniquePos is read last, mirroring writeToParcel.
		/// </summary>
		public WST4LIFHeader(Parcel @in) : base(@in)
		{
			uniquePos = @in.readInt();
		}

		public override void writeToParcel(Parcel dest, int flags)
		{
			base.writeToParcel(dest, flags);
			dest.writeInt(uniquePos);
		}

		/// <summary>
		/// Starting from 1, this gives 31*(31+baseHash)+uniquePos; for example, a base hash of 1
		/// and a uniquePos of 5 give 996.
		/// </summary>
		public override int GetHashCode()
		{
			int result = 1;
			result = 31 * result + base.GetHashCode();
			result = 31 * result + uniquePos.GetHashCode();
			return result;
		}

		/// <summary>
		/// Requires the exact same runtime type, then compares uniquePos before deferring to WST
		/// equality.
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
			WST4LIFHeader other = (WST4LIFHeader) obj;
			if (uniquePos != other.uniquePos)
			{
				return false;
			}
			return base.Equals(other);
		}


		public override string ToString()
		{
			return "WST4LIFHeader [uniquePos=" + uniquePos + ", lifname=" + lifname + "]";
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
			return LIFName;
		}
	}

}
