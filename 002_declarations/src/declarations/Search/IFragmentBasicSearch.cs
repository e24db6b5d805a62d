using RENDALOR.Threading.Control;

namespace RENDALOR.MolGraph.Declarations.Search
{
    /// <summary>
    /// Atom finder in required overlapping structure
    /// </summary>
    public interface IFragmentBasicSearch
    {
        /// <summary>
        /// Returns whether the fragment occurs in molecule. searchControl lets the caller cancel.
        /// </summary>
        bool Search(IAtomsGraph<IConnectedAtom> molecule, ICancellationToken searchControl);
    }
}
