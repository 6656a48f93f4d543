/*
 * Carries one report request in one of two shapes. One shape holds the choice lists, the chosen
 * item of each kind, host, session and report names. The other holds only the chosen positions as
 * integers, plus a bat id and a report selector. The first constructor fills the lists and chosen
 * objects, leaves selectedIndexes empty, sets bat_id to I_BAT_ORDER and sets reportSelector to -1.
 * The second constructor leaves every object field null. writeToParcel and the Parcel constructor
 * handle all fields in one fixed order, and equality and hashing use only the id.
 */
namespace com.selriro.brarivan.cloud.beans
{
	using Parcel = android.os.Parcel;
	using Parcelable = android.os.Parcelable;
	using android.os;
	using Parcelable_CreatorIf = android.os.Parcelable_CreatorIf;
	using BigDecimal = com.selriro.brarivan.j2pcl.math.BigDecimal;

	public class ReportQUERY : DefaultDataBean<ReportQUERY>
	{

		public readonly BigDecimal id;

		public readonly ReportRANGE[] ranges;
		public readonly ReportPERIOD[] periods;
		public readonly EKG[] ekgs;
		public readonly EKF[] ekfs;
		public readonly LIF[] ells;
		public readonly LKD[] lkds;
		public readonly WGR[] wgrs;
		public readonly WUG[] wugs;

		public readonly ReportRANGE selrange;
		public readonly ReportPERIOD selperiod;
		public readonly EKG selekg;
		public readonly EKF selekf;
		public readonly LIF selell;
		public readonly LKD sellkd;
		public readonly WGR selwgr;
		public readonly WUG selwug;

		public readonly string host;
		public readonly string sessionid;

		/// <summary>
		/// Filled by the index constructor in the order range, period, EKG, EKF, LIF, LKD, WGR,
		/// WUG; the list constructor leaves it empty, not null.
		/// </summary>
		public readonly int[] selectedIndexes;

		public readonly int bat_id;

		public readonly string[] reportNames;
		public readonly int reportSelector;

		public const int I_BAT_ORDER = 19;
		/// <summary>
		/// Derived from I_BAT_ORDER: 19 + 3 gives 22.
		/// </summary>
		public const int I_BAT_WEK = I_BAT_ORDER + 3;

		public ReportQUERY(BigDecimal id, string ahost, string asessionid, ReportRANGE[] aranges, ReportPERIOD[] aperiods, EKG[] aekgs, EKF[] aekfs, LIF[] alifs, LKD[] alkds, WGR[] awgrs, WUG[] awugs, ReportRANGE aselrange, ReportPERIOD aselperiod, EKG aselekg, EKF aselekf, LIF asellif, LKD asellkd, WGR aselwgr, WUG aselwug, string[] reportnames)
		{
			this.id = id != null ? id : BigDecimal.ZERO;

			this.host = ahost;
			this.sessionid = asessionid;

			this.ranges = aranges;
			this.periods = aperiods;
			this.ekgs = aekgs;
			this.ekfs = aekfs;
			this.ells = alifs;
			this.lkds = alkds;
			this.wgrs = awgrs;
			this.wugs = awugs;

			this.selrange = aselrange;
			this.selperiod = aselperiod;
			this.selekg = aselekg;
			this.selekf = aselekf;
			this.selell = asellif;
			this.sellkd = asellkd;
			this.selwgr = aselwgr;
			this.selwug = aselwug;

			// Empty rather than null, so code reading selectedIndexes from this shape can take its
			// length without a null check.
			this.selectedIndexes = new int[0];
			this.bat_id = I_BAT_ORDER;

			// A null reportnames becomes an empty array, so neither constructor leaves reportNames
			// null.
			this.reportNames = reportnames != null ? reportnames : new string[0];
			// Fixed at -1 here; only the index constructor takes the selector from an argument.
			this.reportSelector = -1;
		}

		public ReportQUERY(BigDecimal id, int aselrange, int aselperiod, int aselekg, int aselekf, int asellif, int asellkd, int aselwgr, int aselwug, int abatid, int areportSelector)
		{

			this.id = id != null ? id : BigDecimal.ZERO;

			this.host = null;
			this.sessionid = null;

			this.ranges = null;
			this.periods = null;
			this.ekgs = null;
			this.ekfs = null;
			this.ells = null;
			this.lkds = null;
			this.wgrs = null;
			this.wugs = null;

			this.selrange = null;
			this.selperiod = null;
			this.selekg = null;
			this.selekf = null;
			this.selell = null;
			this.sellkd = null;
			this.selwgr = null;
			this.selwug = null;

			// For example, arguments 2, 0, 1, 0, 0, 0, 3, 0 give selectedIndexes[0] = 2 for the
			// range, [2] = 1 for the EKG and [6] = 3 for the WGR.
			this.selectedIndexes = new int[]{aselrange, aselperiod, aselekg, aselekf, asellif, asellkd, aselwgr, aselwug};
			this.bat_id = abatid;

			this.reportNames = new string[0];
			this.reportSelector = areportSelector;
		}

		/// <summary>
		/// Reads every field back in exactly the order writeToParcel writes it; swapping any two
		/// reads in either method shifts all values that follow.
		/// </summary>
		public ReportQUERY(Parcel @in) : base(@in)
		{
			id = new BigDecimal(@in.readString());

			host = @in.readString();
			sessionid = @in.readString();

			// Android's Parcel writes a null typed array as length -1, and createTypedArray turns
			// that back into null, so the null lists of the index shape stay null after a round
			// trip.
			ranges = (ReportRANGE[]) @in.createTypedArray(ReportRANGE.CREATOR);
			periods = (ReportPERIOD[]) @in.createTypedArray(ReportPERIOD.CREATOR);
			ekgs = (EKG[]) @in.createTypedArray(EKG.CREATOR);
			ekfs = (EKF[]) @in.createTypedArray(EKF.CREATOR);
			ells = (LIF[]) @in.createTypedArray(LIF.CREATOR);
			lkds = (LKD[]) @in.createTypedArray(LKD.CREATOR);
			wgrs = (WGR[]) @in.createTypedArray(WGR.CREATOR);
			wugs = (WUG[]) @in.createTypedArray(WUG.CREATOR);

			// readParcelable returns null where writeToParcel wrote a null selection, as happens
			// for the index shape.
			selrange = (ReportRANGE) @in.readParcelable(typeof(ReportRANGE));
			selperiod = (ReportPERIOD) @in.readParcelable(typeof(ReportPERIOD));
			selekg = (EKG) @in.readParcelable(typeof(EKG));
			selekf = (EKF) @in.readParcelable(typeof(EKF));
			selell = (LIF) @in.readParcelable(typeof(LIF));
			sellkd = (LKD) @in.readParcelable(typeof(LKD));
			selwgr = (WGR) @in.readParcelable(typeof(WGR));
			selwug = (WUG) @in.readParcelable(typeof(WUG));

			selectedIndexes = @in.createIntegerArray();

			bat_id = @in.readInt();

			this.reportNames = @in.createStringArray();
			this.reportSelector = @in.readInt();
		}

		public override void writeToParcel(Parcel dest, int flags)
		{
			base.writeToParcel(dest, flags);
			dest.writeString(id.toPlainString());

			dest.writeString(host);
			dest.writeString(sessionid);

			// Each list is written with its element type's writeToParcel; the matching read passes
			// that same type's CREATOR.
			dest.writeTypedArray(ranges, 0);
			dest.writeTypedArray(periods, 0);
			dest.writeTypedArray(ekgs, 0);
			dest.writeTypedArray(ekfs, 0);
			dest.writeTypedArray(ells, 0);
			dest.writeTypedArray(lkds, 0);
			dest.writeTypedArray(wgrs, 0);
			dest.writeTypedArray(wugs, 0);

			dest.writeParcelable(selrange, 0);
			dest.writeParcelable(selperiod, 0);
			dest.writeParcelable(selekg, 0);
			dest.writeParcelable(selekf, 0);
			dest.writeParcelable(selell, 0);
			dest.writeParcelable(sellkd, 0);
			dest.writeParcelable(selwgr, 0);
			dest.writeParcelable(selwug, 0);

			// The positions and bat_id follow the eight selections, and the names and selector
			// come last, matching the constructor's reads.
			dest.writeIntegerArray(selectedIndexes);
			dest.writeInt(bat_id);

			dest.writeStringArray(reportNames);
			dest.writeInt(reportSelector);
		}

		public override int GetHashCode()
		{
			const int prime = 31;
			int result = 1;
			// Because both constructors replace a null id with ZERO, the hash works out to 31 +
			// id.GetHashCode().
			result = prime * result + (id == null ? 0 : id.GetHashCode());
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
			// Lists, selections, indexes, host and session are ignored, so two queries with the
			// same id are equal whatever else they carry.
			ReportQUERY other = (ReportQUERY) obj;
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


		public static readonly Parcelable_Creator<ReportQUERY> CREATOR = new Parcelable_CreatorAnonymousInnerClassHelper();

		private class Parcelable_CreatorAnonymousInnerClassHelper : Parcelable_Creator<ReportQUERY>, Parcelable_CreatorIf
		{
			public Parcelable_CreatorAnonymousInnerClassHelper()
			{
			}

			public virtual ReportQUERY createFromParcel(Parcel source)
			{
				return new ReportQUERY(source);
			}

			public virtual ReportQUERY[] newArray(int size)
			{
				return new ReportQUERY[size];
			}

			public virtual Parcelable createFromParcel0(Parcel source)
			{
				// The non-generic forwarders serve callers that know only Parcelable_CreatorIf.
				return createFromParcel(source);
			}

			public virtual Parcelable[] newArray0(int size)
			{
				return newArray(size);
			}
		}
	}

}
