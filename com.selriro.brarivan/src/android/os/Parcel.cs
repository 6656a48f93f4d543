/*
 * A serializable, position-based buffer for flattening Parcelable objects: writers call the write
 * methods and readers call the matching read or create methods. The read methods take no key, so a
 * reader must follow the exact order the writer used. Parcel_Fields holds the int type codes that
 * tag each kind of payload.
 */
using com.selriro.brarivan.j2pcl.io;

namespace android.os
{
  using System;
  
  public interface Parcel : Serializable
  {
	string readString();
	bool[] createBooleanArray();
	int[] createIntegerArray();
	void writeString(String astr);
	void writeBooleanArray(bool[] barray);
	void writeIntegerArray(int[] iarray);
	Parcelable readParcelable(Type clazz);
	int readInt();
	long readLong();
	void writeParcelable(Parcelable aparcel, int i);
	void writeInt(int state);
	void writeLong(long ageInMillis);
	/// <summary>
	/// Takes the non-generic Parcelable_CreatorIf, so one signature serves every Parcelable type.
	/// </summary>
	Parcelable[] createTypedArray(Parcelable_CreatorIf creator);
	void writeTypedArray(Parcelable[] lkds, int i);
	/// <summary>
	/// Nullable doubles let the read and write signatures carry null as well as a number.
	/// </summary>
	double? readDouble();
	void writeDouble(double? prse);
	Bundle readBundle(Type clazz);
	String[] createStringArray();
	void writeStringArray(string[] strings);
	void writeBundle(Bundle b);
	int BrarivanParcelType{get;}
	void seal();
	void rewind();
  }
  
  /// <summary>
  /// Each code is distinct, running from 0x01 to 0x30; 0x08 and 0x12 have no name, so a new code
  /// must take an unused value to avoid a collision.
  /// </summary>
  public static class Parcel_Fields
  {
	  public const int TYPE_ABO = 0x001;
	    public const int TYPE_ABOStatistics = 0x002;
	    public const int TYPE_AppInstance = 0x003;
	    public const int TYPE_BSP = 0x004;
	    public const int TYPE_BSPHistory = 0x005;
	    public const int TYPE_BST = 0x006;
	    public const int TYPE_EKL = 0x007;
	    /// <summary>
	    /// Jumps from 0x07 to 0x09.
	    /// </summary>
	    public const int TYPE_EKLNew = 0x009;
	    /// <summary>
	    /// Literals are two hex digits from here on; 0x0a is 10, the same int as 0x00a.
	    /// </summary>
	    public const int TYPE_EKP = 0x0a;
	    public const int TYPE_EKS = 0x0b;
	    public const int TYPE_EKSStatistics = 0x0c;
	    public const int TYPE_ESP = 0x0d;
	    public const int TYPE_INGREDIENTUpdated = 0x0e;
	    public const int TYPE_LIF = 0x0f;
	    public const int TYPE_LKD = 0x10;
	    public const int TYPE_LST = 0x11;
	    public const int TYPE_PLB = 0x13;
	    public const int TYPE_PRD = 0x14;
	    public const int TYPE_Prefs = 0x15;
	    public const int TYPE_WGR = 0x16;
	    public const int TYPE_WST = 0x17;
	    public const int TYPE_WST4WGRHEADER = 0x18;
	    public const int TYPE_WST4LIFHEADER = 0x19;
	    public const int TYPE_WSTPRSEUpdated = 0x1a;
	    public const int TYPE_INTENT = 0x1b;
	    public const int TYPE_BSPHEADER = 0x1c;
	    public const int TYPE_BSP4MNC = 0x1d;
	    public const int TYPE_MNC = 0x1e;
	    public const int TYPE_LRZ = 0x1f;
	    public const int TYPE_WST7FISEARCH = 0x20;
	    public const int TYPE_S4U = 0x21;
	    public const int TYPE_USRCREDENTIALS = 0x22;
	    public const int TYPE_WUG = 0x23;
	    public const int TYPE_EKF = 0x24;
	    public const int TYPE_EKG = 0x25;
	    public const int TYPE_NBD = 0x26;
	    public const int TYPE_REPORTPERIOD = 0x27;
	    public const int TYPE_REPORTRANGE = 0x28;
	    public const int TYPE_REPORTREPORT = 0x29;
	    public const int TYPE_REPORTQUERY = 0x2a;
	    public const int TYPE_ERZ = 0x2b;
	    public const int TYPE_PRD7SEARCH = 0x2c;
	    public const int TYPE_BSPTINFO = 0x2d;
	    public const int TYPE_BSPTHELP = 0x2e;
	    public const int TYPE_EKPHELP = 0x2f;
	    public const int TYPE_WSTHELP = 0x30;
  }
}
