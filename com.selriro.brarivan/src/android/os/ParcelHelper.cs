/*
 * Writing turns each Parcelable into a MemoryParcel that records its runtime type and the values
 * its writeToParcel appends, nesting further parcels for Parcelable and array values. Reading
 * rewinds a parcel, finds the public static CREATOR field of the recorded type by reflection and
 * lets it rebuild the object. The rebuilt object pulls the values back in the order they were
 * written. The two public write methods append the resulting parcel or parcel array to a J2CList.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using com.selriro.brarivan.j2pcl.util;

namespace android.os
{
	/*
	 Flattens Parcelables into in-memory parcels and back. Each parcel keeps the type of the
	 Parcelable it holds, so reading it needs no creator: the type's static CREATOR makes it again.
	 */
	public static class ParcelHelper
	{
		public static Parcelable[] createTypedArray(Parcelable_CreatorIf creator, Parcel[] parcels)
		{
			if (parcels == null)
			{
				return null;
			}
			// With no creator given, the first non-null parcel's type supplies one, so the array
			// gets that element type, such as ABO[]; if every element is null, a plain
			// Parcelable[] is used.
			if (creator == null)
			{
				foreach (Parcel p in parcels)
				{
					if (p != null)
					{
						creator = creatorOf(((MemoryParcel)p).parcelableType);
						break;
					}
				}
			}
			Parcelable[] result = (creator != null) ? creator.newArray0(parcels.Length) : new Parcelable[parcels.Length];
			for (int i = 0; i < parcels.Length; i++)
			{
				// Each element is rebuilt from the type recorded in its own parcel, not from the
				// creator; null parcels give null elements.
				result[i] = readParcelable(null, parcels[i]);
			}
			return result;
		}

		public static Parcelable readParcelable(Type clazz, Parcel parcel)
		{
			if (parcel == null)
			{
				return null;
			}
			// Rewinding lets the same parcel be read more than once; the clazz argument is not
			// used.
			parcel.rewind();
			return creatorOf(((MemoryParcel)parcel).parcelableType).createFromParcel0(parcel);
		}

		public static void writeParcelable(Parcelable value, int flags, J2CList<object> dest)
		{
			dest.Add(toParcel(value, flags));
		}

		public static void writeTypedArray(Parcelable[] value, int flags, J2CList<object> dest)
		{
			dest.Add(toParcels(value, flags));
		}

		private static Parcel toParcel(Parcelable value, int flags)
		{
			if (value == null)
			{
				return null;
			}
			MemoryParcel parcel = new MemoryParcel(value.GetType());
			value.writeToParcel(parcel, flags);
			// Resets the read position, so the first read starts at the first written value.
			parcel.seal();
			return parcel;
		}

		private static Parcel[] toParcels(Parcelable[] value, int flags)
		{
			if (value == null)
			{
				return null;
			}
			Parcel[] parcels = new Parcel[value.Length];
			for (int i = 0; i < value.Length; i++)
			{
				parcels[i] = toParcel(value[i], flags);
			}
			return parcels;
		}

		private static Parcelable_CreatorIf creatorOf(Type type)
		{
			// FlattenHierarchy also finds a CREATOR declared on a base class; a type with none
			// fails with InvalidOperationException.
			FieldInfo creator = type.GetField("CREATOR", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
			if (creator == null)
			{
				throw new InvalidOperationException("no CREATOR in " + type.FullName);
			}
			return (Parcelable_CreatorIf)creator.GetValue(null);
		}

		/*
		 The values in the order they were written; reading takes them in the same order.
		 */
		private sealed class MemoryParcel : Parcel
		{
			internal readonly Type parcelableType;
			/// <summary>
			/// Values are stored boxed, so a read must match the written type exactly: reading an
			/// int with readLong throws InvalidCastException.
			/// </summary>
			private readonly List<object> values = new List<object>();
			private int position = 0;

			internal MemoryParcel(Type parcelableType)
			{
				this.parcelableType = parcelableType;
			}

			private object next()
			{
				// Reading past the last written value throws ArgumentOutOfRangeException from the
				// list indexer.
				return values[position++];
			}

			public string readString()
			{
				return (string)next();
			}

			public bool[] createBooleanArray()
			{
				return (bool[])next();
			}

			public int[] createIntegerArray()
			{
				return (int[])next();
			}

			public void writeString(String astr)
			{
				values.Add(astr);
			}

			public void writeBooleanArray(bool[] barray)
			{
				// Arrays are copied on write, so later changes to the caller's array do not reach
				// the parcel; the read methods return the stored array itself.
				values.Add(barray == null ? null : (bool[])barray.Clone());
			}

			public void writeIntegerArray(int[] iarray)
			{
				values.Add(iarray == null ? null : (int[])iarray.Clone());
			}

			public Parcelable readParcelable(Type clazz)
			{
				return ParcelHelper.readParcelable(clazz, (Parcel)next());
			}

			public int readInt()
			{
				return (int)next();
			}

			public long readLong()
			{
				return (long)next();
			}

			public void writeParcelable(Parcelable aparcel, int i)
			{
				// A nested Parcelable becomes its own MemoryParcel, which is read back through
				// ParcelHelper.readParcelable.
				values.Add(toParcel(aparcel, i));
			}

			public void writeInt(int state)
			{
				values.Add(state);
			}

			public void writeLong(long ageInMillis)
			{
				values.Add(ageInMillis);
			}

			public Parcelable[] createTypedArray(Parcelable_CreatorIf creator)
			{
				return ParcelHelper.createTypedArray(creator, (Parcel[])next());
			}

			public void writeTypedArray(Parcelable[] lkds, int i)
			{
				values.Add(toParcels(lkds, i));
			}

			public double? readDouble()
			{
				return (double?)next();
			}

			public void writeDouble(double? prse)
			{
				values.Add(prse);
			}

			public Bundle readBundle(Type clazz)
			{
				return (Bundle)next();
			}

			public String[] createStringArray()
			{
				return (String[])next();
			}

			public void writeStringArray(string[] strings)
			{
				values.Add(strings == null ? null : (string[])strings.Clone());
			}

			public void writeBundle(Bundle b)
			{
				// A Bundle is kept by reference, not copied.
				values.Add(b);
			}

			public int BrarivanParcelType
			{
				get { return 0; }
			}

			public void seal()
			{
				position = 0;
			}

			public void rewind()
			{
				position = 0;
			}
		}
	}
}
