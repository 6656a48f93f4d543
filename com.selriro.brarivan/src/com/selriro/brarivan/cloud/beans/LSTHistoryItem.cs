/*
 * Pairs a LIF with an LKD as an immutable value whose equality and hash combine both parts, each
 * of which may be null. LIF compares by id and zlfId and LKD by id only, so two items match
 * whenever those ids match, whatever their names or lock state.
 */
using System;

namespace com.selriro.brarivan.cloud.beans
{
	using Parcel = android.os.Parcel;

	using ContentValues = android.content.ContentValues;

	public class LSTHistoryItem
	{
		private readonly LIF lif;
		private readonly LKD lkd;

		public LSTHistoryItem(LIF lif, LKD lkd)
		{
			this.lif = lif;
			this.lkd = lkd;
		}

		/// <summary>
		/// The hash is 31*(31+lifHash)+lkdHash, with a null part counting as 0.
		/// </summary>
		public override int GetHashCode()
		{
			int result = 1;
			result = 31 * result + ((lif == null) ? 0 : lif.GetHashCode());
			result = 31 * result + ((lkd == null) ? 0 : lkd.GetHashCode());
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
			LSTHistoryItem other = (LSTHistoryItem) obj;
			if (lif == null)
			{
				if (other.lif != null)
				{
					return false;
				}
			}
			else if (!lif.Equals(other.lif))
			{
				return false;
			}
			if (lkd == null)
			{
				if (other.lkd != null)
				{
					return false;
				}
			}
			else if (!lkd.Equals(other.lkd))
			{
				return false;
			}
			return true;
		}
	}
}
