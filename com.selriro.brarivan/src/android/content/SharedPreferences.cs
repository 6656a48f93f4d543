/*
 * Offers typed key/value settings over an IDeferredPreferences store supplied by a subclass. Reads
 * look a key up in the store's Values and fall back to the caller's default when it is absent or
 * null. Writes are staged in a single editor, created lazily and reused, which applies removals
 * and puts to Values together on commit, asks the store to commit, and then clears itself.
 */
using System.Collections.Generic;
using com.selriro.brarivan.j2pcl.util;
namespace android.content
{
	using IDeferredPreferences = android.util.IDeferredPreferences;
	public abstract class SharedPreferences
	{
		public interface Editor
		{
			void putBoolean(string key, bool value);
			void putInt(string key, int value);
			void putLong(string key, long value);
			void putString(string key, string value);
			void rollback();
			void commit();
			void remove(string key);
		}
		/// <summary>
		/// Holds staged changes in one table per value type plus a list of keys to delete, touching
		/// the store only in commit.
		/// </summary>
		private class EditorStandalone : Editor
		{
			public EditorStandalone(SharedPreferences outerInstance)
			{
				this.outerInstance = outerInstance;
			}

			private readonly SharedPreferences outerInstance;

			private readonly Hashtable<string, bool?> iBooleanValues = new Hashtable<string, bool?>();
			private readonly Hashtable<string, int?> iIntegerValues = new Hashtable<string, int?>();
			private readonly Hashtable<string, long?> iLongValues = new Hashtable<string, long?>();
			private readonly Hashtable<string, string> iStringValues = new Hashtable<string, string>();
			private readonly J2CVector<string> iVRemove = new J2CVector<string>();

			public virtual void putBoolean(string key, bool value)
			{
				// Taking the key off the removal list lets a put made after remove(key) win, so
				// the value is stored rather than deleted.
				iVRemove.Remove(key);
				iBooleanValues[key] = new bool?(value);
			}

			public virtual void putInt(string key, int value)
			{
				iVRemove.Remove(key);
				iIntegerValues[key] = new int?(value);
			}

			public virtual void putLong(string key, long value)
			{
				iVRemove.Remove(key);
				iLongValues[key] = new long?(value);
			}

			public virtual void putString(string key, string value)
			{
				iVRemove.Remove(key);
				iStringValues[key] = value;
			}

			public virtual void rollback()
			{
				iVRemove.Clear();
				iStringValues.Clear();
				iBooleanValues.Clear();
				iLongValues.Clear();
				iIntegerValues.Clear();
			}

			public virtual void commit()
			{
				// Removals run before any put is written, so they never wipe a value staged in
				// this batch.
				IEnumerator<string> removed = (IEnumerator<string>) iVRemove.GetEnumerator();
				while (removed.MoveNext())
				{
					string key = removed.Current;
					if (outerInstance._settings.Values.ContainsKey(key))
					{
						outerInstance._settings.Values.Remove(key);
					}
				}
				// Each later loop overwrites the earlier ones, so a key put both as a string and
				// as an int is stored as the int, because ints are written last.
				foreach (string key in iStringValues.Keys)
				{
					outerInstance._settings.Values[key] = iStringValues[key];
				}
				foreach (string key in iBooleanValues.Keys)
				{
					outerInstance._settings.Values[key] = iBooleanValues[key];
				}
				foreach (string key in iLongValues.Keys)
				{
					outerInstance._settings.Values[key] = iLongValues[key];
				}
				foreach (string key in iIntegerValues.Keys)
				{
					outerInstance._settings.Values[key] = iIntegerValues[key];
				}
				// The store's commit runs only after every staged change is in Values, and
				// rollback then empties the editor for its next use.
				outerInstance._settings.commit();
				rollback();
			}

			public virtual void remove(string key)
			{
				// Removing before adding keeps the key in the list once, however many times remove
				// is called.
				iVRemove.Remove(key);
				iVRemove.Add(key);
				// Dropping any staged put makes remove after put win.
				iStringValues.Remove(key);
				iBooleanValues.Remove(key);
				iLongValues.Remove(key);
				iIntegerValues.Remove(key);
			}

		}

		private readonly IDeferredPreferences _settings;
		private SharedPreferences.Editor editor;

		protected SharedPreferences(IDeferredPreferences asettings)
		{
			_settings = asettings;
		}

		// Returns the Editor for these preferences, through which you can make
		// modifications to the data in the preferences and atomically commit those
		// changes back to the SharedPreferences object.
		//
		// <p>Note that you <em>must</em> call {@link Editor#commit} to have any
		// changes you perform in the Editor actually show up in the
		// SharedPreferences.
		public virtual SharedPreferences.Editor edit()
		{
			// There is only one editor per instance; later calls return the same object after
			// rollback, so uncommitted changes from an earlier edit() are discarded.
			if (editor == null)
			{
				return (editor = new SharedPreferences.EditorStandalone(this));
			}
			editor.rollback();
			return editor;
		}

		public virtual bool getBoolean(string key, bool defval)
		{
			// A missing key gives null, which yields defval; the same pattern holds in the other
			// getters.
			bool? b = (bool?) (_settings.Values.ContainsKey(key) ? _settings.Values[key] : null);
			return (!b.HasValue) ? defval : b.Value;
		}

		public virtual string getString(string key, string defval)
		{
			string str = (string) (_settings.Values.ContainsKey(key) ? _settings.Values[key] : null);
			return (str == null) ? defval : str;
		}

		public virtual long getLong(string key, long defval)
		{
			long? l = (long?) (_settings.Values.ContainsKey(key) ? _settings.Values[key] : null);
			return (!l.HasValue) ? defval : l.Value;
		}

		public virtual int getInt(string key, int defval)
		{
			int? i = (int?) (_settings.Values.ContainsKey(key) ? _settings.Values[key] : null);
			return (!i.HasValue) ? defval : i.Value;
		}
	}
}
