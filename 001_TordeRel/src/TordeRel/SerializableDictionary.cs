/*
 * Provides dictionary-like containers whose entries live in [SerializeField] lists, so Unity can
 * serialize them. SerializableDictionary keeps parallel keys and values lists, where index i of
 * one belongs with index i of the other. SerializableStringDictionary keeps a single list of
 * StringKeyValuePair objects. Lookups are linear scans that stop at the first equal key, so their
 * cost grows with the number of entries.
 */
namespace TordeRel
{
    using System.Collections.Generic;
    using UnityEngine;

    // -------------------------------------------------------------------
    // Dictionary
    // -------------------------------------------------------------------
    [System.Serializable]
    public class SerializableDictionary<TKey, TValue>
        where TKey : System.IEquatable<TKey>
    {
        /// <summary>
        /// keys and values must stay the same length; Add and Clear change both lists together to
        /// keep the indexes paired.
        /// </summary>
        [SerializeField]
        List<TKey> keys = new List<TKey>();
        [SerializeField]
        List<TValue> values = new List<TValue>();

        // return if value was found
        private bool TryGetValue(TKey key, out TValue value)
        {
            for (int i = 0; i < this.keys.Count; i++)
            {
                if (this.keys[i].Equals(key))
                {
                    value = this.values[i];
                    return true;
                }
            }
            value = default(TValue);
            return false;
        }

        /// <summary>
        /// Does not check for an existing key, so a duplicate is appended and lookups, which stop
        /// at the earlier entry, never reach it.
        /// </summary>
        public void Add(TKey key, TValue value)
        {
            this.keys.Add(key);
            this.values.Add(value);
        }

        public bool ContainsKey(TKey key)
        {
            TValue value;
            return this.TryGetValue(key, out value);
        }

        public TValue this[TKey key]
        {
            get
            {
                TValue value;

                // Reading a missing key inserts it with default(TValue), so the getter grows the
                // collection and ContainsKey returns true for that key afterwards.
                if (!this.TryGetValue(key, out value))
                {
                    value = default(TValue);
                    this.Add(key, value);
                }

                return value;
            }
            set
            {
                // Overwrites the value of the first matching entry in place, or appends a new pair
                // when no key matches.
                for (int i = 0; i < this.keys.Count; i++)
                {
                    if (this.keys[i].Equals(key))
                    {
                        this.values[i] = value;
                        return;
                    }
                }
                this.Add(key, value);
            }
        }

        public void Clear()
        {
            this.keys.Clear();
            this.values.Clear();
        }
    }

    /// <summary>
    /// Its public fields let Unity serialize each pair, and the parameterless constructor allows
    /// creating one with no arguments.
    /// </summary>
    [System.Serializable]
    public class StringKeyValuePair
    {
        public string key;
        public string value;

        public StringKeyValuePair() {}

        public StringKeyValuePair(string key, string value)
        {
            this.key = key;
            this.value = value;
        }
    }

    [System.Serializable]
    public class SerializableStringDictionary
    {
        [SerializeField]
        List<StringKeyValuePair> data = new List<StringKeyValuePair>();

        // ---------------------------------------------------------------

        public void Add(string key, string value)
        {
            this.data.Add(new StringKeyValuePair(key, value));
        }

        /// <summary>
        /// Matches with string ==, removes only the first such entry, and leaves any later
        /// duplicates in place.
        /// </summary>
        public bool Remove(string key)
        {
            int index = data.FindIndex(x => x.key == key);

            if (index >= 0)
            {
                this.data.RemoveAt(index);
                return true;
            }

            return false;
        }

        public bool ContainsKey(string key)
        {
            string value;
            return TryGetString(key, out value);
        }

        // ---------------------------------------------------------------

        // return if value was found
        private bool TryGetString(string key, out string value)
        {
            for (int i = 0; i < data.Count; i++)
            {
                // string.Equals compares ordinally and is case-sensitive, so "Key" and "key" are
                // different entries.
                if (data[i].key.Equals(key))
                {
                    value = data[i].value;
                    return true;
                }
            }
            value = null;
            return false;
        }

        public string this[string key]
        {
            get
            {
                string value;

                // As in the generic class, reading a missing key appends it with a null value, so
                // a read can add an entry.
                if (!this.TryGetString(key, out value))
                {
                    value = null;
                    this.Add(key, value);
                }

                return value;
            }
            set
            {
                // Updates the first entry with an equal key, or appends a new pair when none
                // matches.
                for (int i = 0; i < this.data.Count; i++)
                {
                    if (this.data[i].key.Equals(key))
                    {
                        this.data[i].value = value;
                        return;
                    }
                }
                this.Add(key, value);
            }
        }
    }
}
