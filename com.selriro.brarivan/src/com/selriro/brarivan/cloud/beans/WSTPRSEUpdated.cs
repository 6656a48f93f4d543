/*
 * Carries one update record: ids, a number and names, an alarm code, three nullable double values,
 * and a minimum and maximum that are rounded to whole numbers on construction. Null ids become
 * zero. The record round-trips two ways, through a parcel and through a 17-entry string array read
 * by fromSerializedString, and each path keeps its own fixed order. The three nullable values are
 * not constructor arguments and are set through their properties afterwards. Equality and hash use
 * only wstId, and each NotifyRequired flag combines the alarm code with a non-zero
 * notifyRequiredEspId.
 */
namespace com.selriro.brarivan.cloud.beans
{
	using BigDecimal = com.selriro.brarivan.j2pcl.math.BigDecimal;

	using Context 			= android.content.Context;
	using Parcel 			= android.os.Parcel;
	using Parcelable_CreatorIf	= android.os.Parcelable_CreatorIf;
	using Parcelable 		= android.os.Parcelable;

	using FoodAppUtils		= com.selriro.brarivan.cloud.model.FoodAppUtils;

	public class WSTPRSEUpdated : DefaultDataBean<WSTPRSEUpdated>
	{

		public readonly BigDecimal lifId;
		public readonly BigDecimal lfkId;
		public readonly string lfkNr;
		public readonly BigDecimal wstId;
		public readonly BigDecimal vlsId;
		public readonly string bstNr;
		public readonly string wstName;
		public readonly string lifName;
		public readonly int alarmCode;
		public readonly BigDecimal notifyRequiredEspId;
		private double? prseIst;
		private double? prseSoll;
		private double? prseDiff;
		public readonly BigDecimal espId;
		public readonly BigDecimal eksId;

		public readonly double esaMinPrz;
		public readonly double esaMaxPrz;

		public WSTPRSEUpdated(BigDecimal lifId, BigDecimal lfkId, string lfkNr, BigDecimal wstId, BigDecimal vlsId,
			string bstNr, string wstName, string lifName, int alarmCode,
			BigDecimal notifyRequiredEspId,
			BigDecimal espId, BigDecimal eksId, double? esaMinPrz, double? esaMaxPrz)
		{

			this.lifId = lifId == null ? BigDecimal.ZERO : lifId;
			this.lfkId = lfkId == null ? BigDecimal.ZERO : lfkId;
			this.lfkNr =lfkNr;
			this.wstId = wstId == null ? BigDecimal.ZERO : wstId;
			this.vlsId = vlsId == null ? BigDecimal.ZERO : vlsId;
			this.bstNr = bstNr;
			this.wstName = wstName;
			this.lifName = lifName;
			this.alarmCode = alarmCode;
			this.notifyRequiredEspId = notifyRequiredEspId == null ? BigDecimal.ZERO : notifyRequiredEspId;
			this.espId = espId == null ? BigDecimal.ZERO : espId;
			this.eksId = eksId == null ? BigDecimal.ZERO : eksId;
			// Rounded to scale 0 using setScale with rounding mode 0; a null bound becomes 0.
			this.esaMinPrz = esaMinPrz == null ? 0f : BigDecimal.valueOf(esaMinPrz.Value).setScale(0, 0).doubleValue();
			this.esaMaxPrz = esaMaxPrz == null ? 0f : BigDecimal.valueOf(esaMaxPrz.Value).setScale(0, 0).doubleValue();
		}

		public WSTPRSEUpdated(Parcel @in) : base(@in)
		{
			lifId = new BigDecimal(@in.readString());
			lfkId = new BigDecimal(@in.readString());
			lfkNr = @in.readString();
			wstId = new BigDecimal(@in.readString());
			vlsId = new BigDecimal(@in.readString());
			bstNr = @in.readString();
			wstName = @in.readString();
			lifName = @in.readString();
			alarmCode = @in.readInt();
			// In the parcel the three nullable values sit right after the alarm code and before
			// notifyRequiredEspId, unlike the constructor argument order, so reads must follow
			// writeToParcel exactly.
			prseIst = @in.readDouble();
			prseSoll = @in.readDouble();
			prseDiff = @in.readDouble();
			notifyRequiredEspId = new BigDecimal(@in.readString());
			espId = new BigDecimal(@in.readString());
			eksId = new BigDecimal(@in.readString());
			// The bounds come back already rounded and are not rounded again here.
			esaMinPrz = (double)@in.readDouble();
		    esaMaxPrz = (double)@in.readDouble();
		}

		public override void writeToParcel(Parcel dest, int flags)
		{
			base.writeToParcel(dest, flags);
			dest.writeString(lifId.toPlainString());
			dest.writeString(lfkId.toPlainString());
			dest.writeString(lfkNr);
			dest.writeString(wstId.toPlainString());
			dest.writeString(vlsId.toPlainString());
			dest.writeString(bstNr);
			dest.writeString(wstName);
			dest.writeString(lifName);
			dest.writeInt(alarmCode);
			dest.writeDouble(prseIst);
			dest.writeDouble(prseSoll);
			dest.writeDouble(prseDiff);
			dest.writeString(notifyRequiredEspId.toPlainString());
			dest.writeString(espId.toPlainString());
			dest.writeString(eksId.toPlainString());
		    dest.writeDouble(esaMinPrz);
		    dest.writeDouble(esaMaxPrz);
		}

		public virtual double? PrseIst
		{
			get
			{
				return prseIst;
			}
			set
			{
				this.prseIst = value;
			}
		}


		public virtual double? PrseSoll
		{
			get
			{
				return prseSoll;
			}
			set
			{
				this.prseSoll = value;
			}
		}


		public virtual double? PrseDiff
		{
			get
			{
				return prseDiff;
			}
			set
			{
				this.prseDiff = value;
			}
		}

		/// <summary>
		/// Positions 0 to 9 follow field order from lifId to notifyRequiredEspId, 10 to 12 hold the
		/// three nullable values, 13 and 14 hold espId and eksId, and 15 and 16 hold the bounds. A
		/// nullable value with no value becomes an empty string.
		/// </summary>
		public virtual string[] toSerializedString()
		{
			return new string[]{lifId.toPlainString(), lfkId.toPlainString(), lfkNr, wstId.toPlainString(), 
				vlsId.toPlainString(), bstNr, wstName, lifName, ConvertX.ToString(alarmCode), notifyRequiredEspId.toPlainString(), 
				prseIst.ToString(), prseSoll.ToString(), prseDiff.ToString(), espId.toPlainString(), eksId.toPlainString(),
				esaMinPrz.ToString(), esaMaxPrz.ToString()};
		}

		public static WSTPRSEUpdated fromSerializedString(string[] flattenedString)
		{
			// Reads positions 0 to 16 in the layout of toSerializedString, so the array needs at
			// least 17 entries. Positions 10 to 12 bypass the constructor and are set through the
			// property setters. The bounds pass through the constructor's rounding again, which
			// leaves whole numbers unchanged.
			return new WSTPRSEUpdated(FoodAppUtils.makeId(flattenedString[0]), 
				FoodAppUtils.makeId(flattenedString[1]), flattenedString[2], 
				FoodAppUtils.makeId(flattenedString[3]), FoodAppUtils.makeId(flattenedString[4]), 
				flattenedString[5], flattenedString[6], flattenedString[7], 
				FoodAppUtils.makeInteger(flattenedString[8], 0), FoodAppUtils.makeId(flattenedString[9]), 
				FoodAppUtils.makeId(flattenedString[13]), FoodAppUtils.makeId(flattenedString[14]),
				FoodAppUtils.makeDouble(flattenedString[15]), FoodAppUtils.makeDouble(flattenedString[16])){
				PrseIst = FoodAppUtils.makeDouble(flattenedString[10]), 
				PrseSoll = FoodAppUtils.makeDouble(flattenedString[11]), 
				PrseDiff = FoodAppUtils.makeDouble(flattenedString[12])};
		}

		public override int GetHashCode()
		{
			int prime = 31;
			int result = 1;
			// Only wstId counts, so two updates for the same wstId are equal and hash alike
			// whatever their other values.
			result = prime * result + ((wstId == null) ? 0 : wstId.GetHashCode());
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
			WSTPRSEUpdated other = (WSTPRSEUpdated) obj;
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

		public virtual bool NotifyRequired4BelowLimt
		{
			get
			{
				// True only with a non-zero notifyRequiredEspId and alarm code 2: id 5 with code 2
				// gives true, while id 0 or code 1 gives false.
				return !(BigDecimal.ZERO.Equals(notifyRequiredEspId) || this.alarmCode != 2);
			}
		}

		public virtual bool NotifyRequired4AboveLimt
		{
			get
			{
				// The same test with alarm code 1: id 5 with code 1 gives true, and code 2 gives
				// false.
				return !(BigDecimal.ZERO.Equals(notifyRequiredEspId) || this.alarmCode != 1);
			}
		}

		public new static readonly android.os.Parcelable_Creator<WSTPRSEUpdated> CREATOR = new Parcelable_CreatorAnonymousInnerClassHelper();

		private class Parcelable_CreatorAnonymousInnerClassHelper : android.os.Parcelable_Creator<WSTPRSEUpdated>, Parcelable_CreatorIf
		{
			public Parcelable_CreatorAnonymousInnerClassHelper()
			{
			}

			public virtual WSTPRSEUpdated createFromParcel(Parcel source)
			{
				return new WSTPRSEUpdated(source);
			}

			public virtual WSTPRSEUpdated[] newArray(int size)
			{
				return new WSTPRSEUpdated[size];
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
