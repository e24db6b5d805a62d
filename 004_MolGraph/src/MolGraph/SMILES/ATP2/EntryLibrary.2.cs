using System.Collections.Generic;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.Parsable;

namespace RENDALOR.MolGraph.SMILES.Parsable.ParseLibrary
{
    public partial class EntryLibrary<T>
    {
        /// <summary>
        /// Registers an entry under its number and the first character of its key.
        /// </summary>
        public bool Add(T entry)
        {
            AddByNum(entry);
            if (string.IsNullOrEmpty(entry.Key))
                return true;
            var first = FirstChar(entry.Key, 0);
            if (!_byKey.TryGetValue(first, out var list))
                _byKey.Add(first, list = new List<T>());
            list.Add(entry);
            if (_sorted) SortItem(list);
            return true;
        }

        /// <summary>
        /// Reads the longest key at a position of the text.
        /// </summary>
        public virtual bool Parse(string sequence, int fromPos, out int parsedLength, out T entry, bool skipDayligth = false)
        {
            parsedLength = 0;
            entry = default;
            if (fromPos >= sequence.Length || !_byKey.TryGetValue(FirstChar(sequence, fromPos), out var list))
                return false;
            foreach (var item in list)
            {
                if (item.Key.Length > parsedLength && KeyAt(sequence, fromPos, item.Key))
                {
                    parsedLength = item.Key.Length;
                    entry = item;
                }
            }
            return parsedLength > 0;
        }

        /// <summary>
        /// Reads a key of the given length at a position of the text.
        /// </summary>
        public virtual bool ParseExact(string sequence, int fromPos, int length, out T entry)
        {
            entry = default;
            if (fromPos >= sequence.Length || !_byKey.TryGetValue(FirstChar(sequence, fromPos), out var list))
                return false;
            foreach (var item in list)
            {
                if (item.Key.Length == length && KeyAt(sequence, fromPos, item.Key))
                {
                    entry = item;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The entry of a bond type; a bond with no single symbol of its own (the implicit bond) comes from BondFactory.
        /// </summary>
        public T GetUnambiguousEntry(BondType bond)
        {
            var entry = GetUnambiguousEntry((int)bond);
            if (entry == null && BondFactory.GetBond(bond) is T bondEntry)
                return bondEntry;
            return entry;
        }

        private char FirstChar(string text, int position) => CaseSensitive ? text[position] : char.ToLowerInvariant(text[position]);

        private bool KeyAt(string text, int position, string key)
        {
            return position + key.Length <= text.Length
                   && string.Compare(text, position, key, 0, key.Length, CaseSensitive ? System.StringComparison.Ordinal : System.StringComparison.OrdinalIgnoreCase) == 0;
        }
    }
}
