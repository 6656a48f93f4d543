/*
 * Represents one report as an entry in an article-style list. It holds an id, name, URI, a remark
 * flag, a BAT_ID_ORDER flag and a reportSelector, and returns null for every product-related
 * article property it overrides. The name serves as the primary selection label, and the remark
 * flag decides whether the row counts as a remark or header. Both flags travel through the Parcel
 * as one-element boolean arrays. Equality and hashing use only the id.
 */
namespace com.selriro.brarivan.cloud.beans
{
	using Context = android.content.Context;
	using Parcel = android.os.Parcel;
	using Parcelable = android.os.Parcelable;
	using android.os;
	using Parcelable_CreatorIf = android.os.Parcelable_CreatorIf;
	using BigDecimal = com.selriro.brarivan.j2pcl.math.BigDecimal;

	public class ReportREPORT : DefaultArticleBean<ReportREPORT>
	{
		public readonly BigDecimal id;
		public readonly string name;
		public readonly string uri;
		public readonly bool remark;
		public readonly bool BAT_ID_ORDER;
		public readonly int reportSelector;

		/// <summary>
		/// The base is built with 0, and reportSelector is -1 when the caller omits it.
		/// </summary>
		public ReportREPORT(BigDecimal id, string name, string uri, bool remark, bool BAT_ID_ORDER, int reportSelector = -1) : base(0)
		{
			// A null id becomes ZERO, so reports built with null ids compare equal.
			this.id = id != null ? id : BigDecimal.ZERO;
			this.name = name;
			this.uri = uri;
			this.remark = remark;
			this.BAT_ID_ORDER = BAT_ID_ORDER;
			this.reportSelector = reportSelector;
		}

		public ReportREPORT(Parcel @in) : base(@in)
		{
			id = new BigDecimal(@in.readString());
			name = @in.readString();
			uri = @in.readString();
			// Each flag was written as its own one-element array, so element 0 holds the value;
			// remark must be read before BAT_ID_ORDER because writeToParcel writes them in that
			// order.
			remark = @in.createBooleanArray()[0];
			BAT_ID_ORDER = @in.createBooleanArray()[0];
			reportSelector = @in.readInt();
		}

		public override void writeToParcel(Parcel dest, int flags)
		{
			base.writeToParcel(dest, flags);
			dest.writeString(id.toPlainString());
			dest.writeString(name);
			dest.writeString(uri);
			// Wrapping each flag in an array lets the Parcel's boolean-array methods carry a
			// single bool; the reader takes element 0.
			dest.writeBooleanArray(new bool[]{remark});
			dest.writeBooleanArray(new bool[]{BAT_ID_ORDER});
			dest.writeInt(reportSelector);
		}

		public override string Name
		{
			get
			{
				return name;
			}
		}

		/// <summary>
		/// This property and the others below answer null because a report carries no product,
		/// price, pack, supplier or category data.
		/// </summary>
		public override string PrdIdStr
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
				return null;
			}
			// The setter discards the value, so PRD0 stays null after any assignment.
			set
			{
			}
		}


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

		public override string WRGCode
		{
			get
			{
				return null;
			}
		}

		public override string PAKE
		{
			get
			{
				return null;
			}
		}

		public override string PAKI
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

		public override string PAKE1
		{
			get
			{
				return null;
			}
		}

		public override string PicIdStr
		{
			get
			{
				return null;
			}
		}

		public override string LIFName
		{
			get
			{
				return null;
			}
		}

		public override string BSTNr
		{
			get
			{
				return null;
			}
		}

		public override string Category
		{
			get
			{
				return null;
			}
		}

		public override string Group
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

		public override int GetHashCode()
		{
			const int prime = 31;
			int result = 1;
			// Because the constructor never leaves id null, the hash works out to 31 +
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
			// URI, flags and selector are not compared, so two reports with the same id are equal
			// even when they point to different URIs.
			ReportREPORT other = (ReportREPORT) obj;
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

		public override string getPrimarySelectionLabel(Context ctx)
		{
			// Returns the name field through the Name override, so a report built with a null name
			// has a null label.
			return Name;
		}

		public override string getSecondarySelectionLabel(Context ctx)
		{
			return null;
		}

		public override bool RemarkOrHeader
		{
			get
			{
				// True only for reports constructed or unparceled with remark set.
				return remark;
			}
		}

		public override string ErzIdStr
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


		public static readonly Parcelable_Creator<ReportREPORT> CREATOR = new Parcelable_CreatorAnonymousInnerClassHelper();

		private class Parcelable_CreatorAnonymousInnerClassHelper : Parcelable_Creator<ReportREPORT>, Parcelable_CreatorIf
		{
			public Parcelable_CreatorAnonymousInnerClassHelper()
			{
			}

			public virtual ReportREPORT createFromParcel(Parcel source)
			{
				return new ReportREPORT(source);
			}

			public virtual ReportREPORT[] newArray(int size)
			{
				return new ReportREPORT[size];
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
