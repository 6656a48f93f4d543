using System.Collections.Generic;

namespace com.selriro.brarivan.j2pcl.util
{
	/// <summary>
	/// A java.util.Hashtable over a Dictionary: reading a missing key gives the default value (null) as in Java.
	/// </summary>
	public class Hashtable<K, V> : Dictionary<K, V>
	{
		public Hashtable()
		{
		}

		public Hashtable(int capacity) : base(capacity)
		{
		}

		public new V this[K key]
		{
			get
			{
				V v;
				return TryGetValue(key, out v) ? v : default(V);
			}
			set
			{
				base[key] = value;
			}
		}
	}
}
