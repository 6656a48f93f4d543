/*
 * Holds a header record identified by id, with a LIF reference, the table number lfknr, a display
 * timestamp, and a currency plus total. The total either comes from the server or is recomputed
 * from BSP lines. Equality and hashing use only id, so instance can find an existing header in a
 * list by probing with a bare id. The LIF and LKD entries are resolved lazily and cached, and
 * getLKD goes through getLIF. The Parcel constructor reads fields in the order writeToParcel
 * writes them, after the base fields.
 */
using System;
using com.selriro.brarivan.j2pcl.math;
using com.selriro.brarivan.j2pcl.util;

namespace com.selriro.brarivan.cloud.beans
{
	using Context = android.content.Context;
	using Parcel = android.os.Parcel;
	using Parcelable = android.os.Parcelable;
	using DateFormat = global::com.selriro.brarivan.toolkit.com.selriro.brarivan.j2pcl.text.DateFormat;

	using FoodAppConstant = com.selriro.brarivan.cloud.model.FoodAppConstant;

	/// <summary>
	/// Bon-Kopf
	/// </summary>
	public class BST : DefaultDataBean<BST>, SelectableDataBean
	{

		public readonly BigDecimal id;
		private readonly string sumServer;
		private string wrgCode;
		public readonly BigDecimal lifId;
		public readonly string lifname;
		public readonly string lfknr; // Tischnr
		public readonly string stmp;
		private BigDecimal wrgId;
		private int countBSPs;
		private double? sumBSPs;
		private LIF lif;
		private LKD lkd;
		private int lDateYear;
		private int lDateMonth;
		private int lDateDay;
		private string orderInfo;
		/// <summary>
		/// Null ids fall back to BigDecimal.ZERO, so Equals, GetHashCode and the toPlainString
		/// calls in writeToParcel never meet null for id, lifId or wrgId. The local sum starts at
		/// zero, so StrSum shows sumServer until setSum or recalculateSum runs.
		/// </summary>
		public BST(BigDecimal id, BigDecimal lifId, string lifname, string lfknr, string stmp, string sum, BigDecimal wrgid, string orderInfo) : base()
		{

			this.id = id == null ? BigDecimal.ZERO : id;

			this.lifId = lifId == null ? BigDecimal.ZERO : lifId;
			this.lifname = lifname;
			this.lfknr = lfknr;
			// The base constructor has already set BeanStmp to the creation time, so a missing
			// stamp becomes that moment in the default date-time format.
			this.stmp = string.IsNullOrEmpty(stmp) ? DateFormat.getDateTimeInstance().format(new DateTimeMillis(this.BeanStmp).getDateTime()) : stmp;
			this.sumServer = sum;
			// Only a currency id equal to one gets a code here; any other id leaves wrgCode null,
			// and StrSum then returns null until setSum supplies a code.
			this.wrgCode = BigDecimal.ONE.Equals(wrgid)? "€":null;
			this.wrgId = wrgid == null? BigDecimal.ZERO: wrgid;
			this.sumBSPs = 0.0;
			this.countBSPs = 0;
			this.orderInfo = orderInfo;
		}

		public BST(Parcel @in) : base(@in)
		{
			this.id = new BigDecimal(@in.readString());
			this.lifId = new BigDecimal(@in.readString());
			this.lifname = @in.readString();
			this.lfknr = @in.readString();
			this.lif = (LIF) @in.readParcelable(typeof(LIF));
			this.lkd = (LKD) @in.readParcelable(typeof(LKD));
			this.stmp = @in.readString();
			this.sumServer = @in.readString();
			this.wrgCode = @in.readString();
			this.wrgId = new BigDecimal(@in.readString());
			this.sumBSPs = @in.readDouble();
			this.countBSPs = @in.readInt();
			this.orderInfo = @in.readString();
		}

		public override void writeToParcel(Parcel dest, int flags)
		{
			base.writeToParcel(dest, flags);
			dest.writeString(id.toPlainString());
			dest.writeString(lifId.toPlainString());
			dest.writeString(lifname);
			dest.writeString(lfknr);
			dest.writeParcelable(lif, 0);
			dest.writeParcelable(lkd, 0);
			dest.writeString(stmp);
			dest.writeString(sumServer);
			dest.writeString(wrgCode);
			dest.writeString(wrgId.toPlainString());
			dest.writeDouble(sumBSPs);
			dest.writeInt(countBSPs);
			dest.writeString(orderInfo);
		}

		public static readonly android.os.Parcelable_Creator<BST> CREATOR = new Parcelable_CreatorAnonymousInnerClassHelper();

		private class Parcelable_CreatorAnonymousInnerClassHelper : android.os.Parcelable_Creator<BST>
		{
			public Parcelable_CreatorAnonymousInnerClassHelper()
			{
			}

			public virtual BST createFromParcel(Parcel source)
			{
				return new BST(source);
			}

			public virtual BST[] newArray(int size)
			{
				return new BST[size];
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

		public override int GetHashCode()
		{
			int prime = 31;
			int result = 1;
			result = prime * result + (id == null ? 0 : id.GetHashCode());
			return result;
		}

		/// <summary>
		/// Two headers are equal when their ids are equal, whatever their other fields hold;
		/// GetHashCode likewise uses only id.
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
			BST other = (BST) obj;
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
			return "BST [id=" + id + ", lifId=" + lifId + ", lifname=" + lifname + ", lfknr=" + lfknr + "]";
		}

		/// <summary>
		/// The probe carries only the id, and IndexOf matches through Equals, so the list's own
		/// object is returned if present. Otherwise the probe itself comes back, with every other
		/// field empty and its stamp set to now.
		/// </summary>
		public static BST instance(BigDecimal id, J2CList<BST> bstlist)
		{
			BST x = new BST(id, null, null, null, null, null, null, null);
			if (bstlist != null)
			{
				int idx = bstlist.IndexOf(x);
				if (idx >= 0)
				{
					return bstlist[idx];
				}
			}
			return x;
		}

		/// <summary>
		/// A lookup result is cached and returned only when its name is non-null, so an unresolved
		/// lookup yields null and is retried on the next call.
		/// </summary>
		public virtual LIF getLIF(J2CList<LIF> liflist)
		{
			if (lif != null)
			{
				return lif;
			}
			LIF lif0 = LIF.instance(this.lifId, liflist);
			if (lif0.name != null)
			{
				this.lif = lif0;
			}
			return this.lif;
		}

		/// <summary>
		/// The first LKD whose nr equals lfknr is cached. Null comes back when lfknr, the LIF or
		/// its LKDs are missing, or when nothing matches.
		/// </summary>
		public virtual LKD getLKD(J2CList<LIF> liflist)
		{
			if (lkd != null)
			{
				return lkd;
			}
			if (lfknr == null)
			{
				return null;
			}
			LIF mylif = lif != null ? lif : getLIF(liflist);
			if (mylif == null)
			{
				return null;
			}
			if (mylif.LKDs == null)
			{
				return null;
			}
			foreach (LKD lkd0 in mylif.LKDs)
			{
				if (lfknr.Equals(lkd0.nr))
				{
					this.lkd = lkd0;
					break;
				}
			}
			return this.lkd;
		}

		public virtual string StrPic_Id
		{
			get
			{
				if (lif != null)
				{
					return lif.strPicId;
				}
				return null;
			}
		}

		public virtual void setSum(BigDecimal wrgId, string wrgCode, double dsum)
		{
			this.wrgId = wrgId;
			this.wrgCode = "EUR".Equals(wrgCode) ? "€" : wrgCode;
			this.sumBSPs = dsum;
		}

		/// <summary>
		/// A positive local sum wins and is formatted with prseFormat3. A sum of zero falls back to
		/// sumServer, so lines totalling zero still show the server's figure.
		/// </summary>
		public virtual string StrSum
		{
			get
			{
				if (string.IsNullOrEmpty(wrgCode))
				{
					return null;
				}
				if (sumBSPs.HasValue && sumBSPs > 0)
				{
					return FoodAppConstant.prseFormat3.format(sumBSPs);
				}
				else
				{
					return sumServer;
				}
			}
		}

		public virtual string WrgCode
		{
			get
			{
				return wrgCode;
			}
		}

		public virtual void recalculateSum(J2CList<BSP> bsps)
		{
			if (bsps == null)
			{
				return;
			}

			double dsum = 0;
			int dcount = 0;
			foreach (BSP bsp in bsps)
			{
				if (bsp.bstId.Equals(id))
				{
					dsum += bsp.getME().Value * bsp.PRSE.Value;
					dcount++;
				}
			}

			this.sumBSPs = dsum;
			this.countBSPs = dcount;
		}

		/// <summary>
		/// These date parts are not written to the parcel, so after unparcelling they read as zero.
		/// </summary>
		public virtual void setLDate(int selectedYear, int selectedMonth, int selectedDay)
		{
			this.lDateYear = selectedYear;
			this.lDateMonth = selectedMonth;
			this.lDateDay = selectedDay;
		}

		public virtual int getlDateYear()
		{
			return lDateYear;
		}

		public virtual int getlDateMonth()
		{
			return lDateMonth;
		}

		public virtual int getlDateDay()
		{
			return lDateDay;
		}

		public virtual int Count
		{
			set
			{
				this.countBSPs = value;
			}
			get
			{
				return countBSPs;
			}
		}

		public virtual string getSecondarySelectionLabel(Context ctx)
		{
			return null;
		}

		public virtual string getPrimarySelectionLabel(Context ctx)
		{
			return lifname;
		}

		public virtual bool RemarkOrHeader
		{
			get
			{
				return false;
			}
		}

		public virtual int getPrimarySelectionImage(Context ctx)
		{
			return 0;
		}

		public BigDecimal getWrgId()
		{
			return wrgId;
		}

		public int getCountBSP()
		{
			return countBSPs;
		}

		public string getOrderInfo()
		{
			return this.orderInfo;
		}

		public void setOrderInfo(string ainfo)
		{
			this.orderInfo = ainfo;
		}
	}
}
