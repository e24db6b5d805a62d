using System.Collections.Generic;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.Parsable;

namespace RENDALOR.MolGraph.SMILES.Parsable.ParseLibrary
{
    public partial class EntryLibrary<T>
    {
        /// <summary>
        /// First character, upper-cased unless CaseSensitive; an empty key throws, so callers check
        /// the length first.
        /// </summary>
        private char KeyOf(string key)
        {
            return CaseSensitive ? key[0] : char.ToUpperInvariant(key[0]);
        }

        /// <summary>
        /// Registers the entry by its number and by the first character of its key.
        /// </summary>
        public bool Add(T entry)
        {
            // Entries without a key are still stored by number and are then reachable only through
            // the fallback scan in Parse.
            AddByNum(entry);
            if (string.IsNullOrEmpty(entry.Key))
            {
                return true;
            }
            var first = KeyOf(entry.Key);
            if (!_byKey.TryGetValue(first, out var list))
            {
                list = new List<T>();
                _byKey.Add(first, list);
            }
            list.Add(entry);
            // The whole list is re-sorted after each added entry.
            if (Sorted)
            {
                SortItem(list);
            }
            return true;
        }

        /// <summary>
        /// Entry of an unambiguous bond type; a bond that no key writes (the implicit bond) comes from <see cref="BondFactory"/>.
        /// </summary>
        public T GetUnambiguousEntry(BondType bond)
        {
            var entry = GetUnambiguousEntry((int)bond);
            // Uses the factory only when no entry exists and the factory's bond is itself a T.
            if (entry == null && BondFactory.GetBond(bond) is T implicitBond)
            {
                return implicitBond;
            }
            return entry;
        }

        private bool ParseEntry(T candidate, string rest, ref int parsedLength, ref T entry)
        {
            // Only a strictly longer match replaces the current one, so among equal lengths the
            // earliest candidate wins.
            if (!candidate.Parse(rest, out var length, out var parsed) || length <= parsedLength || !(parsed is T found))
            {
                return false;
            }
            parsedLength = length;
            entry = found;
            return true;
        }

        /// <summary>
        /// Parses the longest entry at the position.
        /// </summary>
        /// <param name="sequence">Text to parse</param>
        /// <param name="fromPos">Position in the text</param>
        /// <param name="parsedLength">Length of the parsed entry</param>
        /// <param name="entry">Parsed entry</param>
        /// <param name="skipDayligth">Used by libraries that hold Daylight-only entries</param>
        public virtual bool Parse(string sequence, int fromPos, out int parsedLength, out T entry, bool skipDayligth = false)
        {
            parsedLength = 0;
            entry = default;
            // Past the end there is nothing to parse; this check also keeps rest non-empty for
            // KeyOf.
            if (fromPos >= sequence.Length)
            {
                return false;
            }
            string rest = sequence.Substring(fromPos);
            if (ByKey.TryGetValue(KeyOf(rest), out var candidates))
            {
                foreach (var candidate in candidates)
                {
                    ParseEntry(candidate, rest, ref parsedLength, ref entry);
                }
            }
            // The full scan runs only when no keyed candidate matched, and it tries those
            // candidates again too.
            if (parsedLength == 0)
            {
                // entries parsing themselves may not start with their key
                foreach (var candidates2 in ByNumber.Values)
                {
                    foreach (var candidate in candidates2)
                    {
                        ParseEntry(candidate, rest, ref parsedLength, ref entry);
                    }
                }
            }
            return parsedLength > 0;
        }

        /// <summary>
        /// Finds the entry whose key is exactly the given part of the text.
        /// </summary>
        public virtual bool ParseExact(string sequence, int fromPos, int length, out T entry)
        {
            entry = default;
            if (length <= 0 || fromPos + length > sequence.Length)
            {
                return false;
            }
            string key = sequence.Substring(fromPos, length);
            if (!ByKey.TryGetValue(KeyOf(key), out var candidates))
            {
                return false;
            }
            foreach (var candidate in candidates)
            {
                // Culture-sensitive comparison, ignoring case unless CaseSensitive; the first
                // equal key wins.
                if (string.Compare(candidate.Key, key, !CaseSensitive) == 0)
                {
                    entry = candidate;
                    return true;
                }
            }
            return false;
        }
    }
}
