using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.Search.Topological
{
    /// <summary>
    /// How many ring bonds may match the bond type <see cref="Element"/>.
    /// </summary>
    public class BondRestriction
    {
        public BondType Element { get; }

        /// <summary>
        /// Count bounds, persisted after the bond symbol as in: and !in: ranges by
        /// CycleSearchPersisted.
        /// </summary>
        public Restriction<int> Restriction { get; }

        public BondRestriction(BondType element, Restriction<int> restriction)
        {
            Element = element;
            Restriction = restriction;
        }
    }
}
