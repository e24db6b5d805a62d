/*
 * Recursive SMARTS atom: it matches a candidate atom when its query RSmart is found in the search
 * target with the search tied to that atom. Without a target graph, for an atom that is not an
 * IConnectedAtom, or for an empty query it matches nothing.
 */
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.Search;
using RENDALOR.MolGraph.Smart.SubSearch;

namespace RENDALOR.MolGraph.Smart.SearchNodes
{
    /// <summary>
    /// Recursive SMARTS $(...): matches an atom at which the first atom of its query can be mapped.
    /// </summary>
    public class SmartNode : RNode
    {
        public SmartNode(RSmart smart) : base(ChemicalElement.X, SmartAtomAromacity.Any)
        {
            RSmart = smart;
        }

        public SmartNode(SmartNode node) : base(node)
        {
            RSmart = node.RSmart;
        }

        public RSmart RSmart { get; }

        public override bool CanMatch(IAtom other)
        {
            return CanMatch(other, SearchTarget);
        }

        public override bool CanMatch(IAtom other, IAtomsGraph<IConnectedAtom> target)
        {
            var atom = other as IConnectedAtom;
            if (target == null || atom == null || RSmart.Count == 0)
                return false;
            return FragmentSearch.Search(RSmart, target, null, null, null, atom);
        }

        public override string ToDaylightSMILES()
        {
            // Writes the inner query's own SMILES inside $( ) and brackets, e.g. "[$(CC)]" when
            // that SMILES is "CC".
            return "[$(" + RSmart.DayligthSMILES + ")]";
        }

        public override IEditableConnectedAtom CloneAtom()
        {
            return new SmartNode(this);
        }
    }
}
