/*
 * Generic lookup table of parsable entries, indexed twice: by entry number and by the first
 * character of the key. The loader constructor fills it through Add, and the query methods read
 * the number index, where several entries may share one number. Sorting orders each
 * first-character bucket by key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.MolGraph.Declarations.Parsable;
using RENDALOR.MolGraph.Declarations.Parsable.ParseLibrary;

namespace RENDALOR.MolGraph.SMILES.Parsable.ParseLibrary
{
    public partial class EntryLibrary<T> : IEntryLibrary<T> where T : INumParsable
    {
        private bool _sorted;
        private readonly Dictionary<int, List<T>> _byNumber;
        private readonly Dictionary<char, List<T>> _byKey;

        protected bool Sorted
        {
            get => _sorted;
            set => SortKeys(value);
        }

        /// <summary>
        /// Sorts only on a change from unsorted to sorted; setting false just clears the flag and
        /// leaves the bucket order as it is.
        /// </summary>
        protected void SortKeys(bool value)
        {
            if (_sorted == value) return;
            _sorted = value;
            if (!_sorted) return;
            foreach (var byKey in ByKey.Values)
                SortItem(byKey);
        }
        
        /// <summary>
        /// Uses string.CompareTo, which compares using the current culture.
        /// </summary>
        private static void SortItem(List<T> list) { list.Sort((x, y) => x.Key.CompareTo(y.Key)); }
        
        /// <summary>
        /// Duplicates are kept: a number already present gets this entry appended, a new number
        /// starts a list holding this entry, and the result is always true.
        /// </summary>
        private bool AddByNum(T entry)
        {
            if (ByNumber.TryGetValue(entry.Number, out var qualifierByOrganicNumber))
            {
                qualifierByOrganicNumber.Add(entry);
                return true;
            }
            qualifierByOrganicNumber = new List<T> { entry };
            _byNumber.Add(entry.Number, qualifierByOrganicNumber);
            return true;
        }

        public Type RegisteredType()
        {
            return typeof(T);
        }

        public bool CaseSensitive { get; }
        
        protected IReadOnlyDictionary<int, List<T>> ByNumber => _byNumber;
        protected IReadOnlyDictionary<char, List<T>> ByKey => _byKey;

        public bool Contains(int number)
        {
            return ByNumber.ContainsKey(number);
        }

        public bool Contains(string key)
        {
            // Finds the bucket by first character, then needs an exact key match; an empty key
            // throws on key[0], and CaseSensitive is not consulted here.
            return ByKey.TryGetValue(key[0], out var entries) && entries.Any(x => x.Key == key);
        }
        /// <summary>
        /// Returns default when the number is unknown or shared, for example the Separator number
        /// used by both the "." and "_" bond entries.
        /// </summary>
        public T GetUnambiguousEntry(int number)
        {
            if (ByNumber.TryGetValue(number, out var entries))
            {
                if (entries.Count == 1)
                {
                    return entries[0];
                }
            }
            return default;
        }

        public T GetFirst(int number)
        {
            if (ByNumber.TryGetValue(number, out var a))
            {
                // Each list is created holding one entry, so First does not throw here; it gives
                // the entry added earliest.
                return a.First();
            }

            return default;
        }

        public bool GetEntry(int number, Type entryType, out T entry)
        {
            if (ByNumber.TryGetValue(number, out var a))
            {
                foreach (var node in a)
                {
                    // Compares exact runtime types, so a subclass of entryType does not match.
                    if (node.GetType() == entryType)
                    {
                        entry = node;
                        return true;
                    }
                }
                
            }

            entry = default;
            return false;
        }

        public EntryLibrary(bool caseSensitive)
        {
            _byNumber = new Dictionary<int, List<T>>(200);
            _byKey = new Dictionary<char, List<T>>(200);
            CaseSensitive = caseSensitive;
        }
        public EntryLibrary(Func<IEnumerable<T>> data, bool caseSensitive) : this(caseSensitive)
        {
            var ab = data();
            foreach (var node in ab)
            {
                Add(node);
            }
        }
    }

    
    
}
