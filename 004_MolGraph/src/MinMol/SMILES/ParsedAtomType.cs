/*
 * Pairs an atom created during parsing with whether it was written in brackets; SmilesParser
 * passes that flag on when defining the atom.
 */
using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.SMILES
{
    public class ParsedAtomType
    {
        public readonly IEditableConnectedAtom Atom;
        public readonly bool DefinedBySMiles;

        public ParsedAtomType(IEditableConnectedAtom atom, bool defined)
        {
            Atom = atom;
            DefinedBySMiles = defined;
        }
    }
}
