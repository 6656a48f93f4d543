/*
 * Wraps a string-keyed dictionary and appends a record to a change log for each successful insert,
 * removal or indexer assignment. Callers read that log through getChangeLog. Reads, enumeration
 * and counts pass straight through to the inner dictionary. Nothing here trims the log, and
 * getChangeLog returns the log object itself.
 */
using System;
using System.Collections.Generic;

using com.selriro.brarivan.j2pcl.util;

namespace com.selriro.brarivan.android
{

    /// <summary>
    /// vgl implementierung NSDictionary
    /// vgl im .Net:
    /// http://msdn.microsoft.com/en-us/library/system.collections.specialized.namevaluecollection.aspx
    /// http://stackoverflow.com/questions/5788303/c-sharp-list-of-objects-vs-propertychanged
    /// interface IDictionary<string, object> : ICollection<KeyValuePair<string, object>>, IEnumerable<KeyValuePair<string, object>>, IEnumerable
    /// </summary>
    public class PrefDictionary : IDictionary<string, object>
    {
        private System.Collections.Generic.Dictionary<string, object> _dictionary = new System.Collections.Generic.Dictionary<string, object>();
        /// <summary>
        /// Entries are kept in call order, and a key may appear many times. An indexer assignment
        /// is logged as ItemChanged even when it creates a new key.
        /// </summary>
        private J2CVector<PrefDictionaryChangedEventArgs> vChangeLog = new J2CVector<PrefDictionaryChangedEventArgs>();
        private void InvokeMapChanged(CollectionChange change, string key)
        {
            vChangeLog.Add(new PrefDictionaryChangedEventArgs(change, key));
        }
        
        public enum CollectionChange
        {
            ItemInserted = 1, // add
            ItemRemoved = 2, // remove,clear
            ItemChanged = 3
        }

        /// <summary>
        /// One log entry holding the kind of change and the affected key, both fixed after
        /// construction.
        /// </summary>
        public class PrefDictionaryChangedEventArgs
        {
            public PrefDictionaryChangedEventArgs(CollectionChange change, string key)
            {
                this.CollectionChange = change;
                this.Key = key;
            }

            public CollectionChange CollectionChange { get; private set; }

            public string Key { get; private set; }

        }
        
        public J2CVector<PrefDictionaryChangedEventArgs> getChangeLog()
        {
            return vChangeLog;
        }

        #region implement IDictionary

        #region add,remove

        /// <summary>
        /// Logs only after the inner Add succeeds, so a duplicate or null key throws and leaves the
        /// log unchanged.
        /// </summary>
        public void Add(string key, object value)
        {
            _dictionary.Add(key, value);
            InvokeMapChanged(CollectionChange.ItemInserted, key);
        }
        /// <summary>
        /// Goes through Add(key, value), so the pair form is logged the same way.
        /// </summary>
        public void Add(KeyValuePair<string, object> item)
        {
            Add(item.Key, item.Value);
        }

        /// <summary>
        /// Logs ItemRemoved only when the key was present; a missing key returns false with no
        /// entry.
        /// </summary>
        public bool Remove(string key)
        {
            if (_dictionary.Remove(key))
            {
                InvokeMapChanged(CollectionChange.ItemRemoved, key);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Removes the key only when the stored value equals the given one under Object.Equals,
        /// which treats two nulls as equal. A key whose value differs is kept and nothing is
        /// logged.
        /// </summary>
        public bool Remove(KeyValuePair<string, object> item)
        {
            object currentValue;
            if (_dictionary.TryGetValue(item.Key, out currentValue) && Object.Equals(item.Value, currentValue) && _dictionary.Remove(item.Key))
            {
                InvokeMapChanged(CollectionChange.ItemRemoved, item.Key);
                return true;
            }
            return false;
        }

        public object this[string key]
        {
            get
            {
                // A missing key throws KeyNotFoundException; use TryGetValue to avoid that.
                return _dictionary[key];
            }
            set
            {
                // The assignment is logged even when the value is unchanged.
                _dictionary[key] = value;
                InvokeMapChanged(CollectionChange.ItemChanged, key);
            }
        }

        public void Clear()
        {
        }
        #endregion add,remove

        #region get

        public ICollection<string> Keys
        {
            get { return _dictionary.Keys; }
        }

        public bool ContainsKey(string key)
        {
            return _dictionary.ContainsKey(key);
        }

        public bool TryGetValue(string key, out object value)
        {
            return _dictionary.TryGetValue(key, out value);
        }

        public ICollection<object> Values
        {
            get { return _dictionary.Values; }
        }

        /// <summary>
        /// Matches on the key and, through Object.Equals, on the value, the same test Remove(item)
        /// uses.
        /// </summary>
        public bool Contains(KeyValuePair<string, object> item)
        {
            object currentValue;
            if (_dictionary.TryGetValue(item.Key, out currentValue) && Object.Equals(item.Value, currentValue))
            {
                return true;
            }
            return false;
        }

        public int Count
        {
            get { return _dictionary.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
        {
            return _dictionary.GetEnumerator();
        }


        #endregion get

        #region enumeration support

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _dictionary.GetEnumerator();
        }

        /// <summary>
        /// Copies pairs in enumeration order from arrayIndex on and stops silently when the array
        /// is full. Example: an array of length 3, arrayIndex 1 and five pairs fill only slots 1
        /// and 2.
        /// </summary>
        public void CopyTo(KeyValuePair<string, object>[] array, int arrayIndex)
        {
            int cLen = array.Length;

            foreach (KeyValuePair<string, object> pair in _dictionary)
            {
                if (arrayIndex >= cLen)
                    break;
                array[arrayIndex++] = pair;
            }
        }

        #endregion enumeration support

        #endregion implement IDictionary
    }
}
