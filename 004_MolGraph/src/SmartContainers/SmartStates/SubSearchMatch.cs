/*
 * Keeps one query graph and hands it, with each target molecule, to FragmentSearch: Search tells
 * whether the query occurs, and GetMaps gives its mappings.
 */
using System.Collections.Generic;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.Search;
using RENDALOR.MolGraph.Smart.SubSearch;
using RENDALOR.Threading.Control;

namespace RENDALOR.MolGraph.Declarations.Search
{
    /// <summary>
    /// Substructure search of a query graph in molecules.
    /// </summary>
    public class SubSearchMatch : IFragmentSearch
    {
        /// <summary>
        /// Set once in the constructor and never replaced, so every search made through this object
        /// uses the same query.
        /// </summary>
        private readonly IAtomsGraph<IConnectedAtom> _query;

        public SubSearchMatch(IAtomsGraph<IConnectedAtom> query)
        {
            _query = query;
        }

        /// <summary>
        /// Options and excluded atoms go through as given, null included, so their defaults are
        /// whatever FragmentSearch makes of null.
        /// </summary>
        public bool Search(IAtomsGraph<IConnectedAtom> molecule, ICancellationToken searchControl, SearchOptions options = null, IEnumerable<IConnectedAtom> excludeAtoms = default)
        {
            return FragmentSearch.Search(_query, molecule, searchControl, options, excludeAtoms);
        }

        public MappingsCollection GetMaps(IAtomsGraph<IConnectedAtom> molecule, ICancellationToken searchControl, MapOptions options = null, IEnumerable<IConnectedAtom> excludeAtoms = default)
        {
            return FragmentSearch.GetMaps(_query, molecule, searchControl, options, excludeAtoms);
        }
    }
}
