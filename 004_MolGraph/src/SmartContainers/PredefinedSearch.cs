/*
 * Gives an existing fragment search a name: Search and GetMaps pass every argument unchanged to
 * the search given at construction and return its result, so a named search behaves exactly like
 * the one it wraps.
 */
using System.Collections.Generic;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.Search;
using RENDALOR.Threading.Control;

namespace RENDALOR.MolGraph.Smart
{
    /// <summary>
    /// Search known under a name, done by the search it was defined with.
    /// </summary>
    public class PredefinedSearch : IFragmentSearch
    {
        /// <summary>
        /// Set once by the constructor; null is not rejected here, so a null search only shows up
        /// at the first Search or GetMaps call.
        /// </summary>
        private readonly IFragmentSearch _search;

        public PredefinedSearch(string name, IFragmentSearch search)
        {
            Name = name;
            _search = search;
        }

        public string Name { get; }

        public bool Search(IAtomsGraph<IConnectedAtom> molecule, ICancellationToken searchControl, SearchOptions options = null, IEnumerable<IConnectedAtom> excludeAtoms = default)
        {
            return _search.Search(molecule, searchControl, options, excludeAtoms);
        }

        public MappingsCollection GetMaps(IAtomsGraph<IConnectedAtom> molecule, ICancellationToken searchControl, MapOptions options = null, IEnumerable<IConnectedAtom> excludeAtoms = default)
        {
            return _search.GetMaps(molecule, searchControl, options, excludeAtoms);
        }
    }
}
