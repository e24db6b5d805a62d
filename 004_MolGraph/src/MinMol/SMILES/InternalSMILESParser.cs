/*
 * Builds atoms and bonds of a caller-supplied graph from a SMILES-like string in one left-to-right
 * pass. Parse alternates between control tokens (branch parentheses, single-digit ring labels, %nn
 * labels) and atom/bond tokens, and fails when a pass consumes nothing. Shared state carries the
 * walk: the current atom, the pending bond to whatever attaches next, a stack of branch points,
 * the open ring labels and the qualifiers gathered for the atom being read. Ring closures whose
 * bond cannot be inserted at once are applied after the scan. End-of-input checks on cycles,
 * branches, a trailing bond and unread text follow.
 */
using RENDALOR.Extensions;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.Parsable;
using RENDALOR.MolGraph.Declarations.Parsable.ParseLibrary;
using RENDALOR.MolGraph.Parsers;
using RENDALOR.MolGraph.SMILES.Data;
using RENDALOR.MolGraph.SMILES.Parsable.ParseLibrary;
using System.Collections.Generic;

namespace RENDALOR.MolGraph.SMILES
{
    internal class InternalSMILESParser
    {
        /// <summary>
        /// Most recently added atom. The next atom, branch point or ring label attaches to it. It
        /// is null until the first atom is read.
        /// </summary>
        private IEditableConnectedAtom _nodeOnTop;
        /// <summary>
        /// Bond pending between the current atom and whatever attaches next. It is reset to
        /// SingleOrAromatic after each use, and an Ambiguous value leaves the two atoms unbonded.
        /// </summary>
        private IBondParsable _bondOnTop;

        private readonly IEditableAtomsGraph _molecule;

        /// <summary>
        /// Count of '[' seen without a matching ']'. While it is above zero, atom tokens use the
        /// full bracket grammar and bracket-only qualifiers are accepted.
        /// </summary>
        private int _mediumBrackets;

        /// <summary>
        /// At most three digits after '[' are read as a mass number, so "[13C]" gives 13.
        /// </summary>
        private const int MaxIsotopeDigits = 3;
        /// <summary>
        /// Qualifiers collected for the atom being read. They are passed to AddAtom and then
        /// cleared, so they never carry over to the next atom.
        /// </summary>
        private readonly IList<IQualifierParsable> _qualifiers;
        /// <summary>
        /// Each '(' pushes a link from the current atom with the pending bond, and each ')' pops it
        /// to restore both.
        /// </summary>
        private readonly Stack<IEditableAtomLink> _branchStack;
        /// <summary>
        /// Ring labels that are currently open, each with the link from the atom that opened it.
        /// </summary>
        private readonly CycleParseStack<IEditableAtomLink> _openCyclesStack;

        private readonly IParseLibrary _library;
        /// <summary>
        /// Optional. When given, it receives every created atom together with whether that atom was
        /// written in brackets.
        /// </summary>
        private readonly ICollection<ParsedAtomType> _notDefinedAtoms;

        private bool PossibleDayligthAtom()
        {
            return _mediumBrackets > 0;
        }

        /// <summary>
        /// Reads up to three digits at start as a mass number and adds an isotope qualifier to
        /// qList. parsed is the digit count, or zero when no digit stands there.
        /// </summary>
        private bool DayligthIsotope(int start, out int parsed, ICollection<IQualifierParsable> qList)
        {
            parsed = 0;
            var found = NumberFound(start, MaxIsotopeDigits, ref parsed, out int zipIndent);
            if (!found) return false;
            qList.Add(_molecule.IsotopesQualifier(zipIndent));
            return true;
        }

        private class CycleInfo
        {
            public IEditableAtomLink Link { get; set; }
            public int LinkOrder { get; set; }
        }

        private enum OpenCloseAtomBracket
        {
            Open = 0,
            CloseOptional = 1,
            CloseMust = 2
        }

        /// <summary>
        /// Open consumes '[' and raises the bracket count. CloseOptional consumes ']' only inside a
        /// bracket and otherwise returns false. CloseMust does the same but throws if any other
        /// character stands there. Past the end of the text every state returns false without
        /// throwing.
        /// </summary>
        private bool FindBracket(int start, OpenCloseAtomBracket state)
        {
            if (!ValidPosition(start))
            {
                return false;
            }
            if (state == OpenCloseAtomBracket.Open)
            {
                if (Smiles[start] == '[')
                {
                    _mediumBrackets++;
                    return true;
                }
            }
            else if (_mediumBrackets > 0 && state > 0)
            {
                if (Smiles[start] == ']')
                {
                    _mediumBrackets--;
                    return true;
                }
                if (state == OpenCloseAtomBracket.CloseMust)
                {
                    throw new ParseException(
                        start.ToString(),
                        start,
                        string.Format(
                            "Expected Close parenthesis but found {0} at position {1}",
                            Smiles[start],
                            start),
                        null);
                }
            }
            return false;
        }

        private string Smiles { get; }

        public InternalSMILESParser(string smiles,
            IEditableAtomsGraph molecule,
            IParseLibrary library,
            ICollection<ParsedAtomType> defineAtomList = null)
        {
            Smiles = smiles;
            _library = library;
            _branchStack = new Stack<IEditableAtomLink>();
            _openCyclesStack = new CycleParseStack<IEditableAtomLink>();

            _qualifiers = new List<IQualifierParsable>();
            _molecule = molecule;
            _notDefinedAtoms = defineAtomList;
        }

        /// <summary>
        /// Returns true or throws a ParseException; molecule is assigned in finally.
        /// </summary>
        public bool Parse(out IEditableAtomsGraph molecule)
        {
            int start = 0;
            try
            {
                // The pending bond starts as SingleOrAromatic, so adjacent atoms without a bond
                // symbol get the default bond.
                _bondOnTop = _library.Bonds.GetUnambiguousEntry(BondType.SingleOrAromatic);
                while (ValidPosition(start))
                {
                    int lastStart = start;

                    ParseState state = ParseState.Undefined;
                    // Example "C1CC1": the first pass reads no control token and one atom. The
                    // second pass opens ring 1 on that C and reads two atoms. The third pass
                    // closes ring 1, bonding the last C to the first.
                    while (NextControlToken(start, out int read, ref state))
                    {
                        start += read;
                    }

                    INumParsable atom;
                    while (NextToken(start, out int read, out atom)) //while molecule parses move ahread
                    {
                        start += read;
                    }

                    // A pass that consumes nothing means the character fits no token grammar. The
                    // count check also rejects input that has produced no atom yet.
                    if (lastStart == start || ((IReadOnlyCollection<IEditableConnectedAtom>)_molecule).Count == 0)
                    {
                        throw new ParseException(Smiles, start, $"Unrecognized symbol at index {start}", null);
                    }
                }


                // Ring closures whose bond could not be inserted at its stored position during the
                // scan are inserted now, when all atoms exist.
                foreach (var pc in _openCyclesStack.CyclicNodesToConnect())
                {
                    foreach (var connect in pc)
                    {
                        connect.Link.ToAtom.InsertBond(connect.LinkOrder, connect.ToNode, connect.Bond);
                    }
                }

                if (!_openCyclesStack.IsEmpty())
                {
                    throw new ParseException(Smiles, 0, "Unterminated cycle(s) with index:" + _openCyclesStack.GetUnclosedCycles(), null);
                }

                if (_branchStack.Count > 0)
                {
                    throw new ParseException(Smiles, start, "Unclosed branch(es): " + _branchStack.Count, null);
                }

                // A pending bond other than the default means a bond symbol ended the string with
                // nothing to attach to. This check reuses the unclosed-cycle message.
                if (_bondOnTop.BondType != BondType.SingleOrAromatic)
                {
                    throw new ParseException(Smiles, 0, "Unterminated cycle(s) with index:" + _openCyclesStack.GetUnclosedCycles(), null);
                }
                if (Smiles.Length != start)
                {
                    throw new ParseException(Smiles, start, "Could not parse SMILES to end.", null);
                }
            }
            catch (System.Exception err)
            {
                // A ParseException keeps its own position. Any other exception, such as popping
                // the empty branch stack on a stray ')', is wrapped with the current start and the
                // partly built molecule.
                if (err is ParseException)
                {
                    throw;
                }
                throw new ParseException(Smiles, start,
                    $"Can not parse smiles at position {start} with error {err.Message}", err)
                {
                    InvalidMolecule = _molecule
                };
            }
            finally
            {
                molecule = _molecule;
            }
            return true;
        }

        private bool ValidPosition(int index)
        {
            return Smiles.Length > index;
        }

        /// <summary>
        /// Past the end it returns false, with a tab as the placeholder character.
        /// </summary>
        private bool CharacterAtPosition(int index, out char currentCharacter)
        {
            if (Smiles.Length <= index)
            {
                currentCharacter = '\t';
                return false;
            }
            currentCharacter = Smiles[index];
            return true;
        }

        /// <summary>
        /// Reads consecutive qualifiers through the library, with skipDayligth set outside
        /// brackets. The result tests the whole list, which may already hold an isotope qualifier,
        /// so it can be true while read stays zero.
        /// </summary>
        private bool QualifierFound(int start, out int read, IList<IQualifierParsable> qualifiersLocal)
        {
            int parsed = start;
            read = 0;
            while (ValidPosition(parsed) && _library.Qualifiers.Parse(Smiles, parsed, out int skip,
                       out IQualifierParsable qualifier, skipDayligth: !PossibleDayligthAtom()))
            {
                parsed += skip;
                read += skip;
                qualifiersLocal.Add(qualifier);
            }
            return qualifiersLocal.Count > 0;
        }

        /// <summary>
        /// Reads up to maxDigits consecutive digits, adds their count to read and parses them. With
        /// maxDigits 1, "12" yields label 1 and leaves 2 for the next call. After '%' with
        /// maxDigits 2 it yields 12. With no digit, value is 0 and read is unchanged.
        /// </summary>
        private bool NumberFound(int index, int maxDigits, ref int read, out int value)
        {
            int parsed = 0;
            while (ValidPosition(index + parsed))
            {
                if (char.IsDigit(Smiles[index + parsed]))
                {
                    parsed++;
                }
                else
                { break; }

                if (parsed == maxDigits)
                { break; }
            }
            if (parsed > 0)
            {
                read += parsed;
                value = int.Parse(Smiles.Substring(index, parsed));
                return true;
            }
            value = 0;
            return false;
        }

        /// <summary>
        /// The first occurrence of a label opens it: a link from the current atom with the pending
        /// bond is stored, and the pending bond is reset. The second occurrence closes it and bonds
        /// the current atom to the opening atom.
        /// </summary>
        private void CycleFound(int cycleIndex)
        {
            if (!_openCyclesStack.ContainsCycleIndex(cycleIndex))
            {
                var link = _molecule.GetLink(_nodeOnTop, _bondOnTop.BondType);
                _openCyclesStack.AddCycle(cycleIndex, link);
                _bondOnTop = BondFactory.GetBond(BondType.SingleOrAromatic);
            }
            else
            {

                var openCycle = _openCyclesStack.GetLink(cycleIndex);

                // An Ambiguous pending bond closes the label without creating a bond.
                if (_bondOnTop.BondType != BondType.Ambiguous)
                {

                    IBondParsable bondOnStackTop;
                    // The bond symbol written at the closing side wins; otherwise the one stored
                    // at opening is used. In "C=1CCC1" the double bond comes from the opening
                    // link.
                    if (_bondOnTop.BondType == BondType.SingleOrAromatic)
                    {
                        bondOnStackTop = _molecule.DefaultBond(_nodeOnTop, openCycle.Link.ToAtom, _library, BondFactory.GetBond(openCycle.Link.Bond));
                    }
                    else
                    {
                        bondOnStackTop = _molecule.DefaultBond(_nodeOnTop, openCycle.Link.ToAtom, _library, _bondOnTop);
                        _bondOnTop = BondFactory.GetBond(BondType.SingleOrAromatic);
                    }

                    // The bond is added to the current atom and inserted into the opening atom, in
                    // inverted direction, at the neighbour position recorded when the label
                    // opened. If that insertion fails, the data is stored for Parse to apply after
                    // the scan.
                    _nodeOnTop.AddLink(openCycle.Link.ToAtom, bondOnStackTop.BondType);
                    if (!openCycle.Link.ToAtom.InsertBond(openCycle.LinkOrder, _nodeOnTop, bondOnStackTop.BondType.Invert()))
                    {
                        openCycle.ToNode = _nodeOnTop;
                        openCycle.Bond = bondOnStackTop.BondType.Invert();
                        _openCyclesStack.StoreCycleInfo(openCycle);
                    }
                }

                _bondOnTop = BondFactory.GetBond(BondType.SingleOrAromatic);
                // Removing the label lets the same number open a new ring later.
                _openCyclesStack.Remove(cycleIndex);
            }
        }

        private void BranchFound(bool open)
        {
            if (open)
            {
                var link = _molecule.GetLink(_nodeOnTop, _bondOnTop.BondType);
                _branchStack.Push(link);
            }
            else
            {
                // Pop throws on an empty stack, and Parse wraps that in a ParseException.
                var link = _branchStack.Pop();
                _nodeOnTop = link.ToAtom;
                _bondOnTop = BondFactory.GetBond(link.Bond);
            }
        }

        private bool BondFound(int start, out int read)
        {
            read = 0;
            if (!ValidPosition(start))
            {
                return false;
            }
            if (!_library.Bonds.Parse(Smiles, start, out read, out IBondParsable bond, false))
            { return false; }
            // The parsed bond becomes pending and is used by the next atom, branch or ring label.
            _bondOnTop = bond;
            return true;
        }

        /// <summary>
        /// Inside brackets the library's full atom grammar is used; outside, its non-bracket parser
        /// is used.
        /// </summary>
        private bool AtomToken(int start, out int read, out IAtomParsable atom)
        {
            if (_mediumBrackets > 0)
                return _library.Atoms.Parse(Smiles, start, out read, out atom, false);
            return _library.ParseNonBracket(Smiles, start, out read, out atom);
        }

        /// <summary>
        /// Reads an optional '[' with an isotope, then the element token, an optional early ']',
        /// the qualifiers, and finally a required ']' while a bracket is still open. definedAtom is
        /// true only for bracketed atoms. read counts every consumed character, and start moves
        /// with it so each step looks at the next character.
        /// </summary>
        private bool AtomFound(int start, out int read, out bool definedAtom, out IAtomParsable atom)
        {
            read = 0;
            definedAtom = false;
            if (!ValidPosition(start))
            {
                atom = null;
                return false;
            }

            if (FindBracket(start, OpenCloseAtomBracket.Open))
            {
                definedAtom = true;
                read++;
                start++;
                if (DayligthIsotope(start, out int startData, _qualifiers))
                {
                    start += startData;
                    read += startData;
                }
            }

            if (AtomToken(start, out int elementData, out atom))
            {
                read += elementData;
                start += elementData;
                if (FindBracket(start, OpenCloseAtomBracket.CloseOptional))
                {
                    start++;
                    read++;
                }

                if (QualifierFound(start, out int parsedData, _qualifiers))
                {
                    start += parsedData;
                    read += parsedData;
                }

                if (FindBracket(start, OpenCloseAtomBracket.CloseMust))
                {
                    read++;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Consumes '(', ')', '%' with up to two digits, or a single digit as a ring label. It
        /// returns false on any other character or at the end of the text. foundControl is only
        /// reset to Undefined.
        /// </summary>
        private bool NextControlToken(int start, out int read, ref ParseState foundControl)
        {
            if (!CharacterAtPosition(start, out char nextCharacter))
            {
                read = 0;
                return false;
            }
            read = 0;
            foundControl = ParseState.Undefined;
            switch (nextCharacter)
            {
                case '(':
                    read++;
                    BranchFound(true);
                    break;
                case ')':
                    read++;
                    BranchFound(false);
                    break;
                case '%':
                    read++;
                    if (NumberFound(start + read, 2, ref read, out int value))
                    {
                        CycleFound(value);
                    }

                    break;
                default:
                    if (NumberFound(start + read, 1, ref read, out int value2))
                    {
                        CycleFound(value2);
                    }
                    break;
            }
            return read > 0;
        }

        /// <summary>
        /// Reads at most one atom and then at most one bond symbol. It returns true when either
        /// step consumed characters.
        /// </summary>
        private bool NextToken(int start, out int read, out INumParsable entry)
        {
            read = 0;
            entry = null;
            if (!ValidPosition(start))
            {
                return false;
            }

            if (AtomFound(start, out read, out bool definedAtom, out IAtomParsable atomParsable))
            {
                // The qualifiers gathered for this atom are applied here and cleared below.
                IEditableConnectedAtom atom = _molecule.AddAtom(atomParsable, _qualifiers);
                if (_notDefinedAtoms != null)
                {
                    var atType = new ParsedAtomType(atom, definedAtom);
                    _notDefinedAtoms.Add(atType);
                }

                if (_nodeOnTop != null)
                {
                    // The pending bond is resolved against the two atoms through DefaultBond.
                    if (_bondOnTop.BondType != BondType.Ambiguous)
                    {
                        _molecule.AddBond(atom, _nodeOnTop, _nodeOnTop.DefaultBond(atom, _library, _bondOnTop).BondType);
                    }

                    _bondOnTop = _library.Bonds.GetUnambiguousEntry(BondType.SingleOrAromatic);
                }
                _nodeOnTop = atom;
                _qualifiers.Clear();
            }

            // A bond symbol after the atom becomes pending for the next atom, branch or ring
            // label.
            if (BondFound(start + read, out int bondRead))
            {
                read += bondRead;
            }

            return read > 0;
        }
    }
}
