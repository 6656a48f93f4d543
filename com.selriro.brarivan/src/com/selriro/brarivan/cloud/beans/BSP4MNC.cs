/*
 * Wraps a reference BSP for display in a list. It copies the reference's ordinal, id, name, WST0,
 * bstId and info value, replaces the quick-order group type, id and name, and tags the result with
 * a caller-supplied position and a header flag. Header rows show the quick-order group name, and
 * other rows show the group of the base wst. The position and flag follow the base fields in the
 * parcel, and the position also joins the base equality and hash.
 */
namespace com.selriro.brarivan.cloud.beans
{
	using BigDecimal = com.selriro.brarivan.j2pcl.math.BigDecimal;

	using Context = android.content.Context;
	using Parcel = android.os.Parcel;
	using Parcelable			= android.os.Parcelable;
	using Parcelable_CreatorIf	= android.os.Parcelable_CreatorIf;

	public class BSP4MNC : BSP
	{

		public readonly int uniquePos;
		public readonly bool isHeader;

		public BSP4MNC(int guid, BSP refbsp, BigDecimal quickOrderGrpType, BigDecimal quickOrderGrpId, string quickOrderGrpName, bool _isHeader) : base(refbsp.Ordinal, refbsp.id, refbsp.Name, refbsp.WST0, refbsp.bstId, null, null, quickOrderGrpType, quickOrderGrpId, null, quickOrderGrpName, null, refbsp.BSPTInfoValue)
		{

			uniquePos = guid;
			isHeader = _isHeader;
		}

		public BSP4MNC(Parcel @in) : base(@in)
		{
			uniquePos = @in.readInt();
			// The flag travels as a one-element boolean array, so element 0 is read to match
			// writeToParcel.
			isHeader = @in.createBooleanArray()[0];
		}

		public override void writeToParcel(Parcel dest, int flags)
		{
			base.writeToParcel(dest, flags);
			// Order must match the parcel constructor: base fields, then the position, then the
			// flag array.
			dest.writeInt(uniquePos);
			dest.writeBooleanArray(new bool[] {isHeader});
		}

		public override int GetHashCode()
		{
			int prime = 31;
			int result = 1;
			// The base hash seeds the result and the position is folded in after it: base hash 7
			// and position 3 give 31*(31+7)+3 = 1181. The header flag is not part of the hash.
			result = prime * result + base.GetHashCode();
			result = prime * result + uniquePos.GetHashCode();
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
			BSP4MNC other = (BSP4MNC) obj;
			// Positions must match before the base comparison runs; the header flag is never
			// compared.
			if (this.uniquePos != other.uniquePos)
			{
				return false;
			}
			return base.Equals(other);
		}

		public override string ToString()
		{
			return "BSP4MNC [uniquePos=" + uniquePos + ", wgrname=" + Group + "]";
		}

		public override bool RemarkOrHeader
		{
			get
			{
				return isHeader;
			}
		}

		public override string getPrimarySelectionLabel(Context ctx)
		{
			return Group;
		}

		public virtual BigDecimal MncId
		{
			get
			{
				return bstId;
			}
		}

		public override int Added2BasketME
		{
			get
			{
				return -1;
			}
		}

		public override string Group
		{
			get
			{
                if (RemarkOrHeader)
                {
                    return quickOrderGrpName;
                }
				return this.wst == null ? null : this.wst.Group;
			}
		}

		public static readonly android.os.Parcelable_Creator<BSP4MNC> CREATORBSP4MNC = new Parcelable_CreatorAnonymousInnerClassHelper();

		private class Parcelable_CreatorAnonymousInnerClassHelper : android.os.Parcelable_Creator<BSP4MNC>, Parcelable_CreatorIf
		{
			public Parcelable_CreatorAnonymousInnerClassHelper()
			{
			}

			public virtual BSP4MNC createFromParcel(Parcel source)
			{
				return new BSP4MNC(source);
			}

			public virtual BSP4MNC[] newArray(int size)
			{
				return new BSP4MNC[size];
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
