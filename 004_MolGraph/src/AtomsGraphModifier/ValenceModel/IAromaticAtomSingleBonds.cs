using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.ValenceModel
{
    /// <summary>
    /// Tells which aromatic atoms have only single bonds in a Kekule form (they give a lone pair or no electron to the ring).
    /// </summary>
    public interface IAromaticAtomSingleBonds
    {
        bool AromaticAtomWithSingleBonds(IConnectedAtom atom);
    }
}
