/*
 * Holds one parsed SMARTS atom primitive: its element, its aromaticity requirement and whether the
 * primitive was negated with '!'.
 */
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.Search;
using RENDALOR.MolGraph.SMILES.Parsable;

namespace RENDALOR.MolGraph.Smart.Parse
{
    public class ParsedSmartAtom
    {
        public ChemicalElement Element { get; set; }
        public SmartAtomAromacity Aromacity { get; set; }
        public bool Invert { get; set; }

        /// <summary>
        /// Defaults to ChemicalElement.X with Any aromaticity and no negation, which is the same
        /// result the parser builds for the '*' wildcard.
        /// </summary>
        public ParsedSmartAtom()
        {
            Element = ChemicalElement.X;
            Aromacity = SmartAtomAromacity.Any;
            Invert = false;
        }
    }
}
