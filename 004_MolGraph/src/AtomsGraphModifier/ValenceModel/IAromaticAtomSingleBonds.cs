using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.ValenceModel
{
    /// <summary>
    /// Tells an aromatic atom that gives a lone pair to its ring, so that its ring bonds count as single bonds.
    /// </summary>
    public interface IAromaticAtomSingleBonds
    {
        bool AromaticAtomWithSingleBonds(IConnectedAtom atom);
    }
}
