/*
 * Holds the product data of one product and passes it through a parcel. The XML string is the
 * source of the data: parseXML fills the allergen and additive lists and the manufacturer and
 * picture ids from it. This happens both when the object is built and when it is rebuilt from a
 * parcel, which carries only the product id, the XML and the container picture id. injectAllergens
 * adds allergens to the list and also writes them into the XML, so they survive a parcel round
 * trip. Name and the other article texts come from ABO0, while price, article, position and
 * supplier data are always null.
 */
using System.Globalization;

namespace com.selriro.brarivan.cloud.beans
{
	using Context = android.content.Context;
	using Parcel = android.os.Parcel;
	using Parcelable = android.os.Parcelable;
	using Parcelable_CreatorIf = android.os.Parcelable_CreatorIf;

	using com.selriro.brarivan.j2pcl.util;

	using XDocument = System.Xml.Linq.XDocument;
	using XElement = System.Xml.Linq.XElement;
	using XAttribute = System.Xml.Linq.XAttribute;
	using SaveOptions = System.Xml.Linq.SaveOptions;

	/// <summary>
	/// The product data (PRDX) of a product: its allergens and declared additives, read from the
	/// product XML that the PRDX service answers (FoodAppConstant.PRDX_XML_TMPL is the empty one):
	/// <code>
	/// &lt;?xml version="1.0" encoding="UTF-8"?&gt;
	/// &lt;prdx erzId="12" picId="345"&gt;
	///   &lt;allergens&gt;
	///     &lt;allergen id="1" shortName="Gluten" flag="0" checked="0"/&gt;
	///   &lt;/allergens&gt;
	///   &lt;additives&gt;
	///     &lt;additive id="12" iKrzl="1" additiveClass="..." additiveName="..." additiveShort="..."
	///       additiveLabel="..." additiveInfo="..." userAdditive="0" additive1WS="..."/&gt;
	///   &lt;/additives&gt;
	/// &lt;/prdx&gt;
	/// </code>
	/// All attributes are optional; numbers are integers, flags are "1"/"0" (or "true"/"false").
	/// The product id is not part of the XML. An XML that does not parse makes the constructor throw.
	/// </summary>
	public class PRD : DefaultArticleBean<PRD>
	{
		/// <summary>
		/// An attribute of the product, identified by its type and id.
		/// </summary>
		public abstract class PRDAttribute
		{
			/// <summary>
			/// Identifies the attribute; 0 when the XML gives no id.
			/// </summary>
			public readonly int id;

			protected internal PRDAttribute(int id)
			{
				this.id = id;
			}

			public override int GetHashCode()
			{
				int result = 1;
				// Example: id 4 gives 31 + 4 = 35.
				result = 31 * result + id;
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
				// Comparing the concrete type keeps an allergen and an additive with the same id
				// apart.
				if (this.GetType() != obj.GetType())
				{
					return false;
				}
				return id == ((PRDAttribute) obj).id;
			}
		}

		public class Allergen : PRDAttribute
		{
			public readonly string shortName;
			public readonly int flag;

			/// <summary>
			/// Missing or empty attributes give 0, null or false, so flag="" gives 0. A non-integer
			/// id or flag makes int.Parse throw a FormatException.
			/// </summary>
			public Allergen(XElement e) : base(parseInt(e.Attribute("id")))
			{
				this.shortName = parseString(e.Attribute("shortName"));
				this.flag = parseInt(e.Attribute("flag"));
				this.Checked = parseBool(e.Attribute("checked"));
			}

			/// <summary>
			/// Can be set after parsing; toXElement writes its current value.
			/// </summary>
			public virtual bool Checked { get; set; }

			/// <summary>
			/// Builds the element that injectAllergens adds to the XML. Numbers use the invariant
			/// culture and checked is written as 1 or 0. A null shortName leaves the attribute out,
			/// which parseString reads back as null again.
			/// </summary>
			internal virtual XElement toXElement()
			{
				XElement e = new XElement("allergen");
				e.SetAttributeValue("id", id.ToString(CultureInfo.InvariantCulture));
				e.SetAttributeValue("shortName", shortName);
				e.SetAttributeValue("flag", flag.ToString(CultureInfo.InvariantCulture));
				e.SetAttributeValue("checked", Checked ? "1" : "0");
				return e;
			}

			public override string ToString()
			{
				return "Allergen [id=" + id + ", shortName=" + shortName + ", flag=" + flag + "]";
			}
		}

		public class Additive : PRDAttribute
		{
			public readonly int iKrzl;
			public readonly string additiveClass;
			public readonly string additiveName;
			public readonly string additiveShort;
			public readonly string additiveLabel;
			public readonly string additiveInfo;
			public readonly bool userAdditive;
			public readonly string additive1WS;

			public Additive(XElement e) : base(parseInt(e.Attribute("id")))
			{
				this.iKrzl = parseInt(e.Attribute("iKrzl"));
				this.additiveClass = parseString(e.Attribute("additiveClass"));
				this.additiveName = parseString(e.Attribute("additiveName"));
				this.additiveShort = parseString(e.Attribute("additiveShort"));
				this.additiveLabel = parseString(e.Attribute("additiveLabel"));
				this.additiveInfo = parseString(e.Attribute("additiveInfo"));
				this.userAdditive = parseBool(e.Attribute("userAdditive"));
				this.additive1WS = parseString(e.Attribute("additive1WS"));
			}

			public override string ToString()
			{
				return "Additive [id=" + id + ", iKrzl=" + iKrzl + ", additiveName=" + additiveName + "]";
			}
		}

		public static readonly android.os.Parcelable_Creator<PRD> CREATOR = new Parcelable_CreatorAnonymousInnerClassHelper();

		private class Parcelable_CreatorAnonymousInnerClassHelper : android.os.Parcelable_Creator<PRD>, Parcelable_CreatorIf
		{
			public Parcelable_CreatorAnonymousInnerClassHelper()
			{
			}

			public virtual PRD createFromParcel(Parcel source)
			{
				return new PRD(source);
			}

			public virtual PRD[] newArray(int size)
			{
				return new PRD[size];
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

		private readonly string prdIdStr;
		/// <summary>
		/// Changed by injectAllergens. strErzId and strPicId are taken from it and stay null when
		/// it is null.
		/// </summary>
		private string xml;
		private string strErzId;
		private string strPicId;
		private string containerPicIdStr;
		/// <summary>
		/// Filled only by parseXML and injectAllergens; these lists are not written to the parcel
		/// but rebuilt from xml.
		/// </summary>
		private readonly J2CList<PRDAttribute> allergens;
		private readonly J2CList<PRDAttribute> declaredAdditives;

		/// <param name="aprdIdStr"> the product id </param>
		/// <param name="axml"> the product XML, null for a key only </param>
		/// <param name="adetectChanges"> see DefaultDataBean.startDetectChanges </param>
		public PRD(string aprdIdStr, string axml, bool adetectChanges) : base(0)
		{
			this.prdIdStr = aprdIdStr;
			this.xml = axml;
			this.containerPicIdStr = null;
			this.allergens = new J2CVector<PRDAttribute>();
			this.declaredAdditives = new J2CVector<PRDAttribute>();
			// Parsing runs before startDetectChanges, so the lists are already filled when change
			// detection starts.
			parseXML();
			if (adetectChanges)
			{
				startDetectChanges();
			}
		}

		public PRD(Parcel @in) : base(@in)
		{
			prdIdStr = @in.readString();
			xml = @in.readString();
			containerPicIdStr = @in.readString();
			allergens = new J2CVector<PRDAttribute>();
			declaredAdditives = new J2CVector<PRDAttribute>();
			// The lists and the manufacturer and picture ids are rebuilt from the parcelled XML
			// rather than read from the parcel.
			parseXML();
		}

		/// <summary>
		/// Writes the same three strings, in the same order, that the parcel constructor reads
		/// after the base part.
		/// </summary>
		public override void writeToParcel(Parcel dest, int flags)
		{
			base.writeToParcel(dest, flags);
			dest.writeString(prdIdStr);
			dest.writeString(xml);
			dest.writeString(containerPicIdStr);
		}

		private void parseXML()
		{
			// A key-only product has no XML, so both lists stay empty and the ids stay null.
			if (xml == null)
			{
				return;
			}
			// XDocument.Parse throws an XmlException for text that is not well-formed XML.
			XElement root = XDocument.Parse(xml).Root;
			strErzId = parseString(root.Attribute("erzId"));
			strPicId = parseString(root.Attribute("picId"));
			XElement all = root.Element("allergens");
			if (all != null)
			{
				// Only direct allergen children of the allergens element count; a missing
				// allergens element means no allergens.
				foreach (XElement e in all.Elements("allergen"))
				{
					allergens.Add(new Allergen(e));
				}
			}
			XElement add = root.Element("additives");
			if (add != null)
			{
				foreach (XElement e in add.Elements("additive"))
				{
					declaredAdditives.Add(new Additive(e));
				}
			}
		}

		private static string parseString(XAttribute a)
		{
			// Empty values become null; other values are kept untrimmed, so " " stays " ".
			return a == null || a.Value.Length == 0 ? null : a.Value;
		}

		private static int parseInt(XAttribute a)
		{
			// Trims first, so " 12 " gives 12 and a blank value gives 0. Anything else that is not
			// an integer, such as "1.5", makes int.Parse throw.
			return a == null || a.Value.Trim().Length == 0 ? 0 : int.Parse(a.Value.Trim(), CultureInfo.InvariantCulture);
		}

		private static bool parseBool(XAttribute a)
		{
			// True only for "1" or a case-insensitive "true" after trimming, such as " TRUE ".
			// "0", "yes" or a missing attribute give false.
			return a != null && ("1".Equals(a.Value.Trim()) || "true".Equals(a.Value.Trim().ToLowerInvariant()));
		}

		/// <summary>
		/// Adds the allergens (of other products) that this product does not list yet, to the list
		/// and to the XML.
		/// </summary>
		public virtual void injectAllergens(J2CList<PRDAttribute> aallergens)
		{
			if (aallergens == null)
			{
				return;
			}
			// Each call parses the current xml afresh and adds an allergens element when there is
			// none. With no xml, only the list is updated and xml stays null.
			XDocument doc = xml != null ? XDocument.Parse(xml) : null;
			XElement all = null;
			if (doc != null)
			{
				all = doc.Root.Element("allergens");
				if (all == null)
				{
					all = new XElement("allergens");
					doc.Root.Add(all);
				}
			}
			foreach (PRDAttribute a in aallergens)
			{
				Allergen allergen = a as Allergen;
				// Contains goes by PRDAttribute.Equals, so an allergen whose id is already listed
				// is skipped whatever its checked flag. Entries that are not allergens are
				// ignored, and a repeated id within aallergens is added only once.
				if (allergen == null || allergens.Contains(allergen))
				{
					continue;
				}
				allergens.Add(allergen);
				if (all != null)
				{
					all.Add(allergen.toXElement());
				}
			}
			if (doc != null)
			{
				// Writes back the declaration, if there is one, followed by the root element on
				// one line without indentation.
				xml = (doc.Declaration != null ? doc.Declaration.ToString() : "") + doc.Root.ToString(SaveOptions.DisableFormatting);
			}
		}

		public virtual string XML
		{
			get
			{
				return xml;
			}
		}

		/// <summary>
		/// Returns the list itself; adding to it directly does not change the XML the way
		/// injectAllergens does.
		/// </summary>
		public virtual J2CList<PRDAttribute> Allergens
		{
			get
			{
				return allergens;
			}
		}

		public virtual J2CList<PRDAttribute> DeclaredAdditives
		{
			get
			{
				return declaredAdditives;
			}
		}

		/// <summary>
		/// The picture of the article the product was read for; used when the XML names none.
		/// </summary>
		public virtual string ContainerPicIdStr
		{
			get
			{
				return containerPicIdStr;
			}
			set
			{
				this.containerPicIdStr = value;
			}
		}

		/// <summary>
		/// Hash and equality rest only on the product id, so two PRDs with the same id but
		/// different XML are equal.
		/// </summary>
		public override int GetHashCode()
		{
			int result = 1;
			result = 31 * result + ((prdIdStr == null) ? 0 : prdIdStr.GetHashCode());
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
			PRD other = (PRD) obj;
			if (prdIdStr == null)
			{
				if (other.prdIdStr != null)
				{
					return false;
				}
			}
			else if (!prdIdStr.Equals(other.prdIdStr))
			{
				return false;
			}
			return true;
		}

		public override string ToString()
		{
			return "PRD [prdIdStr=" + prdIdStr + ", allergens=" + allergens.Count + ", declaredAdditives=" + declaredAdditives.Count + "]";
		}

		public override string getPrimarySelectionLabel(Context ctx)
		{
			return Name;
		}

		public override string getSecondarySelectionLabel(Context ctx)
		{
			// The labels and article texts below come from ABO0 and are null while it is null.
			return ABO0 == null ? null : ABO0.getSecondarySelectionLabel(ctx);
		}

		public override string PrdIdStr
		{
			get
			{
				return prdIdStr;
			}
		}

		public override PRD PRD0
		{
			get
			{
				return this;
			}
			set
			{
				// a PRD is its own PRD0
			}
		}

		public override string PicIdStr
		{
			get
			{
				// Example: picId="345" gives "345"; a missing or empty picId falls back to the
				// container picture.
				return strPicId != null ? strPicId : containerPicIdStr;
			}
		}

		public override string ErzIdStr
		{
			get
			{
				return strErzId;
			}
		}

		public override string Name
		{
			get
			{
				return ABO0 == null ? null : ABO0.Name;
			}
		}

		public override string LIFName
		{
			get
			{
				return ABO0 == null ? null : ABO0.LIFName;
			}
		}

		public override string BSTNr
		{
			get
			{
				return ABO0 == null ? null : ABO0.BSTNr;
			}
		}

		public override string Group
		{
			get
			{
				return ABO0 == null ? null : ABO0.Group;
			}
		}

		public override string Category
		{
			get
			{
				return ABO0 == null ? null : ABO0.Category;
			}
		}

		public override string PAKE
		{
			get
			{
				return ABO0 == null ? null : ABO0.PAKE;
			}
		}

		public override string PAKI
		{
			get
			{
				return ABO0 == null ? null : ABO0.PAKI;
			}
		}

		public override string PAKE1
		{
			get
			{
				return ABO0 == null ? null : ABO0.PAKE1;
			}
		}

		/// <summary>
		/// From here on the properties have no source in the product data and always give null.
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
