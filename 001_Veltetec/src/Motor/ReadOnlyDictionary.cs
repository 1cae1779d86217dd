/*
 * Wraps an existing dictionary as an IDictionary whose reads pass straight through. Every mutating
 * member, including the indexer setter, throws NotSupportedException. It keeps a reference, not a
 * copy, so changes made through the original dictionary show up here.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Veltetec.Motor
{
    public class ReadOnlyDictionary<TKey, TValue> : IDictionary<TKey, TValue>
    {
        private readonly IDictionary<TKey, TValue> _dictionary;

        public ReadOnlyDictionary(IDictionary<TKey, TValue> dictionary)
        {
            // A null dictionary fails at construction, not at first use.
            _dictionary = dictionary ?? throw new ArgumentNullException("dictionary");
        }

        public TValue this[TKey key]
        {
            // A missing key gets whatever the wrapped dictionary does, e.g. KeyNotFoundException
            // for Dictionary; use TryGetValue to avoid it.
            get => _dictionary[key];
            set => throw new NotSupportedException("此字典是只读的");
        }

        public ICollection<TKey> Keys => _dictionary.Keys;

        public ICollection<TValue> Values => _dictionary.Values;

        public int Count => _dictionary.Count;

        public bool IsReadOnly => true;

        public void Add(TKey key, TValue value) => throw new NotSupportedException("此字典是只读的");

        public void Add(KeyValuePair<TKey, TValue> item) => throw new NotSupportedException("此字典是只读的");

        public void Clear() => throw new NotSupportedException("此字典是只读的");

        public bool Contains(KeyValuePair<TKey, TValue> item) => _dictionary.Contains(item);

        public bool ContainsKey(TKey key) => _dictionary.ContainsKey(key);

        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex) => _dictionary.CopyTo(array, arrayIndex);

        /// <summary>
        /// Enumeration is the wrapped dictionary's own, so changing the original while enumerating
        /// follows its rules.
        /// </summary>
        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() => _dictionary.GetEnumerator();

        public bool Remove(TKey key) => throw new NotSupportedException("此字典是只读的");

        public bool Remove(KeyValuePair<TKey, TValue> item) => throw new NotSupportedException("此字典是只读的");

        public bool TryGetValue(TKey key, out TValue value) => _dictionary.TryGetValue(key, out value);

        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IEnumerable)_dictionary).GetEnumerator();
        }
    }
}
