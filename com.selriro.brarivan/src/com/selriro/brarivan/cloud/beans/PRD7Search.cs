/*
 * Carries the parameters of a product search (id, selected ERZ, search text, an LRZ id and a flag)
 * and can be written to and rebuilt from an Android Parcel. The public constructor fills the
 * readonly fields, while the patched search pattern is set afterwards through its property and
 * travels with the bean in the parcel. The parcel constructor must read the fields in exactly the
 * order writeToParcel writes them, after the base class has handled its own part. Identity rests
 * on the id alone.
 */
using System;
using com.selriro.brarivan.j2pcl.math;
using com.selriro.brarivan.j2pcl.util;
using com.selriro.brarivan.cloud.model;

namespace com.selriro.brarivan.cloud.beans
{

	public class PRD7Search : DefaultDataBean<PRD7Search>
	{
	  public const int MAXROWS = 100;

	  public readonly BigDecimal id;
	  public readonly ERZ selectedERZ;
	  public readonly string search;
	  public readonly BigDecimal lrzId;
	  public readonly bool selectLRZ;

	  private string patchedSearchPattern;

	  public PRD7Search(BigDecimal id, ERZ selectedERZ, string search, BigDecimal lrzId, bool selectLRZ)
	  {
		// A null id becomes ZERO so writeToParcel can call toPlainString on it.
		this.id = id != null ? id: BigDecimal.ZERO;
		this.selectedERZ = selectedERZ;
		this.search = search;
		this.lrzId = lrzId;
		this.selectLRZ = selectLRZ;
	  }

	  public PRD7Search(android.os.Parcel _in) : base(_in)
	  {
		id = new BigDecimal(_in.readString());
		selectedERZ = (ERZ) _in.readParcelable(typeof(ERZ));
		search = _in.readString();
		lrzId = new BigDecimal(_in.readString());
		patchedSearchPattern = _in.readString();
		// The flag travels as a one-element boolean array, matching writeBooleanArray in
		// writeToParcel.
		selectLRZ = _in.createBooleanArray()[0];
	  }

	  public override void writeToParcel(android.os.Parcel dest, int flags)
	  {
		base.writeToParcel(dest, flags);
		dest.writeString(id.toPlainString());
		dest.writeParcelable(selectedERZ, 0);
		dest.writeString(search);
		dest.writeString(lrzId.toPlainString());
		dest.writeString(patchedSearchPattern);
		dest.writeBooleanArray(new bool[]{selectLRZ});
	  }

	  /// <summary>
	  /// Hash and Equals use only id, so two searches with the same id but different text compare
	  /// equal.
	  /// </summary>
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
		PRD7Search other = (PRD7Search) obj;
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

	  public string PatchedSearchPattern
	  {
		  get
		  {
			return patchedSearchPattern;
		  }
		  set
		  {
			this.patchedSearchPattern = value;
		  }
	  }

	  /// <summary>
	  /// Creator used by Android to rebuild instances from a Parcel; the methods ending in 0
	  /// forward to the typed ones.
	  /// </summary>
	  public static readonly android.os.Parcelable_Creator<PRD7Search> CREATOR = new ParcelableCreator();

	  private class ParcelableCreator : android.os.Parcelable_Creator<PRD7Search>, android.os.Parcelable_CreatorIf
	  {
		public virtual PRD7Search createFromParcel(android.os.Parcel source)
		{
		  return new PRD7Search(source);
		}

		public virtual PRD7Search[] newArray(int size)
		{
		  return new PRD7Search[size];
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
