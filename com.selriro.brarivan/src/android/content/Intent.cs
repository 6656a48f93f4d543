/*
 * Carries an action, flags, a target class and typed extras, with each value type held in its own
 * hashtable. Extras round-trip through two forms: writeToParcel and the Parcel constructor use a
 * fixed field order, while doSerialize and getInstance write and read one object array through the
 * object streams. Parcelable extras are stored as Parcel data made by ParcelHelper and rebuilt on
 * each get. Component builds a new ComponentName from the package context and class on every read.
 */
using System;
using com.selriro.brarivan.j2pcl.util;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

using android.os;
using android.net;
using android.content.pm;

namespace android.content
{
	public class Intent : com.selriro.brarivan.j2pcl.lang.Cloneable, android.os.Parcelable
	{
		private const long serialVersionUID = 8673762820216670189L;

		public const String ACTION_VIEW = "android.intent.action.VIEW";

		/// <summary>
		/// Each value type has its own map, so one key can hold, for example, a string and an int
		/// at the same time without either overwriting the other.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		private readonly Hashtable<String, bool?> booleanValues;
		[DataMember(EmitDefaultValue = false)]
		private readonly Hashtable<String, Int32?> integerValues;
		[DataMember(EmitDefaultValue = false)]
		private readonly Hashtable<String, Int64?> longValues;
		[DataMember(EmitDefaultValue = false)]
		private readonly Hashtable<String, Parcel[]> parcelArrayValues;
		[DataMember(EmitDefaultValue = false)]
		private readonly Hashtable<String, Parcel> parcelableValues;
		[DataMember(EmitDefaultValue = false)]
		private readonly Hashtable<String, Exception> throwableValues;
		[DataMember(EmitDefaultValue = false)]
		private readonly Hashtable<String, String> stringValues;
		[DataMember(EmitDefaultValue = false)]
		private readonly Hashtable<String, String[]> stringArrayValues;
		[DataMember(EmitDefaultValue = false)]
		private String action;
		/// <summary>
		/// addFlags only ORs bits in. Example: FLAG_ACTIVITY_CLEAR_TOP then
		/// FLAG_ACTIVITY_NO_HISTORY gives 0x44000000.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		private Int32 flags;

		public const Int32 FLAG_ACTIVITY_NO_ANIMATION = 0x00010000;
		public const Int32 FLAG_ACTIVITY_CLEAR_TOP = 0x04000000;
		public const Int32 FLAG_ACTIVITY_NO_HISTORY = 0x40000000;

		/// <summary>
		/// Set only by the (Context, Type) constructor. Neither the parcel form nor the serialized
		/// form stores it, so a restored intent has a null package context.
		/// </summary>
		private Context packageContext;
		private Type cls;

		/// <summary>
		/// Only the action is kept. cls stays null, so resolveActivity returns null for such an
		/// intent.
		/// </summary>
		public Intent(String action, android.net.Uri uri) : this()
		{
			this.action = action;
		}

		public Intent(Context packageContext, Type cls)
			: this()
		{
			this.packageContext = packageContext;
			this.cls = cls;
		}
		public Intent() 
			: this(
				new Hashtable<String, bool?>(), 
				new Hashtable<String, Int32?>(), 
				new Hashtable<String, Int64?>(), 
				new Hashtable<String, Parcel[]>(), 
				new Hashtable<String, Parcel>(), 
				new Hashtable<String, Exception>(), 
				new Hashtable<String, String>(), 
				new Hashtable<String, String[]>())
		{

		}

		/// <summary>
		/// Adopts the given maps without copying them; getInstance0 uses this to take over the
		/// deserialized maps.
		/// </summary>
		private Intent(Hashtable<String, bool?> booleanValues,
			Hashtable<String, Int32?> integerValues,
			Hashtable<String, Int64?> longValues,
			Hashtable<String, Parcel[]> parcelArrayValues,
			Hashtable<String, Parcel> parcelableValues,
			Hashtable<String, Exception> throwableValues,
			Hashtable<String, String> stringValues,
			Hashtable<String, String[]> stringArrayValues)
		{
			this.booleanValues = booleanValues;
			this.integerValues = integerValues; 
			this.longValues = longValues;
			this.parcelArrayValues = parcelArrayValues;
			this.parcelableValues = parcelableValues;
			this.throwableValues = throwableValues;
			this.stringValues = stringValues;
			this.stringArrayValues = stringArrayValues;
		}

		public virtual String getStringExtra(String key)
		{
			return stringValues[key];
		}

		public virtual bool getBooleanExtra(String key, bool defval)
		{
			// A null from the lookup yields defval; getLongExtra and getIntExtra follow the same
			// pattern.
			var val = booleanValues[key];
			return (val == null) ? defval : val.Value;
		}

		public virtual Parcelable[] getParcelableArrayExtra(String key)
		{
			// Rebuilds the stored Parcel array through ParcelHelper, passing no creator.
			return android.os.ParcelHelper.createTypedArray((Parcelable_CreatorIf)null, parcelArrayValues[key]);
		}

		public virtual Exception getSerializableExtra(String key)
		{
			return throwableValues[key];
		}

        public virtual String Action {
            get {
                    return action;
            }
            set {
                action = value;
            }
        }

        public virtual void putExtra(String key, String value)
		{
			stringValues[key] = value;
		}

		public virtual void putExtra(String key, String[] value)
		{
			stringArrayValues[key] = value;
		}

		public virtual void putExtra(String key, Parcelable value)
		{
			// writeParcelable appends the parcel into the vector and element 0 is stored. The map
			// therefore holds Parcel data rather than the object, and getParcelableExtra rebuilds
			// it.
			var parcel = new com.selriro.brarivan.j2pcl.util.J2CVector<object>();
			android.os.ParcelHelper.writeParcelable(value, 0, parcel);
			parcelableValues[key] = (Parcel)parcel[0];
		}

		public virtual void putExtra(String key, Parcelable[] value)
		{
			var parcel = new com.selriro.brarivan.j2pcl.util.J2CVector<object>();
			android.os.ParcelHelper.writeTypedArray(value, 0, parcel);
			parcelArrayValues[key] = (Parcel[])parcel[0];
		}

        public virtual void putExtra(String key, long value) {
			longValues[key] = value;
        }

        public virtual void putExtra(String key, Int32 value) {
			integerValues[key] = value;
        }

        public virtual long getLongExtra(String key, long defval) {
			var val = longValues[key];
			return (val == null) ? defval : val.Value;
		}

        public virtual Int32 getIntExtra(String key, Int32 defval) {
			var val = integerValues[key];
			return (val == null) ? defval : val.Value;
		}

        public virtual void addFlags(Int32 flag) {
            flags |= flag;
        }

        /// <summary>
        /// Builds a new ComponentName on each read, even when packageContext and cls are both null,
        /// so callers never get null here.
        /// </summary>
        public virtual ComponentName Component
        {
			get
			{
				return new ComponentName(packageContext, cls);
			}
        }
		public virtual void putExtra(String key, bool value)
		{
			booleanValues[key] = value;
		}

		/// <summary>
		/// pm is not consulted; the result depends only on whether a target class is set.
		/// </summary>
		public virtual ComponentName resolveActivity(PackageManager pm) {
			return (cls != null) ? Component : null;
        }

		public virtual int describeContents()
		{
			return 0;
		}

		/// <summary>
		/// Fields are written in this order: class name; string keys and values; int keys then
		/// ints; bool keys then one-element bool arrays; action; flags; long keys then longs;
		/// string-array keys then arrays; parcelable keys then parcelables; parcel-array keys then
		/// typed arrays. The Parcel constructor reads in the same order, so both must change
		/// together. Exception extras are not part of this form.
		/// </summary>
		public virtual void writeToParcel(android.os.Parcel dest, Int32 flags)
		{
			String[] sKeys = new String[stringValues.Keys.Count];
			String[] sValues = new String[sKeys.Length];

			stringValues.Keys.CopyTo(sKeys, 0);
			for (Int32 i = 0; i < sKeys.Length; i++)
				sValues[i] = stringValues[sKeys[i]];

			// The assembly-qualified name lets Type.GetType resolve the class when it is read
			// back; an empty string is written when no class is set.
			dest.writeString((cls != null) ? cls.AssemblyQualifiedName : "");
			dest.writeStringArray(sKeys);
			dest.writeStringArray(sValues);

			String[] iKeys = new String[integerValues.Keys.Count];
			integerValues.Keys.CopyTo(iKeys, 0);

			dest.writeStringArray(iKeys);
			for (Int32 i = 0; i < iKeys.Length; i++)
				dest.writeInt(integerValues[iKeys[i]].Value);

			String[] bKeys = new String[booleanValues.Keys.Count];
			booleanValues.Keys.CopyTo(bKeys, 0);

			dest.writeStringArray(bKeys);
			for (Int32 i = 0; i < bKeys.Length; i++)
				dest.writeBooleanArray(new bool[] { booleanValues[bKeys[i]].Value });

			dest.writeString(action);
			dest.writeInt(this.flags);

			String[] lKeys = new String[longValues.Keys.Count];
			longValues.Keys.CopyTo(lKeys, 0);

			dest.writeStringArray(lKeys);
			for (Int32 i = 0; i < lKeys.Length; i++)
				dest.writeLong(longValues[lKeys[i]].Value);

			String[] saKeys = new String[stringArrayValues.Keys.Count];
			stringArrayValues.Keys.CopyTo(saKeys, 0);

			dest.writeStringArray(saKeys);
			for (Int32 i = 0; i < saKeys.Length; i++)
				dest.writeStringArray(stringArrayValues[saKeys[i]]);

			String[] pKeys = new String[parcelableValues.Keys.Count];
			parcelableValues.Keys.CopyTo(pKeys, 0);

			dest.writeStringArray(pKeys);
			for (Int32 i = 0; i < pKeys.Length; i++)
				dest.writeParcelable(getParcelableExtra(pKeys[i]), 0);

			String[] paKeys = new String[parcelArrayValues.Keys.Count];
			parcelArrayValues.Keys.CopyTo(paKeys, 0);

			dest.writeStringArray(paKeys);
			for (Int32 i = 0; i < paKeys.Length; i++)
				dest.writeTypedArray(getParcelableArrayExtra(paKeys[i]), 0);
		}

		public Intent(android.os.Parcel @in)
		{

			booleanValues = new Hashtable<String, bool?>();
			integerValues = new Hashtable<String, Int32?>();
			longValues = new Hashtable<String, Int64?>();
			parcelArrayValues = new Hashtable<String, Parcel[]>();
			parcelableValues = new Hashtable<String, Parcel>();
			throwableValues = new Hashtable<String, Exception>();
			stringValues = new Hashtable<String, String>();
			stringArrayValues = new Hashtable<String, String[]>();

			string cls = @in.readString();
			// An empty class name leaves cls null. Type.GetType returns null when the name cannot
			// be resolved, so an unknown class also ends as null.
			if (!android.text.TextUtils.isEmpty(cls))
				this.cls = Type.GetType(cls);

			String[] sKeys = @in.createStringArray();
			String[] sValues = @in.createStringArray();

			for (Int32 i = 0; i < sKeys.Length; i++)
				stringValues[sKeys[i]] = sValues[i];

			String[] iKeys = @in.createStringArray();
			for (Int32 i = 0; i < iKeys.Length; i++)
				integerValues[iKeys[i]] = @in.readInt();

			String[] bKeys = @in.createStringArray();
			for (Int32 i = 0; i < bKeys.Length; i++)
				booleanValues[bKeys[i]] = @in.createBooleanArray()[0];

			action = @in.readString();
			flags = @in.readInt();

			String[] lKeys = @in.createStringArray();
			for (Int32 i = 0; i < lKeys.Length; i++)
				longValues[lKeys[i]] = @in.readLong();

			String[] saKeys = @in.createStringArray();
			for (Int32 i = 0; i < saKeys.Length; i++)
				stringArrayValues[saKeys[i]] = @in.createStringArray();

			String[] pKeys = @in.createStringArray();
			// putExtra parcels the read objects again, so they are stored as Parcel data, as after
			// a normal putExtra.
			for (Int32 i = 0; i < pKeys.Length; i++)
				putExtra(pKeys[i], @in.readParcelable(null));

			String[] paKeys = @in.createStringArray();
			for (Int32 i = 0; i < paKeys.Length; i++)
				putExtra(paKeys[i], @in.createTypedArray(null));
		}

		public virtual Parcelable getParcelableExtra(String key)
		{
			return android.os.ParcelHelper.readParcelable(null, parcelableValues[key]);
		}

		public virtual void putExtra(String key, Exception value)
		{
			throwableValues[key] = value;
		}

		public virtual String[] getStringArrayExtra(String key)
		{
			return stringArrayValues[key];
		}

		/// <summary>
		/// Creator used by parcel readers: createFromParcel runs the Parcel constructor, and
		/// newArray returns an array of nulls of the given size.
		/// </summary>
		public static readonly Parcelable_Creator<Intent> CREATOR = new Parcelable_CreatorAnonymousInnerClassHelper();

		private class Parcelable_CreatorAnonymousInnerClassHelper : Parcelable_Creator<Intent>, Parcelable_CreatorIf
		{
			public Parcelable_CreatorAnonymousInnerClassHelper()
			{
				
			}

			public virtual Intent createFromParcel(Parcel source)
			{
				return new Intent(source);
			}

			public virtual Intent[] newArray(Int32 size)
			{
				return new Intent[size];
			}

			/// <summary>
			/// Non-generic forms for callers that hold the creator as Parcelable_CreatorIf; they
			/// forward to the typed methods.
			/// </summary>
			public virtual Parcelable createFromParcel0(Parcel source)
			{
				return createFromParcel(source);
			}

			public virtual Parcelable[] newArray0(Int32 size)
			{
				return newArray(size);
			}
		}

		#region ### SERIALIZED ###
		/// <summary>
		/// Serializes the intent into a byte array
		/// </summary>
		/// <returns></returns>
		public virtual sbyte[] doSerialize() {

			// Any exception is logged under the tag "intent" and null is returned, so callers must
			// check for null.
			try {
				return this.doSerialize0();
			} catch (Exception e) {
				android.util.Log.e("intent", "unhandled exception", e);
			}
			return null;
		}

		private sbyte[] doSerialize0() {

			// getInstance0 reads this layout back by index: 0 to 7 are the maps in the private
			// constructor's order, 8 is the action with null written as an empty string, 9 is the
			// flags, and 10 is the class, or this intent's own type when none is set.
			var values = new object[] {
				booleanValues, 
				integerValues, 
				longValues,
				parcelArrayValues,
				parcelableValues,
				throwableValues,
				stringValues, 
				stringArrayValues,
				(action!=null)?action:"",
				flags,
				(cls!=null)?cls:this.GetType()
			};

			var of = new com.selriro.brarivan.j2pcl.io.ByteArrayOutputStream();
			var oos = new com.selriro.brarivan.j2pcl.io.ObjectOutputStream(of);
			oos.writeObject(values);
			oos.flush();
			oos.close();

			return of.toByteArray();
		}

		/// <summary>
		/// Deseriealize instance from binary objects
		/// </summary>
		/// <param name="binObjects"></param>
		/// <returns></returns>
		public static Intent getInstance(sbyte[] binObjects) {

			try {
				return getInstance0(binObjects);
			} catch (Exception e) {
				android.util.Log.e("intent", "unhandled exception", e);
			}
			return null;
		}

		private static Intent getInstance0(sbyte[] binObjects) {

			var iis = new com.selriro.brarivan.j2pcl.io.ObjectInputStream(new com.selriro.brarivan.j2pcl.io.ByteArrayInputStream(binObjects));
			// Reads the whole value as an object array. A cast below that does not match throws,
			// and getInstance turns that into null.
			var values = (object[])iis.readObject(TypeHelper.TYPEOF_O_A);
			iis.close();

			// A type assignable to Intent marks the placeholder written when no class was set, so
			// cls goes back to null. A null action comes back as an empty string.
			return new Intent(
				(Hashtable<String, bool?>)values[0], 
				(Hashtable<String, Int32?>)values[1], 
				(Hashtable<String, Int64?>)values[2], 
				(Hashtable<String, Parcel[]>)values[3], 
				(Hashtable<String, Parcel>)values[4], 
				(Hashtable<String, Exception>)values[5], 
				(Hashtable<String, String>)values[6], 
				(Hashtable<String, String[]>)values[7]){
				action = (String)values[8],
				flags = (Int32)values[9],
				cls = typeof(Intent).IsAssignableFrom((Type)values[10]) ? null : (Type)values[10]
			};
		}
		#endregion

	}
}
