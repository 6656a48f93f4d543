/*
 * Holds one storage position as loaded from the server and passes it between Android components
 * through a parcel. The value constructor normalises raw values: null ids become zero, a non-zero
 * remark value becomes true, a missing quantity becomes -1 and a missing article flag becomes 0.
 * The parcel constructor reads the fields in exactly the order writeToParcel writes them, after
 * the base class's part. The storage place and bin names are carried with the position, and
 * article data is read through the WST, giving null when there is none.
 */
namespace com.selriro.brarivan.cloud.beans
{
	using BigDecimal = com.selriro.brarivan.j2pcl.math.BigDecimal;

	using Context = android.content.Context;
	using Parcel = android.os.Parcel;
	using Parcelable = android.os.Parcelable;
	using Parcelable_CreatorIf = android.os.Parcelable_CreatorIf;

	/// <summary>
	/// A storage position (LGP): the article (WST) kept at a storage place (LGO), bin (LGB) and
	/// shelf (LGS), with the stored quantity (PosME, -1 when none). A position with the remark
	/// flag (LGP_POS_0RM non-zero) is a header row whose text is the name. The article flag
	/// LGP_WSTDELFLAG is 1 for a deleted and 2 for an unavailable article. The article data is
	/// the WST's.
	/// </summary>
	public class LGP : DefaultArticleBean<LGP>
	{
		/// <summary>
		/// Android uses this to rebuild positions from a parcel; createFromParcel0 and newArray0
		/// only forward to the typed methods.
		/// </summary>
		public static readonly android.os.Parcelable_Creator<LGP> CREATOR = new Parcelable_CreatorAnonymousInnerClassHelper();

		private class Parcelable_CreatorAnonymousInnerClassHelper : android.os.Parcelable_Creator<LGP>, Parcelable_CreatorIf
		{
			public Parcelable_CreatorAnonymousInnerClassHelper()
			{
			}

			public virtual LGP createFromParcel(Parcel source)
			{
				return new LGP(source);
			}

			public virtual LGP[] newArray(int size)
			{
				return new LGP[size];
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
		public readonly bool remark;
		public readonly WST wst;
		/// <summary>
		/// Ids of the bin, place and shelf; zero when the server sent none.
		/// </summary>
		public readonly BigDecimal lgbId;
		public readonly BigDecimal lgoId;
		public readonly BigDecimal lgsId;
		/// <summary>
		/// Names of the storage place and bin as delivered with the row; they are parcelled but
		/// play no part in equality.
		/// </summary>
		public readonly string lgoname;
		public readonly string lgbname;
		/// <summary>
		/// Stored quantity as a whole number; -1 means none, which lets it stay a plain int in the
		/// parcel.
		/// </summary>
		private int posME;
		private readonly int wstDel;

		/// <summary>
		/// Example: posME 4 gives 4 and null gives -1, and remark 0 gives false. A null lgoId
		/// becomes zero, so writeToParcel can call toPlainString on it.
		/// </summary>
		public LGP(BigDecimal id, string name, BigDecimal remark, WST wst, BigDecimal lgbId, BigDecimal lgoId, BigDecimal lgsId, string lgoname, string lgbname, BigDecimal posME, int aordinal, BigDecimal wstDel) : base(aordinal)
		{
			this.id = id != null ? id : BigDecimal.ZERO;
			this.name = name;
			this.remark = remark != null && !BigDecimal.ZERO.Equals(remark);
			this.wst = wst;
			this.lgbId = lgbId != null ? lgbId : BigDecimal.ZERO;
			this.lgoId = lgoId != null ? lgoId : BigDecimal.ZERO;
			this.lgsId = lgsId != null ? lgsId : BigDecimal.ZERO;
			this.lgoname = lgoname;
			this.lgbname = lgbname;
			this.posME = posME != null ? posME.intValue() : -1;
			this.wstDel = wstDel != null ? wstDel.intValue() : 0;
		}

		/// <summary>
		/// Reads exactly the fields, in exactly the order, that writeToParcel writes after the base
		/// part. Changing one side without the other shifts every later field.
		/// </summary>
		public LGP(Parcel @in) : base(@in)
		{
			id = new BigDecimal(@in.readString());
			name = @in.readString();
			remark = @in.createBooleanArray()[0];
			wst = (WST) @in.readParcelable(typeof(WST));
			lgbId = new BigDecimal(@in.readString());
			lgoId = new BigDecimal(@in.readString());
			lgsId = new BigDecimal(@in.readString());
			lgoname = @in.readString();
			lgbname = @in.readString();
			posME = @in.readInt();
			wstDel = @in.readInt();
		}

		public override void writeToParcel(Parcel dest, int flags)
		{
			base.writeToParcel(dest, flags);
			dest.writeString(id.toPlainString());
			dest.writeString(name);
			dest.writeBooleanArray(new bool[] {remark});
			dest.writeParcelable(wst, 0);
			dest.writeString(lgbId.toPlainString());
			dest.writeString(lgoId.toPlainString());
			dest.writeString(lgsId.toPlainString());
			dest.writeString(lgoname);
			dest.writeString(lgbname);
			dest.writeInt(posME);
			dest.writeInt(wstDel);
		}

		public override int GetHashCode()
		{
			int result = 1;
			result = 31 * result + ((id == null) ? 0 : id.GetHashCode());
			return result;
		}

		/// <summary>
		/// Positions are equal when they have the same concrete type and id, whatever their bin,
		/// place, shelf or quantity. Positions built with a null id all get id zero and so are
		/// equal.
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
			LGP other = (LGP) obj;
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
			return "LGP [id=" + id + ", name=" + name + ", lgoId=" + lgoId + ", lgbId=" + lgbId + ", lgsId=" + lgsId + ", posME=" + posME + "]";
		}

		/// <summary>
		/// Unlike EKP, the setter stores the int as given, so setting -1 puts the position back to
		/// no quantity.
		/// </summary>
		public override int PosME
		{
			get
			{
				return posME;
			}
			set
			{
				this.posME = value;
			}
		}

		public override bool RemarkOrHeader
		{
			get
			{
				return remark;
			}
		}

		public override bool IsDeleted
		{
			get
			{
				return wstDel == BSP.WST_DELETED;
			}
		}

		public override bool IsUnavailable
		{
			get
			{
				return wstDel == BSP.WST_UNAVAILABLE;
			}
		}

		public override LGP LGP0
		{
			get
			{
				return this;
			}
		}

		public override string getPrimarySelectionLabel(Context ctx)
		{
			return Name;
		}

		public override string getSecondarySelectionLabel(Context ctx)
		{
			// The second label line is the article's; it is null for a position without a WST.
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

		/// <summary>
		/// A storage position is not a purchase list position or a BSP, so EKP0 and BSP0 are null
		/// while LGP0 is the position itself.
		/// </summary>
		public override EKP EKP0
		{
			get
			{
				return null;
			}
		}

		public override BSP BSP0
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Reads and writes the WST's product. The setter changes that WST object itself, and
		/// without a WST the value is dropped.
		/// </summary>
		public override PRD PRD0
		{
			get
			{
				return wst == null ? null : wst.PRD0;
			}
			set
			{
				if (wst != null)
				{
					wst.PRD0 = value;
				}
			}
		}

		/// <summary>
		/// This and the following article properties all delegate to the WST and give null when
		/// there is none.
		/// </summary>
		public override string PrdIdStr
		{
			get
			{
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
