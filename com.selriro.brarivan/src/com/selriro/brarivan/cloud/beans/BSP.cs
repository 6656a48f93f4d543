/*
 * Models one basket position that wraps a WST article and a quantity stored as a double, with -1
 * meaning none. The value constructor replaces null ids with ZERO and a null deletion flag with 0.
 * That lets writeToParcel call toPlainString on id and bstId without a null check, while the three
 * group ids are written null-aware. Most article properties delegate to the WST and return null
 * when there is none. The parcel constructor reads fields in the same order writeToParcel writes
 * them. Equality and hash depend on id alone.
 */
namespace com.selriro.brarivan.cloud.beans
{
	using BigDecimal = com.selriro.brarivan.j2pcl.math.BigDecimal;
	using FoodAppUtils = com.selriro.brarivan.cloud.model.FoodAppUtils;

	using Context = android.content.Context;
	using Parcel = android.os.Parcel;
	using Parcelable = android.os.Parcelable;
	using Parcelable_CreatorIf = android.os.Parcelable_CreatorIf;

	/// <summary>
	/// A basket position (BSP) of an order (BST): the article (WST), the quantity (ME, -1 when
	/// none), and for a quick order the search text and the group (type, id, sort, name) it is
	/// filed under (null when none). The article flag WST_DEL is 1 for a deleted and 2 for an unavailable article.
	/// The article data is the WST's.
	/// </summary>
	public class BSP : DefaultArticleBean<BSP>
	{
		/// <summary>
		/// Compared against wstDel by IsDeleted and IsUnavailable; any other value, such as 0, is
		/// neither.
		/// </summary>
		public const int WST_DELETED = 1;
		public const int WST_UNAVAILABLE = 2;

		public static readonly android.os.Parcelable_Creator<BSP> CREATOR = new Parcelable_CreatorAnonymousInnerClassHelper();

		private class Parcelable_CreatorAnonymousInnerClassHelper : android.os.Parcelable_Creator<BSP>, Parcelable_CreatorIf
		{
			public Parcelable_CreatorAnonymousInnerClassHelper()
			{
			}

			public virtual BSP createFromParcel(Parcel source)
			{
				return new BSP(source);
			}

			public virtual BSP[] newArray(int size)
			{
				return new BSP[size];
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
		private readonly string name;
		public readonly WST wst;
		public readonly BigDecimal bstId;
		/// <summary>
		/// Not readonly, because setME changes the quantity after construction.
		/// </summary>
		private double me;
		public readonly string quickorderSearch;
		public readonly BigDecimal quickOrderGrpType;
		public readonly BigDecimal quickOrderGrpId;
		public readonly BigDecimal quickOrderGrpSort;
		public readonly string quickOrderGrpName;
		private readonly int wstDel;
		private string bsptInfoValue;

		public BSP(int aordinal, BigDecimal id, string name, WST wst, BigDecimal bstId, BigDecimal me, string quickorderSearch, BigDecimal quickOrderGrpType, BigDecimal quickOrderGrpId, BigDecimal quickOrderGrpSort, string quickOrderGrpName, BigDecimal wstDel, string bsptInfoValue) : base(aordinal)
		{
			this.id = id != null ? id : BigDecimal.ZERO;
			this.name = name;
			this.wst = wst;
			this.bstId = bstId != null ? bstId : BigDecimal.ZERO;
			// A null quantity becomes -1, the value that getME, PosVal and Added2BasketME treat as
			// no quantity.
			this.me = me != null ? me.doubleValue() : -1;
			this.quickorderSearch = quickorderSearch;
			this.quickOrderGrpType = quickOrderGrpType;
			this.quickOrderGrpId = quickOrderGrpId;
			this.quickOrderGrpSort = quickOrderGrpSort;
			this.quickOrderGrpName = quickOrderGrpName;
			this.wstDel = wstDel != null ? wstDel.intValue() : 0;
			this.bsptInfoValue = bsptInfoValue;
		}

		public BSP(Parcel @in) : base(@in)
		{
			// The id and bstId strings are always non-null here, because the value constructor
			// defaulted both to ZERO before they were written.
			id = new BigDecimal(@in.readString());
			name = @in.readString();
			wst = (WST) @in.readParcelable(typeof(WST));
			bstId = new BigDecimal(@in.readString());
			// readDouble returns a plain double, so the quantity comes back exactly as written,
			// and -1 stays -1.
			double? ame = @in.readDouble();
			me = ame.HasValue ? ame.Value : -1;
			quickorderSearch = @in.readString();
			// The group ids go through makeId because writeToParcel writes them as null when they
			// are missing.
			quickOrderGrpType = FoodAppUtils.makeId(@in.readString());
			quickOrderGrpId = FoodAppUtils.makeId(@in.readString());
			quickOrderGrpSort = FoodAppUtils.makeId(@in.readString());
			quickOrderGrpName = @in.readString();
			wstDel = @in.readInt();
			bsptInfoValue = @in.readString();
		}

		public override void writeToParcel(Parcel dest, int flags)
		{
			base.writeToParcel(dest, flags);
			dest.writeString(id.toPlainString());
			dest.writeString(name);
			dest.writeParcelable(wst, 0);
			dest.writeString(bstId.toPlainString());
			dest.writeDouble(me);
			dest.writeString(quickorderSearch);
			dest.writeString(quickOrderGrpType == null ? null : quickOrderGrpType.toPlainString());
			dest.writeString(quickOrderGrpId == null ? null : quickOrderGrpId.toPlainString());
			dest.writeString(quickOrderGrpSort == null ? null : quickOrderGrpSort.toPlainString());
			dest.writeString(quickOrderGrpName);
			dest.writeInt(wstDel);
			dest.writeString(bsptInfoValue);
		}

		/// <summary>
		/// Uses id only, matching Equals, so two positions with the same id collide in hashed
		/// collections regardless of quantity.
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
			BSP other = (BSP) obj;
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

		public override string ToString()
		{
			return "BSP [id=" + id + ", name=" + name + ", me=" + me + ", bstId=" + bstId + "]";
		}

		/// <returns> the quantity, -1 when there is none </returns>
		public virtual double? getME()
		{
			// The backing field is a double, so the result is never null; -1 marks a missing
			// quantity.
			return me;
		}

		public virtual void setME(double ame)
		{
			this.me = ame;
		}

		/// <summary>
		/// The position's value: quantity times price, 0 without a quantity.
		/// </summary>
		public virtual double? PosVal
		{
			get
			{
				// For quantity 3 and price 2.5 the result is 7.5. A quantity of -1, or a missing
				// WST and so no PRSE, gives 0.
				double? ame = getME();
				double? aprse = PRSE;
				if (ame == null || ame.Value < 0 || aprse == null)
				{
					return 0.0;
				}
				return ame.Value * aprse.Value;
			}
		}

		public virtual string BSPTInfoValue
		{
			get
			{
				return bsptInfoValue;
			}
			set
			{
				this.bsptInfoValue = value;
			}
		}

		public virtual bool HasBSPTInfoValue
		{
			get
			{
				// False for both null and the empty string.
				return !string.IsNullOrEmpty(bsptInfoValue);
			}
		}

		/// <summary>
		/// The basket quantity of a position is its ME.
		/// </summary>
		public override int Added2BasketME
		{
			get
			{
				double? ame = getME();
				// The quantity is truncated to an int, so 2.7 gives 2; a negative quantity gives
				// -1.
				return (ame == null || ame.Value < 0) ? -1 : (int) ame.Value;
			}
		}

		public override bool IsDeleted
		{
			get
			{
				return wstDel == WST_DELETED;
			}
		}

		public override bool IsUnavailable
		{
			get
			{
				return wstDel == WST_UNAVAILABLE;
			}
		}

		public override string getPrimarySelectionLabel(Context ctx)
		{
			// Uses the position's own name, not the WST's; the secondary label comes from the WST.
			return Name;
		}

		public override string getSecondarySelectionLabel(Context ctx)
		{
			return wst == null ? null : wst.getSecondarySelectionLabel(ctx);
		}

		public override string Name
		{
			get
			{
				return name;
			}
		}

		public override WST WST0
		{
			get
			{
				return wst;
			}
		}

		public override BSP BSP0
		{
			get
			{
				// The position is its own BSP; it never has an EKP.
				return this;
			}
		}

		public override EKP EKP0
		{
			get
			{
				return null;
			}
		}

		public override PRD PRD0
		{
			get
			{
				return wst == null ? null : wst.PRD0;
			}
			set
			{
				// Writes through to the WST's product; without a WST the value is dropped.
				if (wst != null)
				{
					wst.PRD0 = value;
				}
			}
		}

		public override string PrdIdStr
		{
			get
			{
				// This and the remaining article properties read the WST and give null when the
				// position has none.
				return wst == null ? null : wst.PrdIdStr;
			}
		}

		public override double? PRSE
		{
			get
			{
				return wst == null ? null : wst.PRSE;
			}
		}

		public override string WRGCode
		{
			get
			{
				return wst == null ? null : wst.WRGCode;
			}
		}

		public override string PAKE
		{
			get
			{
				return wst == null ? null : wst.PAKE;
			}
		}

		public override string PAKI
		{
			get
			{
				return wst == null ? null : wst.PAKI;
			}
		}

		public override double? PRSE1
		{
			get
			{
				return wst == null ? null : wst.PRSE1;
			}
		}

		public override string PAKE1
		{
			get
			{
				return wst == null ? null : wst.PAKE1;
			}
		}

		public override string PicIdStr
		{
			get
			{
				return wst == null ? null : wst.PicIdStr;
			}
		}

		public override string ErzIdStr
		{
			get
			{
				return wst == null ? null : wst.ErzIdStr;
			}
		}

		public override string LifIdStr
		{
			get
			{
				return wst == null ? null : wst.LifIdStr;
			}
		}

		public override string LIFName
		{
			get
			{
				return wst == null ? null : wst.LIFName;
			}
		}

		public override string BSTNr
		{
			get
			{
				return wst == null ? null : wst.BSTNr;
			}
		}

		public override string Category
		{
			get
			{
				return wst == null ? null : wst.Category;
			}
		}

		public override string Group
		{
			get
			{
				return wst == null ? null : wst.Group;
			}
		}

		public override string PATCode
		{
			get
			{
				return wst == null ? null : wst.PATCode;
			}
		}
	}
}
