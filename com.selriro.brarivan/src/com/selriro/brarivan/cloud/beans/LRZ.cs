/*
 * Holds an id, a name and an optional comma-joined list of connected ids for a selectable item. A
 * null id becomes zero, and the zero id shows a resource label instead of its name. The parcel
 * carries the base fields, then the id as plain text, the name and the connected list, and reads
 * them back in that order. Equality and hash use only the id.
 */
namespace com.selriro.brarivan.cloud.beans
{
	using BigDecimal = com.selriro.brarivan.j2pcl.math.BigDecimal;

	using Context = android.content.Context;
	using Parcel = android.os.Parcel;
	using Parcelable = android.os.Parcelable;
	using Parcelable_CreatorIf	= android.os.Parcelable_CreatorIf;
	using TextUtils = android.text.TextUtils;

	public class LRZ : DefaultDataBean<LRZ>, SelectableDataBean, BrarivanDataBeanIf
	{

		public readonly BigDecimal id;
		public readonly string name;
		private string _connectedLrzIds;

		public LRZ(BigDecimal id, string name)
		{
			// Null becomes zero so that writeToParcel and getConnectedLRZIds can call
			// toPlainString on id.
			this.id = id != null ? id : BigDecimal.ZERO;
			this.name = name;
		}

		public LRZ(Parcel @in) : base(@in)
		{
			id = new BigDecimal(@in.readString());
			name = @in.readString();
			_connectedLrzIds = @in.readString();
		}

		public override void writeToParcel(Parcel dest, int flags)
		{
			base.writeToParcel(dest, flags);
			dest.writeString(id.toPlainString());
			dest.writeString(name);
			dest.writeString(_connectedLrzIds);
		}

		public override int GetHashCode()
		{
			int prime = 31;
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
			LRZ other = (LRZ) obj;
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
		/// Joins the plain-string ids with commas and no spaces: [5, 12, 7] gives "5,12,7". An
		/// empty array leaves an empty string, which getConnectedLRZIds treats as unset.
		/// </summary>
		public void setConnectedLRZIds(BigDecimal[] bigDecimal)
		{
			 _connectedLrzIds = "";
			 for (int i=0;i<bigDecimal.Length; i++)
			 {
				 if (i > 0) 
				 {
					 _connectedLrzIds += ",";
				 }
				 _connectedLrzIds += bigDecimal[i].toPlainString();
			 }
		}

		public string getConnectedLRZIds()
		{
			// With no list set, or an empty one, falls back to the item's own id: id 42 gives
			// "42".
			if (TextUtils.isEmpty(_connectedLrzIds))
			{
				return id.toPlainString();
			}
			return _connectedLrzIds;
		}

		public virtual bool RemarkOrHeader
		{
			get
			{
				return false;
			}
		}

		public virtual string getSecondarySelectionLabel(Context ctx)
		{
			return null;
		}

		public virtual string getPrimarySelectionLabel(Context ctx)
		{
			// The zero id, including one made from a null id, gets the label looked up from the
			// context instead of the name.
			if (BigDecimal.ZERO.Equals(id))
			{
				return ctx.getString("prd4lrz_lrz_0_primary_label");
			}
			return name;
		}

		public virtual int getPrimarySelectionImage(Context ctx)
		{
			return 0;
		}

		public new static readonly android.os.Parcelable_Creator<LRZ> CREATOR = new Parcelable_CreatorAnonymousInnerClassHelper();

		private class Parcelable_CreatorAnonymousInnerClassHelper : android.os.Parcelable_Creator<LRZ>, Parcelable_CreatorIf
		{
			public Parcelable_CreatorAnonymousInnerClassHelper()
			{
			}

			public virtual LRZ createFromParcel(Parcel source)
			{
				return new LRZ(source);
			}

			public virtual LRZ[] newArray(int size)
			{
				return new LRZ[size];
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
