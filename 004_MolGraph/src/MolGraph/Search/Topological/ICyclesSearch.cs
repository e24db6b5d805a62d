using System.Collections.Generic;

namespace RENDALOR.MolGraph.Search.Topological
{
    /// <summary>
    /// Restrictions of a search of rings by size, count, shared atoms, components and members.
    /// </summary>
    public interface ICyclesSearch
    {
        /// <summary>
        /// A restriction that is not Defined accepts every value, since Satisfy passes anything
        /// when both range sets are empty.
        /// </summary>
        Restriction<int> CommonAtoms { get; }

        Restriction<int> CycleSize { get; }

        Restriction<int> CycleCount { get; }

        Restriction<int> CyclicComponents { get; }

        List<AtomRestriction> Atoms { get; }

        List<BondRestriction> Bonds { get; }
    }
}
