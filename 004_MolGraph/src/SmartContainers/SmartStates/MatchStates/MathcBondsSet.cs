using System.Collections.Generic;
using System.Linq;
using RENDALOR.MolGraph.Declarations.Search;

namespace RENDALOR.MolGraph.Smart.SubSearch
{
    /// <summary>
    /// One way to pair the dangling bonds of a state with those of a fragment.
    /// </summary>
    public class MathcBondsSet
    {
        public MathcBondsSet(IEnumerable<MatchBondsPear> pairs, IReadOnlyList<RAtomLink> freeLinks1, IReadOnlyList<RAtomLink> freeLinks2)
        {
            BondsMatch = pairs.Reverse().ToList();
        }

        /// <summary> The paired bonds, in the order they were paired. </summary>
        public List<MatchBondsPear> BondsMatch { get; }

        /// <summary> The state bonds of the pairs. </summary>
        public List<RAtomLink> GetStateLinks()
        {
            return BondsMatch.Select(x => x.StateLink).ToList();
        }

        public override bool Equals(object obj)
        {
            var other = obj as MathcBondsSet;
            return other != null && other.BondsMatch.Count == BondsMatch.Count && !BondsMatch.Except(other.BondsMatch).Any();
        }

        public override int GetHashCode()
        {
            return BondsMatch.Aggregate(BondsMatch.Count, (h, x) => h ^ x.GetHashCode());
        }
    }
}
