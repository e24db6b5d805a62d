/*
 * Holds one bond of a merge: its two end atoms and its bond type.
 */
using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.Tools.Merge.Data
{
    class MergeLinkInfo
    {
        public IEditableConnectedAtom Atom1 { get; set; }
        public IEditableConnectedAtom Atom2 { get; set; }
        public BondType Btype { get; set; }
    }
}
