/*
 * Extends the generic entry lookup with a parse for atoms written outside brackets.
 * ParseNonBracket first tries special atoms keyed by their first character. It then tries a
 * two-character name and after that a one-character name from the organic-element table, so the
 * longest name wins.
 */
using System;
using System.Collections.Generic;
using RENDALOR.MolGraph.Declarations.Extesions;
using RENDALOR.MolGraph.Declarations.Parsable;
using RENDALOR.MolGraph.Declarations.Parsable.ParseLibrary;

namespace RENDALOR.MolGraph.SMILES.Parsable.ParseLibrary
{
    public class AtomLibrary : EntryLibrary<IAtomParsable>
    {
        /// <summary>
        /// Keyed by each entry's full Key; Dictionary.Add throws on a duplicate key, so duplicate
        /// loader entries fail construction.
        /// </summary>
        private readonly Dictionary<string, IAtomParsable> _organicElements = 
            new Dictionary<string, IAtomParsable>();
        /// <summary>
        /// Keyed only by the first character of each key, so two special atoms sharing a first
        /// character throw on Add, and an empty key throws when indexed.
        /// </summary>
        private readonly Dictionary<char, IAtomParsable> _specialAtomParsable = 
            new Dictionary<char, IAtomParsable>();
        public AtomLibrary(Func<IEnumerable<IAtomParsable>> data, Func<IEnumerable<IAtomParsable>> organicElements, Func<IEnumerable<IAtomParsable>> specialAtoms, bool caseSensitive) : base(data, caseSensitive)
        {
            foreach (var element in organicElements())
            {
                _organicElements.Add(element.Key, element);
            }

            foreach (var specialAtom in specialAtoms())
            {
                _specialAtomParsable.Add(specialAtom.Key[0], specialAtom);
            }
        }

        public bool ParseNonBracket(string sequence, int fromPos, out int length, out IAtomParsable entry)
        {
            // fromPos must lie inside the string. A first-character hit counts only when the whole
            // key matches at that position; otherwise the organic names are tried.
            if (_specialAtomParsable.TryGetValue(sequence[fromPos], out entry))
            {
                if(sequence.AtPosition(entry.Key, fromPos, false))
                {
                    length = entry.Key.Length;
                    return true;
                }
            }

            // Two characters are tried first, so that "Cl" is not read as "C" followed by "l".
            if (ParseExact(sequence, fromPos, 2, out entry))
            {
                length = 2;
                return true;
            }

            if (ParseExact(sequence, fromPos, 1, out entry))
            {
                length = 1;
                return true;
            }

            length = 0;
            entry = null;
            return false;

         
        }

        /// <summary>
        /// Looks only in the organic-element table. A window that runs past the end fails instead
        /// of throwing: in "CC" from position 1, length 2 gives 1 + 2 &gt; 2 and fails, while
        /// length 1 yields "C".
        /// </summary>
        public override bool ParseExact(string sequence, int fromPos, int length, out IAtomParsable entry)
        {
            if (fromPos + length > sequence.Length)
            {
                entry = null;
                return false;
            }
            string atomSequence = sequence.Substring(fromPos, length);
            return _organicElements.TryGetValue(atomSequence, out entry);
        }
    }
}
