/*
 * Models a LIF identified by the pair id and zlfId, each stored as ZERO when null, plus names, a
 * picture id, a currency code and a mutable set of LKD entries. Equality and hash use only id and
 * zlfId. instance() relies on this: it builds a probe from the ids and returns the equal entry
 * from a list, or the probe itself. readLKDTable4LIF fills LKDs from parallel arrays once and
 * finds the selected LKD. getAnyLKD4DML then chooses an unlocked LKD. All fields, including the
 * LKD array and the selection, round-trip through a Parcel in one fixed order.
 */
using System;

using com.selriro.brarivan.j2pcl.math;
using com.selriro.brarivan.j2pcl.util;



namespace com.selriro.brarivan.cloud.beans
{
	using Parcel = android.os.Parcel;
	using Parcelable_CreatorIf = android.os.Parcelable_CreatorIf;

	using Parcelable = android.os.Parcelable;
	using android.os;
	using BigDecimal = com.selriro.brarivan.j2pcl.math.BigDecimal;
	using com.selriro.brarivan.j2pcl.util;

	public class LIF : DefaultDataBean<LIF>
	{

		public static readonly Parcelable_Creator<LIF> CREATOR = new Parcelable_CreatorAnonymousInnerClassHelper();

		private class Parcelable_CreatorAnonymousInnerClassHelper : Parcelable_Creator<LIF>, Parcelable_CreatorIf
		{
			public Parcelable_CreatorAnonymousInnerClassHelper()
			{
			}

			public virtual LIF createFromParcel(Parcel source)
			{
				return new LIF(source);
			}

			public virtual LIF[] newArray(int size)
			{
				return new LIF[size];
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

		public readonly BigDecimal id;
		public readonly BigDecimal zlfId;
		public readonly string name;
		public readonly string name2;
		public readonly string strPicId;
		/// <summary>
		/// These three fields are the only mutable state; they are set after construction through
		/// their properties and are still written to the Parcel.
		/// </summary>
		private LKD[] lkds;
		private LKD currentlySelectedLKD;
		private string preferredLFKNr;
		public readonly string wrgcode;

		public LIF(BigDecimal id, BigDecimal zlfId, string name, string name2, BigDecimal picid, string wrgcode)
		{
			this.id = id != null ? id : BigDecimal.ZERO;
			this.zlfId = zlfId != null ? zlfId : BigDecimal.ZERO;
			this.name = name;
			this.name2 = name2;
			// A null or zero picture id is kept as null rather than text; any other value is
			// converted with ConvertX.
			this.strPicId = picid != null && !BigDecimal.ZERO.Equals(picid) ? ConvertX.ToString(picid) : null;
			// Exactly "EUR" is stored as the euro sign; any other code, including null, is kept as
			// given.
			this.wrgcode = "EUR".Equals(wrgcode) ? "€" : wrgcode;
		}

		public LIF(Parcel @in) : base(@in)
		{
			id = new BigDecimal(@in.readString());
			zlfId = new BigDecimal(@in.readString());
			name = @in.readString();
			name2 = @in.readString();
			strPicId = @in.readString();
			// The LKD array and the selected LKD are read with LKD's creator and class, in the
			// order writeToParcel writes them.
			lkds = (LKD[]) @in.createTypedArray(LKD.CREATOR);
			currentlySelectedLKD = (LKD) @in.readParcelable(typeof(LKD));
			preferredLFKNr = @in.readString();
			wrgcode = @in.readString();
		}

		public override void writeToParcel(Parcel dest, int flags)
		{
			base.writeToParcel(dest, flags);
			dest.writeString(id.toPlainString());
			dest.writeString(zlfId.toPlainString());
			dest.writeString(name);
			dest.writeString(name2);
			dest.writeString(strPicId);
			dest.writeTypedArray(lkds, 0);
			dest.writeParcelable(currentlySelectedLKD, 0);
			dest.writeString(preferredLFKNr);
			dest.writeString(wrgcode);
		}

		public override int GetHashCode()
		{
			int result = 1;
			result = 31 * result + ((id == null) ? 0 : id.GetHashCode());
			result = 31 * result + ((zlfId == null) ? 0 : zlfId.GetHashCode());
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
			LIF other = (LIF) obj;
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
			if (zlfId == null)
			{
				if (other.zlfId != null)
				{
					return false;
				}
			}
			else if (!zlfId.Equals(other.zlfId))
			{
				return false;
			}
			return true;
		}

		public virtual LKD[] LKDs
		{
			get
			{
				return lkds;
			}
			set
			{
				this.lkds = value;
			}
		}


		public override string ToString()
		{
			return "LIF [id=" + id + ", zlfId=" + zlfId + ", name=" + name + ", beanStmp=" + new DateTimeMillis(BeanStmp).ToString() + "]";
		}

		/// <summary>
		/// The arrays are parallel and indexed over lfknr.Length, so lkdid, lfkid, lfkinfo and
		/// lfkpin must be at least that long. The table is built only when alif has no LKDs yet;
		/// rows whose lkdid is null or zero are skipped. Otherwise the selection is found by
		/// comparing against a dummy LKD holding sellkdid, which works because LKD equality uses id
		/// only. For example, lkdid {5,0,7} with sellkdid 7 yields two LKDs and returns the one
		/// with id 7. Returns null when nothing matches.
		/// </summary>
		public static LKD readLKDTable4LIF(LIF alif, string[] lfknr, string[] lfkinfo, BigDecimal[] lkdid, string[] lfkpin, BigDecimal[] lfkid, BigDecimal sellkdid)
		{
			J2CVector<LKD> tmp = new J2CVector<LKD>();
			// The dummy carries only sellkdid; LKD stores a null sellkdid as ZERO.
			LKD dummy = new LKD(sellkdid, null, null, null, null, alif.id);
			LKD alkd = null;
			if (alif.LKDs == null && lfknr != null)
			{
				for (int i = 0; i < lfknr.Length; i++)
				{
					if (lkdid[i] != null && !BigDecimal.ZERO.Equals(lkdid[i]))
					{
						LKD ilkd = new LKD(lkdid[i], lfknr[i], lfkid[i], lfkinfo[i], lfkpin[i], alif.id);
						tmp.Add(ilkd);
						if (ilkd.id.Equals(sellkdid))
						{
							alkd = ilkd;
						}
					}
				}
				alif.LKDs = tmp.ToArray();
			}
			// Also covers calls where the table already existed, or where the selected id was not
			// among the new rows.
			if (alkd == null && alif.LKDs != null)
			{
				foreach (LKD lkd in alif.LKDs)
				{
					if (lkd.Equals(dummy))
					{
						alkd = lkd;
						break;
					}
				}
			}
			return alkd;
		}

		public static LIF instance(BigDecimal lifid, J2CList<LIF> liflist)
		{
			return instance(lifid, BigDecimal.ZERO, liflist);
		}

		/// <summary>
		/// The probe has null names, no LKDs and "EUR". IndexOf finds a list entry equal by id and
		/// zlfId; with no match or a null list, the bare probe is returned. The one-argument
		/// overload uses ZERO as zlfId.
		/// </summary>
		public static LIF instance(BigDecimal lifid, BigDecimal zlfid, J2CList<LIF> liflist)
		{
			LIF lif = new LIF(lifid, zlfid, null, null, null, "EUR");
			if (liflist != null)
			{
				int idx;
				if ((idx = liflist.IndexOf(lif)) >= 0)
				{
					return liflist[idx];
				}
			}
			return lif;
		}

		public virtual LKD CurrentlySelectedLKD
		{
			get
			{
				return currentlySelectedLKD;
			}
			set
			{
				this.currentlySelectedLKD = value;
			}
		}


		public virtual string PreferredLFKNr
		{
			get
			{
				return preferredLFKNr;
			}
			set
			{
				this.preferredLFKNr = value;
			}
		}


		/// <summary>
		/// Returns the current selection if it is unlocked. Otherwise it scans LKDs, skipping null
		/// and locked entries: it remembers the first unlocked one and stops at the first whose nr
		/// equals PreferredLFKNr. It returns that match, else the first unlocked one, else null.
		/// Example: A locked, B unlocked with nr 1, C unlocked with nr 2, preferred 2, no
		/// selection: the result is C.
		/// </summary>
		public LKD getAnyLKD4DML()
		{
			LKD alkd = CurrentlySelectedLKD;
			string prefnr = PreferredLFKNr;
			LKD pref = alkd != null && alkd.isUnlocked ? alkd : null;
			LKD any = null;
			if (pref != null)
			{
				return pref;
			}
			if (LKDs == null)
			{
				return null;
			}
			foreach (LKD l in LKDs)
			{
				if (l != null && l.isUnlocked)
				{
					if (any == null)
					{
						any = l;
					}
					if (l.nr.Equals(prefnr))
					{
						pref = l;
						break;
					}
				}
			}
			if (pref == null)
			{
				return any;
			}
			return pref;
		}

		/// <summary>
		/// Because the constructor maps a null id to ZERO, a LIF built with a null id reports false
		/// here; IsZLF behaves the same way for zlfId.
		/// </summary>
		public bool IsLIF
		{
			get
			{
				return !BigDecimal.ZERO.Equals(id);
			}
		}

		public bool IsZLF
		{
			get
			{
				return !BigDecimal.ZERO.Equals(zlfId);
			}
		}

	}

}
