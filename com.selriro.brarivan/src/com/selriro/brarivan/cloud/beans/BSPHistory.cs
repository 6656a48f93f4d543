/*
 * Pairs an article with an integer quantity for the basket history. Equality and hash consider
 * only the WST, with two null WSTs counting as equal, so a hashed collection holds one entry per
 * article whatever the quantity. The parcel constructor reads the base fields, the WST and the
 * quantity in the order writeToParcel writes them.
 */
namespace com.selriro.brarivan.cloud.beans
{
	using Parcel = android.os.Parcel;
	using Parcelable = android.os.Parcelable;
	using Parcelable_CreatorIf = android.os.Parcelable_CreatorIf;

	/// <summary>
	/// An article recently put into a basket, with the quantity. Equal by the WST, so the history
	/// keeps one entry per article.
	/// </summary>
	public class BSPHistory : DefaultDataBean<BSPHistory>
	{
		public static readonly android.os.Parcelable_Creator<BSPHistory> CREATOR = new Parcelable_CreatorAnonymousInnerClassHelper();

		private class Parcelable_CreatorAnonymousInnerClassHelper : android.os.Parcelable_Creator<BSPHistory>, Parcelable_CreatorIf
		{
			public Parcelable_CreatorAnonymousInnerClassHelper()
			{
			}

			public virtual BSPHistory createFromParcel(Parcel source)
			{
				return new BSPHistory(source);
			}

			public virtual BSPHistory[] newArray(int size)
			{
				return new BSPHistory[size];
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

		public readonly WST wst;
		/// <summary>
		/// Not part of Equals or GetHashCode, so a later entry for the same article counts as equal
		/// to an earlier one.
		/// </summary>
		public readonly int me;

		public BSPHistory(WST wst, int me)
		{
			this.wst = wst;
			this.me = me;
		}

		public BSPHistory(Parcel @in) : base(@in)
		{
			wst = (WST) @in.readParcelable(typeof(WST));
			me = @in.readInt();
		}

		public override void writeToParcel(Parcel dest, int flags)
		{
			base.writeToParcel(dest, flags);
			dest.writeParcelable(wst, 0);
			dest.writeInt(me);
		}

		/// <summary>
		/// A null WST contributes 0, so the hash is 31 and matches Equals, which treats two nulls
		/// as equal.
		/// </summary>
		public override int GetHashCode()
		{
			int result = 1;
			result = 31 * result + ((wst == null) ? 0 : wst.GetHashCode());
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
			BSPHistory other = (BSPHistory) obj;
			if (wst == null)
			{
				if (other.wst != null)
				{
					return false;
				}
			}
			else if (!wst.Equals(other.wst))
			{
				return false;
			}
			return true;
		}

		public override string ToString()
		{
			return "BSPHistory [wst=" + wst + ", me=" + me + "]";
		}
	}
}
