using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.Algorithms.Cannonization.Topological
{
    /// <summary>
    /// Atom invariants: numbers that are equal for atoms the molecule cannot tell apart locally.
    /// </summary>
    public interface IInvariantCalculator
    {
        /// <summary>
        /// Returns one value per atom, in the atom order of the container.
        /// </summary>
        long[] Determine(IEditableAtomsGraph aContainer);
    }
}
