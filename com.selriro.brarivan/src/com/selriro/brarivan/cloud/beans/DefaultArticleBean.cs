/*
 * Provides the shared state of an article row: its ABO, thumbnail navigation to neighbouring rows,
 * basket quantity and the EKL it went into, a position ordinal, and the complaints recorded
 * against it. Subclasses supply the article data through the abstract properties, and PRD0 and
 * WST0 feed ABO0 and IsExcel here. Parcel support chains to DefaultDataBean: base fields are read
 * and written first, then this class's fields in matching order.
 */
using System;

namespace com.selriro.brarivan.cloud.beans
{

	using Context = android.content.Context;
	using Parcel = android.os.Parcel;
	using Parcelable = android.os.Parcelable;

	using com.selriro.brarivan.j2pcl.util;

	public abstract class DefaultArticleBean<E> : DefaultDataBean<E>, BrarivanArticleIf<E> where E : BrarivanDataBean<E>
	{
		private ABO abo;
		private string prevThumbNail, nextThumbNail;
		private bool prevThumbNailEnabled, nextThumbNailEnabled;
		/// <summary>
		/// Minus one means nothing is in the basket; IsAdded2BasketME treats any value of zero or
		/// more as added.
		/// </summary>
		private int added2BasketME = -1;
		private bool isJustAdded2BasketME;
		private EKL added2EKL0;

		private int ordinal;

		private PRD prdxComplainedAllergens;
		private string _complainRemark;
		private J2CList<int> complainedAttributesList;

		protected internal DefaultArticleBean(int aordinal) : base()
		{
			this.abo = null;
			this.ordinal = aordinal;
			this.prdxComplainedAllergens = null;
			this._complainRemark = "";
			this.complainedAttributesList = null;
		}

		/// <summary>
		/// Thumbnails and the complained attribute list are not in the parcel, so after
		/// unparcelling the thumbnails are null and no attribute counts as complained.
		/// </summary>
		protected internal DefaultArticleBean(Parcel @in) : base(@in)
		{
			this.abo = (ABO) @in.readParcelable(typeof(ABO));
			this.added2BasketME = @in.readInt();
			this.isJustAdded2BasketME = @in.readInt() != 0;
			this.added2EKL0 = (EKL) @in.readParcelable(typeof(EKL));
			this.ordinal = @in.readInt();
			this.prdxComplainedAllergens = (PRD) @in.readParcelable(typeof(PRD));
			this._complainRemark = @in.readString();
			this.complainedAttributesList = null;
		}

		public override void writeToParcel(Parcel dest, int flags)
		{
			base.writeToParcel(dest, flags);
			dest.writeParcelable(abo, 0);
			dest.writeInt(added2BasketME);
			dest.writeInt(isJustAdded2BasketME ? 1 : 0);
			dest.writeParcelable(added2EKL0, 0);
			dest.writeInt(ordinal);
			dest.writeParcelable(prdxComplainedAllergens, 0);
			dest.writeString(_complainRemark);
		}

		public abstract string getPrimarySelectionLabel(Context ctx);

		public abstract string getSecondarySelectionLabel(Context ctx);

		public virtual string PrevThumbnail
		{
			get { return prevThumbNail; }
			// Setting a thumbnail also enables it; PrevThumbnailEnabled can switch it off
			// afterwards, and the next-thumbnail pair works the same way.
			set
			{
				this.prevThumbNail = value;
				this.prevThumbNailEnabled = true;
			}
		}

		public virtual bool PrevThumbnailEnabled
		{
			set
			{
				this.prevThumbNailEnabled = value;
			}
			get
			{
				return this.prevThumbNailEnabled;
			}
		}

		public virtual string NextThumbnail
		{
			get { return nextThumbNail;}
			set
			{
				this.nextThumbNail = value;
				this.nextThumbNailEnabled = true;
			}
		}

		public virtual bool NextThumbnailEnabled
		{
			set
			{
				this.nextThumbNailEnabled = value;
			}
			get
			{
				return this.nextThumbNailEnabled;
			}
		}

		public virtual ABO ABO0
		{
			// The ABO is handed on to the PRD0 product only when that product is a different
			// object from this bean and has no ABO yet. This keeps an existing assignment on the
			// product, and a bean that is its own product does not recurse.
			set
			{
				this.abo = value;
				PRD prd = PRD0;
				if (prd == null)
				{
					return;
				}
				if ((object) prd == this)
				{
					return;
				}
				if (prd.ABO0 != null)
				{
					return;
				}
				prd.ABO0 = value;
			}
			get
			{
				return abo;
			}
		}

		public bool IsAdded2BasketME
		{
			get
			{
				return Added2BasketME >= 0;
			}
		}

		public virtual int Added2BasketME
		{
			get
			{
				return added2BasketME;
			}
			set
			{
				setAdded2BasketME(value, false);
			}
		}

		/// <summary>
		/// A quiet update changes the quantity without raising the just-added marker. The property
		/// setter is the non-quiet form, and resetJustAdded2BasketME clears the marker once it has
		/// been handled.
		/// </summary>
		public virtual void setAdded2BasketME(int added2BasketME, bool quiet)
		{
			this.added2BasketME = added2BasketME;
			this.isJustAdded2BasketME = !quiet;
		}

		/// <returns> Shows if the product has been added to basket </returns>
		public virtual bool JustAdded2BasketME
		{
			get
			{
				return isJustAdded2BasketME;
			}
		}

		public virtual void resetJustAdded2BasketME()
		{
			this.isJustAdded2BasketME = false;
		}

		public virtual EKL Added2EKL0
		{
			get
			{
				return added2EKL0;
			}
			set
			{
				this.added2EKL0 = value;
			}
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

		public virtual LGP LGP0
		{
			get
			{
				return null;
			}
		}

		public int Ordinal
		{
			get
			{
				return ordinal;
			}
			set
			{
				this.ordinal = value;
			}
		}


		public PRD PrdxComplainedAllergens
		{
			get
			{
				return prdxComplainedAllergens;
			}
			set
			{
				this.prdxComplainedAllergens = value;
			}
		}

		public bool hasAttributeBeenComplained(int id)
		{
			if (complainedAttributesList == null)
			{
				return false;
			}
			return complainedAttributesList.IndexOf(id) >= 0;
		}

		/// <summary>
		/// The id is removed first and added back only for yes, so the list never holds it twice
		/// and no removes it; the list is created on first use.
		/// </summary>
		public void ComplainedAboutAttribute(int id, bool yesno)
		{
			if (complainedAttributesList == null)
			{
				complainedAttributesList = new J2CVector<int>();
			}
			complainedAttributesList.Remove(id);
			if (yesno)
			{
				complainedAttributesList.Add(id);
			}
		}

		/// <returns> the complainRemark </returns>
		public string ComplainRemark
		{
			get
			{
				return _complainRemark;
			}
			// Blank or whitespace-only remarks are stored as the empty string rather than as
			// given.
			set
			{
				if (string.IsNullOrWhiteSpace(value))
				{
					this._complainRemark = "";
					return;
				}
				this._complainRemark = value;
			}
		}

		public virtual bool IsUnavailable
		{
			get
			{
				return false;
			}
		}

		public virtual bool IsDeleted
		{
			get
			{
				return false;
			}
		}

		public virtual bool IsBSPTInfoEditable1
		{
			get
			{
				return false;
			}
		}

		public virtual bool IsHelp
		{
			get
			{
				return false;
			}
		}

		public virtual bool IsInfo
		{
			get
			{
				return false;
			}
		}

		public virtual bool IsZoom
		{
			get
			{
				return false;
			}
		}

		public virtual bool IsExcel
		{
			get
			{
				// Articles without a WST count as not Excel.
				WST wst0 = WST0;
				if (wst0 == null)
				{
					return false;
				}
				return wst0.IsExcel;
			}
		}

		public virtual int PosME
		{
			get
			{
				// The default has no position quantity: -1 makes IsPosME false, and both setters
				// ignore their value, so subclasses that track one must override PosME.
				return -1;
			}
			set
			{
				// NOT SUPPORTED BY DEFAULT IMPLEMENTATION.
			}
		}

		public virtual bool IsPosME
		{
			get
			{
				return PosME >= 0;
			}
			set
			{
				// NOT SUPPORTED BY DEFAULT IMPLEMENTATION.
			}
		}

		public abstract string Name { get; }

		public abstract string PrdIdStr { get; }

		public abstract PRD PRD0 { get; set; }

		public abstract WST WST0 { get; }

		public abstract EKP EKP0 { get; }

		public abstract BSP BSP0 { get; }

		public abstract double? PRSE { get; }

		public abstract string WRGCode { get; }

		public abstract string PAKE { get; }

		public abstract string PAKI { get; }

		public abstract double? PRSE1 { get; }

		public abstract string PAKE1 { get; }

		public abstract string PicIdStr { get; }

		public abstract string ErzIdStr { get; }

		public abstract string LifIdStr { get; }

		public abstract string LIFName { get; }

		public abstract string BSTNr { get; }

		public abstract string Category { get; }

		public abstract string Group { get; }

		public abstract string PATCode { get; }
	}
}
