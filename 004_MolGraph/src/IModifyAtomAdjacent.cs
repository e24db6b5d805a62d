using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph
{
    /// <summary>
    /// A step that changes one atom and its bonds; returns true when it changed something.
    /// </summary>
    public interface IModifyAtomAdjacent
    {
        bool Modify(AtomAdjacent atom);
    }
}
