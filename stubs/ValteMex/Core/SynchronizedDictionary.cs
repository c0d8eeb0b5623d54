// Stand-in for ValteMex.Common.Collections.SynchronizedDictionary: a dictionary wrapper whose every
// call takes the lock SyncObject, which callers also lock for compound operations.
using System.Collections;
using System.Collections.Generic;

namespace ValteMex.Common.Collections
{
    public class SynchronizedDictionary<TKey, TValue> : IDictionary<TKey, TValue>
    {
        private readonly IDictionary<TKey, TValue> _inner;
        private readonly object _syncObject = new object();

        public SynchronizedDictionary(IDictionary<TKey, TValue> dictionary)
        {
            _inner = dictionary;
        }

        public object SyncObject { get { return _syncObject; } }

        public TValue this[TKey key]
        {
            get { lock (_syncObject) return _inner[key]; }
            set { lock (_syncObject) _inner[key] = value; }
        }

        /// <summary>A snapshot of the keys.</summary>
        public ICollection<TKey> Keys { get { lock (_syncObject) return new List<TKey>(_inner.Keys); } }

        /// <summary>A snapshot of the values.</summary>
        public ICollection<TValue> Values { get { lock (_syncObject) return new List<TValue>(_inner.Values); } }

        public int Count { get { lock (_syncObject) return _inner.Count; } }

        public bool IsReadOnly { get { return _inner.IsReadOnly; } }

        public void Add(TKey key, TValue value) { lock (_syncObject) _inner.Add(key, value); }

        public void Add(KeyValuePair<TKey, TValue> item) { lock (_syncObject) _inner.Add(item); }

        public void Clear() { lock (_syncObject) _inner.Clear(); }

        public bool Contains(KeyValuePair<TKey, TValue> item) { lock (_syncObject) return _inner.Contains(item); }

        public bool ContainsKey(TKey key) { lock (_syncObject) return _inner.ContainsKey(key); }

        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex) { lock (_syncObject) _inner.CopyTo(array, arrayIndex); }

        public bool Remove(TKey key) { lock (_syncObject) return _inner.Remove(key); }

        public bool Remove(KeyValuePair<TKey, TValue> item) { lock (_syncObject) return _inner.Remove(item); }

        public bool TryGetValue(TKey key, out TValue value) { lock (_syncObject) return _inner.TryGetValue(key, out value); }

        /// <summary>Enumerates a snapshot, so the caller needs no lock.</summary>
        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            lock (_syncObject) return new List<KeyValuePair<TKey, TValue>>(_inner).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
