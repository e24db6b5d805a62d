using System.Collections.Generic;
using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.Algorithms.RingPerception
{
    /// <summary>
    /// Finds the rings of a molecule graph.
    /// </summary>
    public interface IRingFinder
    {
        /// <summary>
        /// Ring.Edges treats consecutive atoms, and the last with the first, as bonded.
        /// </summary>
        IReadOnlyList<Ring> Rings(IAtomsGraph<IConnectedAtom> molecule);
    }
}
