using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.Search.Topological
{
    /// <summary>
    /// How many ring atoms may match the query atom <see cref="Element"/>.
    /// </summary>
    public class AtomRestriction
    {
        public IAtom Element { get; }

        /// <summary>
        /// Count bounds, persisted after the atom as in: and !in: ranges by CycleSearchPersisted.
        /// </summary>
        public Restriction<int> Restriction { get; }

        public AtomRestriction(IAtom element, Restriction<int> restriction)
        {
            Element = element;
            Restriction = restriction;
        }
    }
}
