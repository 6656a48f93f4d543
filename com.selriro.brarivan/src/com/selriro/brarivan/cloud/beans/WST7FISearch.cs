/*
 * Describes a search request: an id, five id strings, a search text, a requested fetch count that
 * defaults to 1, a selected id and an extra id list. respFetchCount starts at 0 and is the only
 * settable value. AllEllsAndGloballySelected merges the selected id and the extra list into one
 * comma-joined string. The parcel carries the base fields, then the id, the five id strings, the
 * search text, both counts, the selected id and the extra list, and reads them back in the same
 * order. Equality and hash use only the id.
 */
namespace com.selriro.brarivan.cloud.beans
{
	using BigDecimal = com.selriro.brarivan.j2pcl.math.BigDecimal;

	using Parcel = android.os.Parcel;
	using Parcelable = android.os.Parcelable;
	using Parcelable_CreatorIf	= android.os.Parcelable_CreatorIf;

	public class WST7FISearch : DefaultDataBean<WST7FISearch>
	{

		public readonly BigDecimal id;
		public readonly string lifids;
		public readonly string lrzids;
		public readonly string wgrids;
		public readonly string wugids;
		public readonly string wstid;
		public readonly string search;
		public readonly int reqFetchCount;

		public readonly BigDecimal selectedLifId;
		public readonly string elllifids;

		public int respFetchCount { get; set; }

		public WST7FISearch(BigDecimal id, string lifids, string lrzids, string wgrids, string wugids, string wstid, BigDecimal selectedLifId,	string elllifids, string search, int reqFetchCount = 1)
		{
			this.id = id != null ? id : BigDecimal.ZERO;
			this.lifids = lifids;
			this.lrzids = lrzids;
			this.wgrids = wgrids;
			this.wugids = wugids;
			this.wstid = wstid;
			this.search = search;
			this.reqFetchCount = reqFetchCount;
			this.respFetchCount = 0;
			// A null selected id becomes zero, which AllEllsAndGloballySelected treats as no
			// selection.
			this.selectedLifId = selectedLifId != null ? selectedLifId : BigDecimal.ZERO;
			this.elllifids = elllifids;
		}

		public WST7FISearch(Parcel @in) : base(@in)
		{
			id = new BigDecimal(@in.readString());
			lifids = @in.readString();
			lrzids = @in.readString();
			wgrids = @in.readString();
			wugids = @in.readString();
			wstid = @in.readString();
			search = @in.readString();
			reqFetchCount = @in.readInt();
			// The response count travels in the parcel too, so a value set before parceling
			// survives the round trip.
			respFetchCount = @in.readInt();
			selectedLifId = new BigDecimal(@in.readString());
			elllifids = @in.readString();
		}

		public override void writeToParcel(Parcel dest, int flags)
		{
			base.writeToParcel(dest, flags);
			dest.writeString(id.toPlainString());
			dest.writeString(lifids);
			dest.writeString(lrzids);
			dest.writeString(wgrids);
			dest.writeString(wugids);
			dest.writeString(wstid);
			dest.writeString(search);
			dest.writeInt(reqFetchCount);
			dest.writeInt(respFetchCount);
			dest.writeString(selectedLifId.toPlainString());
			dest.writeString(elllifids);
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
			WST7FISearch other = (WST7FISearch) obj;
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

		public string AllEllsAndGloballySelected
		{
			get
			{
				// Selected id 7 with list "3,4" gives "7,3,4"; selected 0 with list "3" gives "3";
				// selected 0 with a blank list gives null.
				string s = "";
				if (this.selectedLifId != null && !BigDecimal.ZERO.Equals(selectedLifId))
				{
					  s = selectedLifId.toPlainString();
				}
				if (!string.IsNullOrWhiteSpace(this.elllifids))
				{
					  // A comma is added only when the selected id was already written.
					  s += (!string.IsNullOrWhiteSpace(s) ? "," : "");
					  s += this.elllifids;
				}
				// A blank result turns into null rather than an empty string.
				if (string.IsNullOrWhiteSpace(s))
				{
					  return null;
				}
				return s;
			}
		}

		public new static readonly android.os.Parcelable_Creator<WST7FISearch> CREATOR = new Parcelable_CreatorAnonymousInnerClassHelper();

		private class Parcelable_CreatorAnonymousInnerClassHelper : android.os.Parcelable_Creator<WST7FISearch>, Parcelable_CreatorIf
		{
			public Parcelable_CreatorAnonymousInnerClassHelper()
			{
			}

			public virtual WST7FISearch createFromParcel(Parcel source)
			{
				return new WST7FISearch(source);
			}

			public virtual WST7FISearch[] newArray(int size)
			{
				return new WST7FISearch[size];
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
