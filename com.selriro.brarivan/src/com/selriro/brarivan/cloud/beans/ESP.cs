/*
 * Holds one ESP record with an id, soll and ist values, reference ids and a limit code, and
 * computes deviations of a given ist value against its soll. The main constructor normalises its
 * input: null ids become zero, soll and ist are rounded to three decimals and each falls back to
 * the other when zero, and a null limit code becomes -1. The Parcel constructor and writeToParcel
 * move the fields in one shared order, including esaPrz, which only the ESAPrz setter or a Parcel
 * sets. Equality and hashing use the id alone.
 */
using com.selriro.brarivan.j2pcl.math;

namespace com.selriro.brarivan.cloud.beans
{

	using Parcel = android.os.Parcel;
	using android.os;
	using Parcelable_CreatorIf = android.os.Parcelable_CreatorIf;

	public class ESP : DefaultDataBean<ESP>
	{

		public static readonly android.os.Parcelable_Creator<ESP> CREATOR = new Parcelable_CreatorAnonymousInnerClassHelper();

		private class Parcelable_CreatorAnonymousInnerClassHelper : android.os.Parcelable_Creator<ESP>, android.os.Parcelable_CreatorIf
		{
			public Parcelable_CreatorAnonymousInnerClassHelper()
			{
			}

			public virtual ESP createFromParcel(Parcel source)
			{
				return new ESP(source);
			}

			public virtual ESP[] newArray(int size)
			{
				return new ESP[size];
			}
			public virtual android.os.Parcelable createFromParcel0(Parcel source)
			{
					return createFromParcel(source);
			}
			public virtual android.os.Parcelable[] newArray0(int size)
			{
					return newArray(size);
			}
		}

		public readonly BigDecimal id;
		public readonly double? espsoll;
		public readonly string lfkNr;
		public readonly string bstNr;
		public readonly BigDecimal wstId;
		private readonly int esaAC;
		private double? esaPrz = 0.0;
		public readonly BigDecimal eksId;
		public readonly BigDecimal vlsId;
		public readonly double? espist;

		/// <summary>
		/// A null value gives 0.0; otherwise it is scaled to the given number of decimals with the
		/// given mode before conversion to double.
		/// </summary>
		private static double? makeDouble(BigDecimal avalue, int scale, int mode)
		{
			return avalue == null ? 0.0 : avalue.setScale(scale, mode).doubleValue();
		}

		public ESP(BigDecimal id, BigDecimal prsesoll, string lfkNr, string bstNr, BigDecimal wstId, BigDecimal esaAC, BigDecimal eksId, BigDecimal vlsId, BigDecimal prseist)
		{
			double? prsesollX = makeDouble(prsesoll, 3, 0);
			double? prseistX = makeDouble(prseist, 3, 0);

			this.id = id != null ? id : BigDecimal.ZERO;
			// Each value falls back to the other when it rounds to 0.0. Example: a null soll with
			// an ist of 2.5 gives espsoll = espist = 2.5.
			this.espsoll = prsesollX != 0.0 ? prsesollX : prseistX;
			this.lfkNr = lfkNr;
			this.bstNr = bstNr;
			this.wstId = wstId != null ? wstId : BigDecimal.ZERO;
			// -1 matches none of the codes tested by AboveLimit, BelowLimit or InLimit.
			this.esaAC = esaAC != null ? esaAC.intValue() : -1;
			this.eksId = eksId != null ? eksId : BigDecimal.ZERO;
			this.vlsId = vlsId != null ? vlsId : BigDecimal.ZERO;
			this.espist = prseistX != 0.0 ? prseistX : prsesollX;
		}

		/// <summary>
		/// Field order must match writeToParcel exactly.
		/// </summary>
		public ESP(Parcel @in) : base(@in)
		{
			id = new BigDecimal(@in.readString());
			espsoll = @in.readDouble();
			lfkNr = @in.readString();
			bstNr = @in.readString();
			wstId = new BigDecimal(@in.readString());
			esaAC = @in.readInt();
			esaPrz = @in.readDouble();
			eksId = new BigDecimal(@in.readString());
			vlsId = new BigDecimal(@in.readString());
			espist = @in.readDouble();
		}

		public override void writeToParcel(Parcel dest, int flags)
		{
			base.writeToParcel(dest, flags);
			dest.writeString(id.toPlainString());
			dest.writeDouble(espsoll);
			dest.writeString(lfkNr);
			dest.writeString(bstNr);
			dest.writeString(wstId.toPlainString());
			dest.writeInt(esaAC);
			dest.writeDouble(esaPrz);
			dest.writeString(eksId.toPlainString());
			dest.writeString(vlsId.toPlainString());
			dest.writeDouble(espist);
		}

		public override int GetHashCode()
		{
			const int prime = 31;
			int result = 1;
			result = prime * result + ((id == null) ? 0 : id.GetHashCode());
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
			ESP other = (ESP) obj;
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

		/// <summary>
		/// Returns the percentage deviation of prseist from espsoll, rounded to two decimals, or
		/// 0.0 when either value is not positive. Example: prseist 2.0, espsoll 3.0 gives 20000 / 3
		/// = 6666.67, minus 10000 = -3333.33, rounded to -3333, then divided by 100 = -33.33.
		/// </summary>
		public virtual double? getPrzDifference(double? prseist)
		{
			if (prseist <= 0.0)
			{
				return 0.0;
			}

			if (espsoll <= 0.0)
			{
				return 0.0;
			}

			double? prseistD = (prseist * 10000.0) / espsoll;

			return System.Math.Round(prseistD.Value - 10000.0) / 100.0;
		}

		public virtual double? getPrzDifferenceAbs(double? prseist)
		{
			return System.Math.Abs(getPrzDifference(prseist).Value);
		}

		/// <summary>
		/// Returns prseist - espsoll, or 0.0 when either is not positive. A null operand makes the
		/// lifted comparisons false, so the null case reaches the final check and returns null.
		/// </summary>
		public virtual double? getPrseDifference(double? prseist)
		{
			if (prseist <= 0.0)
			{
				return 0.0;
			}

			if (espsoll <= 0.0)
			{
				return 0.0;
			}

			if (prseist != null && espsoll != null)
			{
				return prseist - espsoll;
			}

			return null;
		}

		/// <summary>
		/// Limit code 1 means above, 2 below and 0 within the limit.
		/// </summary>
		public virtual bool AboveLimit
		{
			get
			{
				return esaAC == 1;
			}
		}

		public virtual bool BelowLimit
		{
			get
			{
				return esaAC == 2;
			}
		}

		public virtual bool InLimit
		{
			get
			{
				return esaAC == 0;
			}
		}

		public virtual double? ESAPrz
		{
			get
			{
				return esaPrz;
			}
			set
			{
				this.esaPrz = value;
			}
		}

	}


}
