/*
 * Turns a WST into a group header row. The base receives the reference WST's id, lifname, lifId,
 * lstName and LIF, plus a group name taken either from refwst.wgrName or from the caller. Both
 * constructors end in the three-argument one, which also stores uniquePos. uniquePos follows the
 * base fields in the Parcel and joins equality and hash, so headers sharing base data stay
 * distinct by guid. RemarkOrHeader is always true, and the label is Group.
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

	public class WST4WGRHeader : WST
	{

		public static readonly Parcelable_Creator<WST4WGRHeader> CREATORWST4WGR = new Parcelable_CreatorAnonymousInnerClassHelper();

		private class Parcelable_CreatorAnonymousInnerClassHelper : Parcelable_Creator<WST4WGRHeader>, Parcelable_CreatorIf
		{
			public Parcelable_CreatorAnonymousInnerClassHelper()
			{
			}

			public virtual WST4WGRHeader createFromParcel(Parcel source)
			{
				return new WST4WGRHeader(source);
			}

			public virtual WST4WGRHeader[] newArray(int size)
			{
				return new WST4WGRHeader[size];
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
		/// Chains to the three-argument constructor with refwst.wgrName, so both paths build the
		/// same base.
		/// </summary>
		public WST4WGRHeader(int guid, WST refwst) : this (guid, refwst, refwst.wgrName)
		{
		}

		/// <summary>
		/// awgrname replaces refwst.wgrName in the base, so one WST can yield headers for any group
		/// name; the other reference arguments are null.
		/// </summary>
		public WST4WGRHeader(int guid, WST refwst, string awgrname) : base(refwst.id, null, refwst.lifname, null, null, null, null, null, null, null, null, null, null, null, null, refwst.lifId, null, refwst.lstName, awgrname, refwst.LIF, -1)
		{
			this.uniquePos = guid;
		}

		/// <summary>
		/// The base reads first; uniquePos must stay last to match writeToParcel.
		/// </summary>
		public WST4WGRHeader(Parcel @in) : base(@in)
		{
			uniquePos = @in.readInt();
		}

		public override void writeToParcel(Parcel dest, int flags)
		{
			base.writeToParcel(dest, flags);
			dest.writeInt(uniquePos);
		}

		/// <summary>
		/// Starting from 1, this gives 31*(31+baseHash)+uniquePos, so the guid changes the hash
		/// even when the base data is identical.
		/// </summary>
		public override int GetHashCode()
		{
			int result = 1;
			result = 31 * result + base.GetHashCode();
			result = 31 * result + uniquePos.GetHashCode();
			return result;
		}

		/// <summary>
		/// Requires the exact same runtime type and an equal uniquePos before deferring to WST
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
			WST4WGRHeader other = (WST4WGRHeader) obj;
			if (uniquePos != other.uniquePos)
			{
				return false;
			}
			return base.Equals(other);
		}


		public override string ToString()
		{
			return "WST4WGRHeader [uniquePos=" + uniquePos + ", wgrname=" + wgrName + "]";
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
