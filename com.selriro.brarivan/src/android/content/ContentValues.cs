using System.Collections.Generic;

namespace android.content
{
    #region ### UI ###
    public class ContentValues {
		// Dictionary version of the onbject, should work on all platforms..
		readonly Dictionary<string, object> _dictionary = new Dictionary<string, object>();

		public virtual void put(string id, long l)
		{
			_dictionary[id] = l;
		}

		public virtual void put(string id, string s)
		{
			_dictionary[id] = s;
		}

		public object Value(string key)
		{
			return _dictionary[key];
		}

		/// <summary>
		/// Gets the keys.
		/// </summary>
		/// <value>The keys.</value>
		public IEnumerable<string> Keys
		{
			get
			{
				return _dictionary.Keys;
			}
		}

		/// <summary>
		/// Gets the count.
		/// </summary>
		/// <value>The count.</value>
		public int Count
		{
			get
			{
				return _dictionary.Count;
			}
		}
	}
    #endregion
}
