/*
 * Wraps an existing BSP in a second entry that has its own uniqueId and reads and writes its
 * BSPTInfoValue through the wrapped object. The constructor copies the ordinal, id, name, WST0,
 * bstId and BSPTInfoValue of the referenced BSP into the base and passes null for the other base
 * fields. The value, ME figure and HasBSPTInfoValue are taken from refbsp on each call. The entry
 * always reports itself as a remark or header row and as editable, and it parcels uniqueId and
 * refbsp after the base fields.
 */
namespace com.selriro.brarivan.cloud.beans
{
	using Context = android.content.Context;
	using Parcel = android.os.Parcel;
	using Parcelable = android.os.Parcelable;
	using android.os;
	using Parcelable_CreatorIf = android.os.Parcelable_CreatorIf;
	using BigDecimal = com.selriro.brarivan.j2pcl.math.BigDecimal;

	public class BSPTInfo : BSP
	{

		public readonly long uniqueId;

		/// <summary>
		/// Holds the very object passed to the constructor, so setting BSPTInfoValue changes that
		/// BSP; after unparceling it is the BSP freshly read from the Parcel instead.
		/// </summary>
		private readonly BSP refbsp;

		 public BSPTInfo(long guid, BSP refbsp) : base(refbsp.Ordinal, refbsp.id, refbsp.Name, refbsp.WST0, refbsp.bstId, (BigDecimal) null, (string) null, (BigDecimal) null, (BigDecimal) null, (BigDecimal) null, (string) null, (BigDecimal) null, refbsp.BSPTInfoValue)
		 {
		  uniqueId = guid;
		  this.refbsp = refbsp;
		 }

		 /// <summary>
		 /// Reads the base fields, then uniqueId, then refbsp, which is the same order
		 /// writeToParcel writes them.
		 /// </summary>
		 public BSPTInfo(Parcel @in) : base(@in)
		 {
		  uniqueId = @in.readLong();
		  refbsp = (BSP) @in.readParcelable(typeof(BSP));
		 }

		 public override void writeToParcel(Parcel dest, int flags)
		 {
		  base.writeToParcel(dest, flags);
		  dest.writeLong(uniqueId);
		  dest.writeParcelable(refbsp, 0);
		 }

		 public override int GetHashCode()
		 {
		  const int prime = 31;
		  int result = 1;
		  result = prime * result + base.GetHashCode();
		  // Folds the high 32 bits into the low ones before the int cast: for uniqueId 0x100000002
		  // the shift gives 1, the XOR gives 0x100000003, and the cast keeps 3.
		  result = prime * result + (int)(uniqueId ^ (long) ((ulong) uniqueId >> 32));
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
		  BSPTInfo other = (BSPTInfo) obj;
		  // Two entries with different uniqueId values are unequal even when they wrap the same
		  // BSP.
		  if (uniqueId != other.uniqueId)
		  {
		   return false;
		  }
		  return base.Equals(other);
		 }

		 public override string getPrimarySelectionLabel(Context ctx)
		 {
		  // The label is the wrapped BSP's value, not this entry's name.
		  return refbsp.BSPTInfoValue;
		 }

		 public override bool RemarkOrHeader
		 {
			 get
			 {
				  return true;
			 }
		 }

		 public override bool IsBSPTInfoEditable1
		 {
			 get
			 {
				  return true;
			 }
		 }

		 public override string BSPTInfoValue
		 {
			 get
			 {
				  return refbsp.BSPTInfoValue;
			 }
			 set
			 {
				  refbsp.BSPTInfoValue = value;
			 }
		 }


		 public override bool HasBSPTInfoValue
		 {
			 get
			 {
				  return refbsp.HasBSPTInfoValue;
			 }
		 }

		 public override double? getME()
		 {
		  return refbsp.getME();
		 }


		 public static readonly Parcelable_Creator<BSPTInfo> CREATORBSPTINFO = new Parcelable_CreatorAnonymousInnerClassHelper();

        private class Parcelable_CreatorAnonymousInnerClassHelper : Parcelable_Creator<BSPTInfo>, Parcelable_CreatorIf
		{
		 public Parcelable_CreatorAnonymousInnerClassHelper()
		 {
		 }

		 public virtual BSPTInfo createFromParcel(Parcel source)
		 {
		  return new BSPTInfo(source);
		 }

		 public virtual BSPTInfo[] newArray(int size)
		 {
		  return new BSPTInfo[size];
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
