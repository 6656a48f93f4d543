/*
 * An ABO holds one product's catalogue fields as strings, plus a state bit field, an age in
 * milliseconds and an ordinal passed to the base class. It is built from query values, from a PRD
 * it then links to, or from a parcel. writeToParcel and the parcel constructor must keep the same
 * field order after the base part. Identity is the product id alone, used by both Equals and
 * GetHashCode. The picture and manufacturer ids fall back to the linked PRD when the ABO has none
 * of its own, and the price, stock and order views are all null.
 */
namespace com.selriro.brarivan.cloud.beans
{
	using BigDecimal = com.selriro.brarivan.j2pcl.math.BigDecimal;

	using Context = android.content.Context;
	using Parcel = android.os.Parcel;
	using Parcelable = android.os.Parcelable;
	using Parcelable_CreatorIf = android.os.Parcelable_CreatorIf;

	using FoodAppUtils = com.selriro.brarivan.cloud.model.FoodAppUtils;

	/// <summary>
	/// A product (PRD) watched for ingredient changes (ABO), or a product found in the catalogue.
	/// State bit 32 (STATE_UNSUBSCRIBED) marks a product that is not watched. The product data
	/// (PRD0) is attached when it was read; it is not written to a parcel.
	/// </summary>
	public class ABO : DefaultArticleBean<ABO>
	{
		/// <summary>
		/// Tested with a bitwise AND, so other bits of state may be set alongside it.
		/// </summary>
		public const int STATE_UNSUBSCRIBED = 32;

		/// <summary>
		/// ParcelHelper finds this public static field by reflection to rebuild an ABO from a
		/// parcel.
		/// </summary>
		public static readonly android.os.Parcelable_Creator<ABO> CREATOR = new Parcelable_CreatorAnonymousInnerClassHelper();

		private class Parcelable_CreatorAnonymousInnerClassHelper : android.os.Parcelable_Creator<ABO>, Parcelable_CreatorIf
		{
			public Parcelable_CreatorAnonymousInnerClassHelper()
			{
			}

			public virtual ABO createFromParcel(Parcel source)
			{
				return new ABO(source);
			}

			/// <summary>
			/// The typed array lets ParcelHelper.createTypedArray return an ABO[] rather than a
			/// Parcelable[].
			/// </summary>
			public virtual ABO[] newArray(int size)
			{
				return new ABO[size];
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
		private readonly string pake;
		private readonly string paki;
		private readonly string pake1;
		private readonly string strPicId;
		private readonly string erzName;
		private readonly string artNr;
		private readonly string pgrName;
		private readonly string pugName;
		private int state;
		public readonly long ageInMillis;
		public readonly string mrkName;
		private readonly string strErzId;
		public readonly BigDecimal wstId;
		/// <summary>
		/// Not written to a parcel, so it is null after a parcel round trip.
		/// </summary>
		private PRD prd;
		private bool notYetChecked;
		private string ean13;

		/// <param name="prdId"> PRDABO_PRD_ID </param>
		/// <param name="pake"> PRDABO_PEH_VEHT </param>
		/// <param name="paki"> PRDABO_PEH_VINF </param>
		/// <param name="pake1"> PRDABO_PEH_EINF </param>
		/// <param name="erzName"> the manufacturer </param>
		/// <param name="artNr"> the manufacturer's article number </param>
		/// <param name="pgrName"> the product group </param>
		/// <param name="pugName"> the product sub group </param>
		/// <param name="mrkName"> the brand </param>
		public ABO(BigDecimal prdId, string name, string pake, string paki, string pake1, BigDecimal picId, string erzName, string artNr, string pgrName, string pugName, BigDecimal state, long ageInMillis, int aordinal, string mrkName, BigDecimal erzId) : base(aordinal)
		{
			// A null id becomes zero, which RemarkOrHeader then reports as true.
			this.id = prdId != null ? prdId : BigDecimal.ZERO;
			this.name = name;
			this.pake = pake;
			this.paki = paki;
			this.pake1 = pake1;
			// A null or zero picture id is kept as null, so PicIdStr falls back to the linked PRD;
			// any other id is kept in its plain string form.
			this.strPicId = picId == null || BigDecimal.ZERO.Equals(picId) ? null : picId.toPlainString();
			this.erzName = erzName;
			this.artNr = artNr;
			this.pgrName = pgrName;
			this.pugName = pugName;
			// A null state is read as 0, which leaves STATE_UNSUBSCRIBED clear.
			this.state = state != null ? state.intValue() : 0;
			this.ageInMillis = ageInMillis;
			this.mrkName = mrkName;
			this.strErzId = erzId == null || BigDecimal.ZERO.Equals(erzId) ? null : erzId.toPlainString();
			// Every ABO built by this constructor has a zero wstId; only the parcel constructor
			// restores another value.
			this.wstId = BigDecimal.ZERO;
			this.prd = null;
			this.notYetChecked = false;
			this.ean13 = null;
		}

		/// <summary>
		/// Only the id, state and age are filled; the ordinal is -1 and the other fields stay null,
		/// so of those only the picture and manufacturer ids can come from the PRD.
		/// </summary>
		public ABO(PRD aprd, int astate, long aageInMillis) : this(FoodAppUtils.makeId(aprd.PrdIdStr), null, null, null, null, null, null, null, null, null, BigDecimal.valueOf(astate), aageInMillis, -1, null, null)
		{
			// Assigning through PRD0 also links the PRD back to this ABO when the PRD has no ABO
			// yet.
			PRD0 = aprd;
		}

		/// <summary>
		/// Reads must follow the order of writeToParcel exactly, after the base class has taken its
		/// own values.
		/// </summary>
		public ABO(Parcel @in) : base(@in)
		{
			// The id was written in plain string form, so it parses back to the same value.
			id = new BigDecimal(@in.readString());
			name = @in.readString();
			pake = @in.readString();
			paki = @in.readString();
			pake1 = @in.readString();
			strPicId = @in.readString();
			erzName = @in.readString();
			artNr = @in.readString();
			pgrName = @in.readString();
			pugName = @in.readString();
			state = @in.readInt();
			ageInMillis = @in.readLong();
			mrkName = @in.readString();
			strErzId = @in.readString();
			wstId = new BigDecimal(@in.readString());
			// The flag travels as a one-element boolean array.
			notYetChecked = @in.createBooleanArray()[0];
			ean13 = @in.readString();
		}

		public override void writeToParcel(Parcel dest, int flags)
		{
			// The base class part goes first, matching the parcel constructor.
			base.writeToParcel(dest, flags);
			dest.writeString(id.toPlainString());
			dest.writeString(name);
			dest.writeString(pake);
			dest.writeString(paki);
			dest.writeString(pake1);
			dest.writeString(strPicId);
			dest.writeString(erzName);
			dest.writeString(artNr);
			dest.writeString(pgrName);
			dest.writeString(pugName);
			dest.writeInt(state);
			dest.writeLong(ageInMillis);
			dest.writeString(mrkName);
			dest.writeString(strErzId);
			dest.writeString(wstId.toPlainString());
			dest.writeBooleanArray(new bool[] {notYetChecked});
			dest.writeString(ean13);
		}

		public override int GetHashCode()
		{
			int result = 1;
			// Only id counts, matching Equals: an ABO and its copy from a parcel are equal
			// whatever their state.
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
			// An exact type match is required, so a subclass instance never equals an ABO with the
			// same id.
			if (this.GetType() != obj.GetType())
			{
				return false;
			}
			ABO other = (ABO) obj;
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
			return "ABO [id=" + id + ", name=" + name + ", state=" + state + ", ageInMillis=" + ageInMillis + "]";
		}

		public virtual int State
		{
			get
			{
				return state;
			}
			set
			{
				this.state = value;
			}
		}

		/// <summary>
		/// True while the product was not yet compared with the watched products of the server.
		/// </summary>
		public virtual bool NotYetChecked
		{
			get
			{
				return notYetChecked;
			}
			set
			{
				this.notYetChecked = value;
			}
		}

		/// <summary>
		/// True when the product is watched.
		/// </summary>
		public virtual bool Subscription
		{
			get
			{
				// A product still waiting for comparison counts as not watched; otherwise bit 32
				// decides. Example: state 33 gives 33 & 32 = 32, so false; state 1 gives true.
				return !notYetChecked && (state & STATE_UNSUBSCRIBED) == 0;
			}
		}

		public virtual string EAN13
		{
			get
			{
				return ean13;
			}
			set
			{
				this.ean13 = value;
			}
		}

		public override ABO ABO0
		{
			get
			{
				return this;
			}
			set
			{
				// an ABO is its own ABO0
			}
		}

		public override PRD PRD0
		{
			get
			{
				return prd;
			}
			set
			{
				prd = value;
				// An existing back link on the PRD is kept, so a PRD stays tied to the first ABO
				// assigned to it.
				if (value != null && value.ABO0 == null)
				{
					value.ABO0 = this;
				}
			}
		}

		public override bool RemarkOrHeader
		{
			get
			{
				// True for a zero id, which the first constructor gives when no product id is
				// passed.
				return BigDecimal.ZERO.Equals(id);
			}
		}

		public override string getPrimarySelectionLabel(Context ctx)
		{
			return name;
		}

		public override string getSecondarySelectionLabel(Context ctx)
		{
			return FoodAppUtils.makeLabel(BSTNr, " | ", LIFName);
		}

		public override string Name
		{
			get
			{
				return name;
			}
		}

		public override string PrdIdStr
		{
			get
			{
				return id.toPlainString();
			}
		}

		public override string PicIdStr
		{
			get
			{
				// The ABO's own picture id wins; the PRD is consulted only when that id is null.
				if (strPicId == null && prd != null)
				{
					return prd.PicIdStr;
				}
				return strPicId;
			}
		}

		public override string ErzIdStr
		{
			get
			{
				if (strErzId == null && prd != null)
				{
					return prd.ErzIdStr;
				}
				return strErzId;
			}
		}

		public override string LIFName
		{
			get
			{
				return erzName;
			}
		}

		public override string BSTNr
		{
			get
			{
				return artNr;
			}
		}

		public override string Group
		{
			get
			{
				return pgrName;
			}
		}

		public override string Category
		{
			get
			{
				return pugName;
			}
		}

		public override string PAKE
		{
			get
			{
				return pake;
			}
		}

		public override string PAKI
		{
			get
			{
				return paki;
			}
		}

		public override string PAKE1
		{
			get
			{
				return pake1;
			}
		}

		/// <summary>
		/// An ABO carries none of these related records, prices or codes, so these members always
		/// answer null.
		/// </summary>
		public override WST WST0
		{
			get
			{
				return null;
			}
		}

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

		public override double? PRSE
		{
			get
			{
				return null;
			}
		}

		public override double? PRSE1
		{
			get
			{
				return null;
			}
		}

		public override string WRGCode
		{
			get
			{
				return null;
			}
		}

		public override string LifIdStr
		{
			get
			{
				return null;
			}
		}

		public override string PATCode
		{
			get
			{
				return null;
			}
		}
	}
}
