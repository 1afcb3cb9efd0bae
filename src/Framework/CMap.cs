/*
 * Wraps a Dictionary with three additions: a lookup that returns the default value for a missing
 * key, an add-or-replace Put, and helpers that copy keys or values into a new CList. GetEnumerator
 * exposes the dictionary's own enumerator, so foreach (PutAll included) walks the pairs directly.
 */
using System;
using System.Collections.Generic;

namespace com.dynamsoft.CSharpJavaMerger.Framework
{
    public class CMap<K, V>
    {
        public Dictionary<K, V>.Enumerator GetEnumerator()
        {
            return map.GetEnumerator();
        }

        private Dictionary<K, V> map = null;
        public CMap()
        {
            map = new Dictionary<K, V>();
        }

        /// <summary>
        /// A missing key yields default(V), such as null or 0, so a stored default cannot be told
        /// apart from an absent key. Any exception from the lookup gives the same result.
        /// </summary>
        public V Get(K key)
        {
            V v = default(V);
            try
            {
                map.TryGetValue(key, out v);
            }
            catch
            {
            }
            return v;
        }
        public void Put(K key, V value)
        {
            // Put is the only member that takes this lock.
            lock (map)
            {
                if (map.ContainsKey(key))
                    map[key] = value;
                else
                    map.Add(key, value);
            }
        }

        public void Remove(K key)
        {
            map.Remove(key);
        }

        public bool ContainsKey(K key)
        {
            return map.ContainsKey(key);
        }
        public bool ContainsValue(V value)
        {
            return map.ContainsValue(value);
        }
        public Int32 Size()
        {
            return map.Count;
        }

        public void Clear()
        {
            map.Clear();
        }

        public bool IsEmpty()
        {
            return map.Count == 0;
        }

        /// <summary>
        /// A null or empty source is skipped. Keys already present take the source's value.
        /// </summary>
        public void PutAll(CMap<K, V> cmap)
        {
            if (cmap != null && cmap.Size() != 0)
            {
                foreach (KeyValuePair<K, V> pair in cmap)
                {
                    Put(pair.Key, pair.Value);
                }
            }
        }

        public CList<V> GetValues()
        {
            CList<V> clist = new CList<V>();
            clist.GetValue().AddRange(map.Values);
            return clist;
        }

        public CList<K> GetKeys()
        {
            CList<K> clist = new CList<K>();
            clist.GetValue().AddRange(map.Keys);
            return clist;
        }
    }
}
