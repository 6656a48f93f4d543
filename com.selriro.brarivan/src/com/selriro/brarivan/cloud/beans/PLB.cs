/*
 * Holds a PLB keyed by wstId, with two mutable int values, plbCount and canRequest, exposed as
 * PLBCount and CanRequest. A null wstId is stored as ZERO so it can be written as plain text.
 * After the base fields the Parcel carries wstId, plbCount and canRequest, in that order. Equality
 * and hash use wstId only, so changing the counters never changes an object's identity in hash
 * sets or list lookups.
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

	public class PLB : DefaultDataBean<PLB>
	{

		public static readonly Parcelable_Creator<PLB> CREATOR = new Parcelable_CreatorAnonymousInnerClassHelper();

		private class Parcelable_CreatorAnonymousInnerClassHelper : Parcelable_Creator<PLB>, Parcelable_CreatorIf
		{
			public Parcelable_CreatorAnonymousInnerClassHelper()
			{
			}

			public virtual PLB createFromParcel(Parcel source)
			{
				return new PLB(source);
			}

			public virtual PLB[] newArray(int size)
			{
				return new PLB[size];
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

		public readonly BigDecimal wstId;
		/// <summary>
		/// Not readonly; these two counters change through their properties after construction.
		/// </summary>
		private int plbCount;
		private int canRequest;

		public PLB(BigDecimal wstId, int plbCount, int canRequest)
		{
			this.wstId = wstId != null ? wstId : BigDecimal.ZERO;
			this.plbCount = plbCount;
			this.canRequest = canRequest;
		}

		/// <summary>
		/// Reads in writeToParcel's order: wstId text, then plbCount, then canRequest.
		/// </summary>
		public PLB(Parcel @in) : base(@in)
		{
			wstId = new BigDecimal(@in.readString());
			plbCount = @in.readInt();
			canRequest = @in.readInt();
		}

		public override void writeToParcel(Parcel dest, int flags)
		{
			base.writeToParcel(dest, flags);
			dest.writeString(wstId.toPlainString());
			dest.writeInt(plbCount);
			dest.writeInt(canRequest);
		}

		/// <summary>
		/// Only wstId contributes, so the hash stays stable while the counters change.
		/// </summary>
		public override int GetHashCode()
		{
			int result = 1;
			result = 31 * result + ((wstId == null) ? 0 : wstId.GetHashCode());
			return result;
		}

		/// <summary>
		/// Two PLBs with the same wstId are equal even when their counts differ.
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
			PLB other = (PLB) obj;
			if (wstId == null)
			{
				if (other.wstId != null)
				{
					return false;
				}
			}
			else if (!wstId.Equals(other.wstId))
			{
				return false;
			}
			return true;
		}

		public virtual int PLBCount
		{
			get
			{
				return plbCount;
			}
			set
			{
				this.plbCount = value;
			}
		}


		public virtual int CanRequest
		{
			get
			{
				return canRequest;
			}
			set
			{
				this.canRequest = value;
			}
		}


		public override string ToString()
		{
			return "PLB [wstId=" + wstId + ", plbCount=" + plbCount + ", canRequest=" + canRequest + "]";
		}
	}

}
