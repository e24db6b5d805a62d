/*
 * Extends the SMILES atom library to parse SMARTS atom primitives into ParsedSmartAtom values. The
 * typed Parse tries an optional '!' prefix, then the longest matching element symbol, then the
 * wildcards '*', 'A' and 'a', then '#' followed by an atomic number.
 */
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.Extesions;
using RENDALOR.MolGraph.Declarations.Parsable;
using RENDALOR.MolGraph.Declarations.Parsable.ParseLibrary;
using RENDALOR.MolGraph.Declarations.Search;
using RENDALOR.MolGraph.SMILES.Parsable.Entry;
using RENDALOR.MolGraph.SMILES.Parsable.ParseLibrary;
using System;
using System.Collections.Generic;

namespace RENDALOR.MolGraph.Smart.Parse
{
    public class SmartAtomLibrary : AtomLibrary
    {
        public SmartAtomLibrary(Func<IEnumerable<IAtomParsable>> data, Func<IEnumerable<IAtomParsable>> organicElements, Func<IEnumerable<IAtomParsable>> specialAtoms, bool caseSensitive) : base(data, organicElements, specialAtoms, caseSensitive)
        {
        }

        /// <summary>
        /// Reads a single wildcard character: '*' for any atom, 'A' for aliphatic, 'a' for
        /// aromatic. The element stays X, and a match always consumes one character.
        /// </summary>
        public bool ParseAnyAtom(string sequence, int fromPos, out int parsedLength, out ParsedSmartAtom smartAtom)
        {
            parsedLength = 1;
            if (fromPos >= sequence.Length)
            {
                smartAtom = null;
                return false;
            }

            switch (sequence[fromPos])
            {
                case '*':
                    smartAtom = new ParsedSmartAtom { Element = ChemicalElement.X, Aromacity = SmartAtomAromacity.Any };
                    return true;

                case 'A':
                    smartAtom = new ParsedSmartAtom { Element = ChemicalElement.X, Aromacity = SmartAtomAromacity.Aliphatic };
                    return true;

                case 'a':
                    smartAtom = new ParsedSmartAtom { Element = ChemicalElement.X, Aromacity = SmartAtomAromacity.Aromatic };
                    return true;
            }
            parsedLength = 0;
            smartAtom = null;
            return false;
        }

        /// <summary>
        /// Wildcards take priority over the base library's non-bracket parse. The parsed atom's
        /// aromatic flag is mapped to Aromatic or Aliphatic.
        /// </summary>
        public bool ParseNonBracket(string sequence, int fromPos, out int parsedLength, out ParsedSmartAtom smartAtom)
        {
            var result = ParseAnyAtom(sequence, fromPos, out parsedLength, out smartAtom);
            if (result)
                return true;

            result = base.ParseNonBracket(sequence, fromPos, out parsedLength, out var atomParsed);
            if (!result)
                return false;

            smartAtom = new ParsedSmartAtom { Element = atomParsed.Element, Aromacity = atomParsed.Aromatic ? SmartAtomAromacity.Aromatic : SmartAtomAromacity.Aliphatic };
            return true;
        }

        /// <summary>
        /// Entries are looked up by their first character. Among the keys present at fromPos, the
        /// first is taken when the list is sorted; otherwise the longest is taken. For example, at
        /// "Cl" with keys "C" and "Cl", "Cl" wins.
        /// </summary>
        public new bool Parse(string sequence, int fromPos, out int parsedLength, out IAtomParsable entry)
        {
            parsedLength = 0;
            entry = null;

            if (ByKey.TryGetValue(sequence[fromPos], out List<IAtomParsable> entries))
            {
                foreach (var item in entries)
                {
                    if (!sequence.AtPosition(item.Key, fromPos, CaseSensitive))
                        continue;

                    // A key immediately followed by a digit is rejected. For example, key "*" at
                    // "*3" does not match.
                    if (!(sequence.Length <= fromPos + item.Key.Length) && char.IsDigit(sequence[fromPos + item.Key.Length])) // Detection of special emptyblock entries. ("*" in generic intrregions )
                        continue;


                    if (Sorted) // First is the longest
                    {
                        entry = item;
                        break;
                    }

                    if (entry == null || (entry != null && entry.Key.Length < item.Key.Length))
                    {
                        entry = item; // Find the longest (sorted ends here)
                    }
                }
            }

            if (entry == null)
                return false;

            parsedLength = entry.Key.Length;
            return true;

        }

        /// <summary>
        /// A leading '!' sets Invert. It is skipped before parsing and added back into
        /// parsedLength, so "!C" reports a length of 2.
        /// </summary>
        public bool Parse(string sequence, int fromPos, out int parsedLength, out ParsedSmartAtom smartAtom)
        {
            bool invert = sequence[fromPos] == '!';
            if (invert) fromPos++;

            if(Parse(sequence, fromPos, out parsedLength, out IAtomParsable atom ))
            {
                smartAtom = new ParsedSmartAtom { Element = atom.Element, Aromacity = atom.Aromatic ? SmartAtomAromacity.Aromatic : SmartAtomAromacity.Aliphatic};

                if(invert)
                {
                    smartAtom.Invert = true;
                    parsedLength++;
                }

                return true; 
            }
            if(ParseAnyAtom(sequence, fromPos, out parsedLength, out smartAtom))
            {
                if (invert)
                {
                    smartAtom.Invert = true;
                    parsedLength++;
                }
                return true;
            }

            parsedLength = 0;
            if (fromPos >= sequence.Length)
                return false;

            // Atomic-number primitive. For example, "#6" consumes '#' and the digit for a length
            // of 2, casts 6 to ChemicalElement, and leaves aromaticity at Any. "!#6" gives 3.
            if ( sequence[fromPos] == '#')
            {
                parsedLength++;
                int digits = 0;
                while (fromPos + parsedLength < sequence.Length && char.IsDigit(sequence[fromPos + parsedLength]))
                {
                    digits++;
                    parsedLength++;
                }

                // A '#' with no digits, or a number that is not a real element, throws
                // SmartParseException at the position after any '!'.
                if (digits <= 0)
                    throw new Declarations.Exceptions.SmartParseException(sequence, "Expect atomic number", fromPos);

                var atomType = (ChemicalElement)int.Parse(sequence.Substring(fromPos + 1, digits));
                if (!atomType.IsRealAtom())
                    throw new Declarations.Exceptions.SmartParseException(sequence, "Invalid atom, it does not belongs to atomic table.", fromPos);

                smartAtom = new ParsedSmartAtom { Element = atomType };
                if (invert)
                {
                    smartAtom.Invert = true;
                    parsedLength++;
                }
                return true;
            }

            return false;
        }
    }
}
