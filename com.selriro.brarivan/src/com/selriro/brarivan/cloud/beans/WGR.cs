/*
 * Selectable group bean with an id, a name and an item count, shown as a list entry with a primary
 * and a secondary label. Overwritten counts let a caller replace the displayed count with a
 * fetched/real pair, and copyFetchCountValues carries that pair over to another instance. Only id,
 * name and countwst go into the Parcel, so overwritten counts are back at -1 after a round trip.
 * Identity rests on the id alone.
 */
using com.selriro.brarivan.j2pcl.math;
using com.selriro.brarivan.j2pcl.util;
using com.selriro.brarivan.cloud.model;

namespace com.selriro.brarivan.cloud.beans
{

	public class WGR : DefaultDataBean<WGR>, SelectableDataBean, BrarivanDataBeanIf
	{
		public readonly BigDecimal id;
		public readonly string name;
		public readonly int countwst;
		/// <summary>
		/// -1 means not overwritten; both values must be 0 or more for the pair label to appear.
		/// </summary>
		private int overwrittenRealWstCount = -1;
		private int overwrittenFetchedWstCount = -1;

		public WGR(BigDecimal id, string name, int count)
		{
			this.id = id != null ? id: BigDecimal.ZERO;
			this.name = name;
			// A count of 0 is stored as -1, so getSecondarySelectionLabel shows no count for it.
			this.countwst = count == 0 ? -1 : count;
		}

		public WGR(android.os.Parcel _in) : base(_in)
		{
			id = new BigDecimal(_in.readString());
			name = _in.readString();
			countwst = _in.readInt();
		}

		public override void writeToParcel(android.os.Parcel dest, int flags)
		{
			base.writeToParcel(dest, flags);
			dest.writeString(id.toPlainString());
			dest.writeString(name);
			dest.writeInt(countwst);
		}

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
			WGR other = (WGR) obj;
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

		public virtual string getSecondarySelectionLabel(android.content.Context ctx)
		{
			// Example: fetched 3 and real 10 give "3 / 10"; if either is -1 the plain countwst is
			// used instead, and a countwst of 0 or less yields null.
			if (overwrittenFetchedWstCount >= 0 && overwrittenRealWstCount >= 0)
			{
				return ConvertX.ToString(overwrittenFetchedWstCount) + " / " + ConvertX.ToString(overwrittenRealWstCount);
			}
			return countwst <= 0 ? null : ConvertX.ToString(countwst);
		}

		public virtual string getPrimarySelectionLabel(android.content.Context ctx)
		{
		  // Id ZERO, which a null id also becomes, takes its label from a string resource instead
		  // of the name.
		  if (BigDecimal.ZERO.Equals(id))
		  {
			return ctx.getString("wst4wgr_wgr_0_primary_label");
		  }
		  return name;
		}

		public virtual bool RemarkOrHeader
		{
			get
			{
				return false;
			}
		}

		public override string ToString()
		{
			return "WGR [id=" + id + ", name=" + name + ", countwst=" + countwst + "]";
		}

		public virtual void overWriteCount(int fetchedcount, int realcount)
		{
			// Any negative count is normalised to -1, the not-overwritten marker.
			this.overwrittenFetchedWstCount = fetchedcount < 0 ? -1 : fetchedcount;
			this.overwrittenRealWstCount = realcount < 0 ? -1 : realcount;
		}

		public virtual int getPrimarySelectionImage(android.content.Context ctx)
		{
			return 0;
		}

		public void copyFetchCountValues(WGR dest)
		{
			if (dest == null)
			{
				return;
			}
			// Copies this instance's pair onto dest; a null dest is ignored.
			dest.overWriteCount(overwrittenFetchedWstCount, overwrittenRealWstCount);
		}

		public static readonly android.os.Parcelable_Creator<WGR> CREATOR = new ParcelableCreator();

		private class ParcelableCreator : android.os.Parcelable_Creator<WGR>, android.os.Parcelable_CreatorIf
		{
			public virtual WGR createFromParcel(android.os.Parcel source)
			{
				return new WGR(source);
			}

			public virtual WGR[] newArray(int size)
			{
				return new WGR[size];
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
