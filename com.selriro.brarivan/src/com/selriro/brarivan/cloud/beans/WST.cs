/*
 * Article bean for a single item: holds ids, names, prices, pack data and descriptive texts, and
 * links to related PRD, PLB, LIF and ESP beans that can be attached later. The constructor
 * normalises raw BigDecimal input: null ids become ZERO, prices and amounts become doubles rounded
 * to fixed scales, and a second price is derived from price, amount and pack units. It is written
 * to and rebuilt from an Android Parcel field by field, in one fixed order shared by both
 * directions; the EKS list is not parcelled. Identity rests on the id alone.
 */
using com.selriro.brarivan.j2pcl.math;
using com.selriro.brarivan.j2pcl.util;
using com.selriro.brarivan.cloud.model;

namespace com.selriro.brarivan.cloud.beans
{

	public class WST : DefaultArticleBean<WST>
	{
		public readonly BigDecimal id;
		public readonly string name;
		public readonly string lifname;
		public readonly string bstnr;
		public readonly double? prse;
		public readonly double? prse1;
		public readonly string wrgcode;
		public readonly string pake;
		public readonly string paki;
		public readonly string pake1;
		public readonly double? anz;
		public readonly string strPicId;
		public readonly string strPrdId;
		public readonly BigDecimal vlsId;
		public readonly BigDecimal vstId;
		public readonly BigDecimal lifId;
		public readonly BigDecimal wrgId;
		public readonly string lstName;
		public readonly string wgrName;
		private PRD prdx;
		private PLB plb;
		private LIF lif;
		private ESP esp;
		public readonly string brand;
		public readonly string ean;
		public readonly string info;
		public readonly string info2;
		public readonly string infoLogistic;
		public readonly string infoTime;
		public readonly BigDecimal wetBits;
		public readonly double? inh_netto;
		public readonly double? inh_brutto;
		public readonly string wugName;
		public readonly string patCode;
		public readonly string gehCode;
		public readonly string bls;
		private J2CList<EKS> eksList;

		/// <summary>
		/// Null yields 0.0, so every value built here has a value; otherwise the number is rounded
		/// to scale decimals with the given rounding mode and converted to double.
		/// </summary>
		private static double? makeDouble(BigDecimal aprse, int scale, int mode)
		{
			if (aprse == null)
			{
				return 0.0;
			}
			return aprse.setScale(scale, mode).doubleValue();
		}

		private static double? makePrse1(BigDecimal prse1, double prse, double anz, string wrg, string pake, string pake1)
		{
			double? r = makePrse12(prse1, prse, anz, wrg, pake1);
			// When both pack units are equal, the second price is forced to 0.0, whatever
			// makePrse12 computed.
			if (pake != null && pake1 != null && pake.Equals(pake1))
			{
				return 0.0;
			}
			return r;
		}

	  private static double? makePrse12(BigDecimal prse1, double? prse, double? anz, string wrg, string pake1)
	  {
		// Without a currency code or a second pack unit there is no second price.
		if (string.IsNullOrEmpty(wrg))
		{
		  return 0.0;
		}
		if (string.IsNullOrEmpty(pake1))
		{
		  return 0.0;
		}
		// Example: prse 12.0 and anz 5 give 12.0 / 5 = 2.4, rounded to 3 decimals; a zero price or
		// amount falls back to the supplied prse1.
		if (prse != null && prse.Value > 0.0 && anz != null && anz.Value > 0)
		{
		  double? r2 = prse.Value / anz.Value;
		  return makeDouble(BigDecimal.valueOf(r2.Value), 3, 0);
		}
		double? r1 = makeDouble(prse1, 3, 0);
		// r1 is never null because makeDouble returns 0.0 for null, so only its sign decides.
		if (r1 != null && r1.Value > 0.0)
		{
		  return r1;
		}
		return 0.0;
	  }

		/// <summary>
		/// Shorter form that passes null for brand and every later argument; the main constructor
		/// turns these into null, ZERO or 0.0.
		/// </summary>
		public WST(BigDecimal id, string name, string lifname, string bstnr, BigDecimal prse, BigDecimal prse1, string wrgcode, string pake, string paki, string pake1, BigDecimal anz, BigDecimal picid, BigDecimal prdid, BigDecimal vlsId, BigDecimal vstId, BigDecimal lifId, BigDecimal wrgId, string lstName, string wgrName, LIF alif, int aordinal) : this(id, name, lifname, bstnr, prse, prse1, wrgcode, pake, paki, pake1, anz, picid, prdid, vlsId, vstId, lifId, wrgId, lstName, wgrName, alif, aordinal, null, null, null, null, null, null, null, null, null, null, null, null, null)
		{
		}

	  public WST(BigDecimal id, string name, string lifname, string bstnr, BigDecimal prse, BigDecimal prse1, string wrgcode, string pake, string paki, string pake1, BigDecimal anz, BigDecimal picid, BigDecimal prdid, BigDecimal vlsId, BigDecimal vstId, BigDecimal lifId, BigDecimal wrgId, string lstName, string wgrName, LIF alif, int aordinal, string brand, string ean, string info, string info2, string infoLogistic, string infoTime, BigDecimal wetBits, BigDecimal inh_netto, BigDecimal inh_brutto, string wugName, string patCode, string gehCode, string bls) : base(aordinal)
	  {
		this.id = id != null ? id: BigDecimal.ZERO;
		this.name = name;
		this.lifname = lifname;
		this.bstnr = bstnr;
		this.prse = makeDouble(prse, 3, 0);
		// EUR is shown as the euro sign; other codes are kept as given.
		this.wrgcode = "EUR".Equals(wrgcode) ? "€" : wrgcode;
		this.pake = pake;
		this.paki = paki;
		this.pake1 = pake1;
		// The amount is rounded to a whole number.
		this.anz = makeDouble(anz, 0, 0);
		// Must run after prse, anz, wrgcode, pake and pake1 are set, because it reads them from
		// this instance.
		this.prse1 = makePrse1(prse1, this.prse.Value, this.anz.Value, this.wrgcode, this.pake, this.pake1);
		  // Null or zero picture and product ids become null strings, meaning none.
		  this.strPicId = picid == null || BigDecimal.ZERO.Equals(picid) ? null : ConvertX.ToString(picid);
		  this.strPrdId = prdid == null || BigDecimal.ZERO.Equals(prdid) ? null : ConvertX.ToString(prdid);
		// Ids default to ZERO so writeToParcel can call toPlainString on them.
		this.vlsId = vlsId == null ? BigDecimal.ZERO : vlsId;
		this.vstId = vstId == null ? BigDecimal.ZERO : vstId;
		this.lifId = lifId == null ? BigDecimal.ZERO : lifId;
		this.wrgId = wrgId == null ? BigDecimal.ZERO : wrgId;
		this.lstName = lstName;
		this.wgrName = wgrName;

		// Related beans start unset except the LIF, which comes from the constructor argument.
		prdx = null;
		plb = null;
		lif = alif;
		esp = null;

		this.brand = brand;
		this.ean = ean;
		this.info = info;
		this.info2 = info2;
		this.infoLogistic = infoLogistic;
		this.infoTime = infoTime;
		this.wetBits = wetBits != null ? wetBits: BigDecimal.ZERO;
		// Net and gross contents keep 5 decimals.
		this.inh_netto = makeDouble(inh_netto, 5, 0);
		this.inh_brutto = makeDouble(inh_brutto, 5, 0);
		this.wugName = wugName;
		this.patCode = patCode;
		this.gehCode = gehCode;
		this.bls = bls;
	  }

	  /// <summary>
	  /// Reads in exactly the order writeToParcel writes, so any change to one side must be
	  /// mirrored in the other; doubles that were missing come back as 0.0.
	  /// </summary>
	  public WST(android.os.Parcel _in) : base(_in)
	  {
		id = new BigDecimal(_in.readString());
		name = _in.readString();
		lifname = _in.readString();
		bstnr = _in.readString();
		prse = _in.readDouble();
		prse1 = _in.readDouble();
		wrgcode = _in.readString();
		pake = _in.readString();
		paki = _in.readString();
		pake1 = _in.readString();
		anz = _in.readDouble();
		strPicId = _in.readString();
		strPrdId = _in.readString();
		vlsId = new BigDecimal(_in.readString());
		vstId = new BigDecimal(_in.readString());
		lifId = new BigDecimal(_in.readString());
		wrgId = new BigDecimal(_in.readString());
		lstName = _in.readString();
		wgrName = _in.readString();
		prdx = (PRD) _in.readParcelable(typeof(PRD));
		plb = (PLB) _in.readParcelable(typeof(PLB));
		lif = (LIF) _in.readParcelable(typeof(LIF));
		esp = (ESP) _in.readParcelable(typeof(ESP));
		brand = _in.readString();
		ean = _in.readString();
		info = _in.readString();
		info2 = _in.readString();
		infoLogistic = _in.readString();
		infoTime = _in.readString();
		wetBits = new BigDecimal(_in.readString());
		inh_netto = _in.readDouble();
		inh_brutto = _in.readDouble();
		wugName = _in.readString();
		patCode = _in.readString();
		gehCode = _in.readString();
		bls = _in.readString();
	  }

	  public override void writeToParcel(android.os.Parcel dest, int flags)
	  {
		base.writeToParcel(dest, flags);
		dest.writeString(id.toPlainString());
		dest.writeString(name);
		dest.writeString(lifname);
		dest.writeString(bstnr);
		// Missing doubles are written as 0.0, since a Parcel double has no null.
		dest.writeDouble(prse.HasValue ? prse.Value : 0.0);
		dest.writeDouble(prse1.HasValue ? prse1.Value : 0.0);
		dest.writeString(wrgcode);
		dest.writeString(pake);
		dest.writeString(paki);
		dest.writeString(pake1);
		dest.writeDouble(anz.HasValue ? anz.Value : 0.0);
		dest.writeString(strPicId);
		dest.writeString(strPrdId);
		dest.writeString(vlsId.toPlainString());
		dest.writeString(vstId.toPlainString());
		dest.writeString(lifId.toPlainString());
		dest.writeString(wrgId.toPlainString());
		dest.writeString(lstName);
		dest.writeString(wgrName);
		dest.writeParcelable(prdx, 0);
		dest.writeParcelable(plb, 0);
		dest.writeParcelable(lif, 0);
		dest.writeParcelable(esp, 0);
		dest.writeString(brand);
		dest.writeString(ean);
		dest.writeString(info);
		dest.writeString(info2);
		dest.writeString(infoLogistic);
		dest.writeString(infoTime);
		dest.writeString(wetBits.toPlainString());
		dest.writeDouble(inh_netto.HasValue ? inh_netto.Value : 0.0);
		dest.writeDouble(inh_brutto.HasValue ? inh_brutto.Value : 0.0);
		dest.writeString(wugName);
		dest.writeString(patCode);
		dest.writeString(gehCode);
		dest.writeString(bls);
	  }

	  public override string ToString()
	  {
		// Lists only the core fields; the later descriptive ones are left out.
		return "WST [id=" + id + ", name=" + name + ", lifname=" + lifname + ", bstnr=" + bstnr + ", prse=" + prse + ", prse1=" + prse1 + ", wrgcode=" + wrgcode + ", pake=" + pake + ", paki=" + paki + ", pake1=" + pake1 + ", anz=" + anz + ", strPicId=" + strPicId + ", strPrdId=" + strPrdId + "]";
	  }

	  public override PRD PRD0
	  {
		  get
		  {
			return prdx;
		  }
		  set
		  {
			prdx = value;
			// A PRD without an ABO0 inherits this bean's ABO0 so both refer to the same one.
			if (value != null && value.ABO0 == null)
			{
				value.ABO0 = ABO0;
			}
		  }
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
			return strPrdId;
		  }
	  }

	  public override double? PRSE
	  {
		  get
		  {
			return prse;
		  }
	  }

	  public override string WRGCode
	  {
		  get
		  {
			return wrgcode;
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

	  public override double? PRSE1
	  {
		  get
		  {
			return prse1;
		  }
	  }

	  public override string PAKE1
	  {
		  get
		  {
			return pake1;
		  }
	  }

	  public override string PicIdStr
	  {
		  get
		  {
			// Without its own picture id the bean falls back to the attached PRD's.
			if (strPicId == null && prdx != null)
			{
				return prdx.PicIdStr;
			}
			return strPicId;
		  }
	  }

	  public override string LIFName
	  {
		  get
		  {
			return lifname;
		  }
	  }

	  public override string BSTNr
	  {
		  get
		  {
			return bstnr;
		  }
	  }

	  public override string Category
	  {
		  get
		  {
			return lstName;
		  }
	  }

	  public override string Group
	  {
		  get
		  {
			return wgrName;
		  }
	  }

	  /// <summary>
	  /// Hash and Equals use only id; two beans with the same id compare equal even if other fields
	  /// differ.
	  /// </summary>
	  public override int GetHashCode()
	  {
		int result = 1;
		result = 31 * result + (id == null ? 0 : id.GetHashCode());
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
		if (GetType() != obj.GetType())
		{
		  return false;
		}
		WST other = (WST) obj;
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

	  public virtual PLB PLB
	  {
		  get
		  {
			return plb;
		  }
		  set
		  {
			plb = value;
		  }
	  }

	  /// <summary>
	  /// The bean is its own WST.
	  /// </summary>
	  public override WST WST0 {get {return this;}}

	  public virtual LIF LIF
	  {
		  get
		  {
			return lif;
		  }
		  set
		  {
			this.lif = value;
		  }
	  }


	  public virtual ESP ESP
	  {
		  get
		  {
			return esp;
		  }
		  set
		  {
			this.esp = value;
		  }
	  }


	  public virtual J2CList<EKS> EKSList
	  {
		  get
		  {
			return eksList;
		  }
		  set
		  {
			this.eksList = value;
		  }
	  }

	  /// <summary>
	  /// This bean has no EKP or BSP, so both properties return null.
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

	  public override string getSecondarySelectionLabel(android.content.Context ctx)
	  {
		// Joins Group and Category first, then prefixes BSTNr, giving BSTNr | Group | Category,
		// each join done by makeLabel.
		string s1 = FoodAppUtils.makeLabel(Group, " | ", Category);
		return FoodAppUtils.makeLabel(BSTNr, " | ", s1);
	  }

	  public override string getPrimarySelectionLabel(android.content.Context ctx)
	  {
		return name;
	  }

	  public override string PATCode
	  {
		  get
		  {
			return patCode;
		  }
	  }

	  public override string ErzIdStr
	  {
		  get
		  {
			// Prefers the attached PRD, then ABO0; null when neither is set.
			if (PRD0 == null)
			{
				if (ABO0 == null)
				{
					return null;
				}
				return ABO0.ErzIdStr;
			}
			return PRD0.ErzIdStr;
		  }
	  }

	  public override string LifIdStr
	  {
		  get
		  {
			return lifId.toPlainString();
		  }
	  }

	  public override bool IsExcel
	  {
		  get
		  {
			// True when RemarkOrHeader is false and id is ZERO, which includes any bean built with
			// a null id.
			return !RemarkOrHeader && BigDecimal.ZERO.Equals(id);
		  }
	  }

	  public static readonly android.os.Parcelable_Creator<WST> CREATOR = new ParcelableCreator();

	  private class ParcelableCreator : android.os.Parcelable_Creator<WST>, android.os.Parcelable_CreatorIf
	  {
		public virtual WST createFromParcel(android.os.Parcel source)
		{
		  return new WST(source);
		}

		public virtual WST[] newArray(int size)
		{
		  return new WST[size];
		}

		public virtual android.os.Parcelable createFromParcel0(android.os.Parcel source)
		{
		  return createFromParcel(source);
		}

		public virtual android.os.Parcelable[] newArray0(int size)
		{
		  return newArray(size);
		}
	  }
	}
}
