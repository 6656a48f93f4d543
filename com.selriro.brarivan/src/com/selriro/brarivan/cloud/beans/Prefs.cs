/*
 * Keeps preference values in two in-memory maps, one for strings and one for longs, and mirrors
 * them into Android SharedPreferences once SharedPrefs has been set. Reads check the map first,
 * then fall back to SharedPreferences and cache any hit; writes always update the map and reach
 * SharedPreferences only when persistent is true. Every member locks on longMap, which serves as
 * the single guard for both maps and the SharedPreferences reference. Only the maps are parcelled,
 * so a rebuilt instance has no SharedPreferences until SharedPrefs is set again.
 */
using System.Collections.Generic;

using com.selriro.brarivan.cloud.model;
using com.selriro.brarivan.j2pcl.util;

namespace com.selriro.brarivan.cloud.beans
{
	public class Prefs : DefaultDataBean<Prefs>
	{
		private readonly Hashtable<string, string> stringMap;
		private readonly Hashtable<string, long?> longMap;
		private android.content.SharedPreferences sharedPrefs;

		public Prefs() : base()
		{
			stringMap = new Hashtable<string, string>();
			longMap = new Hashtable<string, long?>();
		}

		public Prefs(android.os.Parcel _in) : base(_in)
		{
			// Maps are read in the same order writeToParcel writes them: strings first, then
			// longs.
			stringMap = FoodAppUtils.readStringMap(_in);
			longMap = FoodAppUtils.readLongMap(_in);
		}

		public override void writeToParcel(android.os.Parcel dest, int flags) {
			base.writeToParcel(dest, flags);

			lock(longMap) {
				FoodAppUtils.writeStringMap(stringMap, dest);
				FoodAppUtils.writeLongMap(longMap, dest);
			}
		}

		public virtual string getPrefString(string param, string defvalue)
		{
			lock(longMap)
			{
				if (stringMap.ContainsKey(param))
				{
					return stringMap[param];
				}
				string v = sharedPrefs != null ? sharedPrefs.getString(param, null) : null;
				if (v != null)
				{
					stringMap[param] = v;
					return v;
				}
				// The default is returned but not cached, so a later call with another default
				// returns that other default.
				return defvalue;
			}
		}

		public virtual long getPrefLong(string param, long defvalue)
		{
			lock(longMap)
			{
				if (longMap.ContainsKey(param))
				{
					return longMap[param].Value;
				}
				// -987654321 marks absence, so a stored value equal to it is treated as missing
				// and defvalue is returned.
				long v = sharedPrefs != null ? sharedPrefs.getLong(param, -987654321L) : -987654321L;
				if (v != -987654321L)
				{
					longMap[param] = v;
					return v;
				}
				return defvalue;
			}
		}

		public virtual void putPrefString(string param, string value, bool persistent)
		{
			lock(longMap)
			{
				stringMap[param] = value;
				if (persistent && sharedPrefs != null)
				{
					android.content.SharedPreferences.Editor editor = sharedPrefs.edit();
					editor.putString(param, value);
					editor.commit();
				}
			}
		}

		public virtual void putPrefLong(string param, long value, bool persistent)
		{
			lock(longMap)
			{
				longMap[param] = value;
				if (persistent && sharedPrefs != null)
				{
					android.content.SharedPreferences.Editor editor = sharedPrefs.edit();
					editor.putLong(param, value);
					editor.commit();
				}
			}
		}

		public virtual void removePref(string param, bool persistent)
		{
			lock(longMap)
			{
				// The key is removed from both maps, since the same name can live in either.
				stringMap.Remove(param);
				longMap.Remove(param);
				if (persistent && sharedPrefs != null)
				{
					android.content.SharedPreferences.Editor editor = sharedPrefs.edit();
					editor.remove(param);
					editor.commit();
				}
			}
		}

		public virtual android.content.SharedPreferences SharedPrefs
		{
			set
			{
				lock(longMap)
				{
					sharedPrefs = value;
				}
			}
		}

		public override string ToString()
		{
			lock(longMap)
			{
				return "Prefs [stringMap=" + stringMap + ", longMap=" + longMap + ", sharedPrefs=" + sharedPrefs + "]";
			}
		}

		public static readonly android.os.Parcelable_Creator<Prefs> CREATOR = new ParcelableCreator();

		private class ParcelableCreator : android.os.Parcelable_Creator<Prefs>, android.os.Parcelable_CreatorIf
		{
			public virtual Prefs createFromParcel(android.os.Parcel source)
			{
				return new Prefs(source);
			}

			public virtual Prefs[] newArray(int size)
			{
				return new Prefs[size];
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
