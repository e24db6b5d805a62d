using System.Collections.Generic;
using System.Linq;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.Search;
using RENDALOR.Threading.Control;

namespace RENDALOR.MolGraph.Smart
{
    /// <summary>
    /// Search made of other searches: a molecule is found when every query is found in it and no mask is.
    /// </summary>
    public class ComplexSearch : IFragmentSearch
    {
        /// <summary> Searches that must not be found. </summary>
        public List<IFragmentSearch> Masks { get; } = new List<IFragmentSearch>();

        /// <summary> Searches that must all be found. </summary>
        public List<IFragmentSearch> Queries { get; } = new List<IFragmentSearch>();

        public bool Search(IAtomsGraph<IConnectedAtom> molecule, ICancellationToken searchControl, SearchOptions options = null, IEnumerable<IConnectedAtom> excludeAtoms = default)
        {
            return Queries.All(x => x.Search(molecule, searchControl, options, excludeAtoms))
                   && !Masks.Any(x => x.Search(molecule, searchControl, options, excludeAtoms));
        }

        /// <summary> The maps of the queries, when the search finds the molecule. </summary>
        public MappingsCollection GetMaps(IAtomsGraph<IConnectedAtom> molecule, ICancellationToken searchControl, MapOptions options = null, IEnumerable<IConnectedAtom> excludeAtoms = default)
        {
            options = options ?? new MapOptions();
            var maps = new MappingsCollection(options.UniqueMapping);
            if (!Search(molecule, searchControl, options, excludeAtoms))
                return maps;
            foreach (var query in Queries)
                foreach (var map in query.GetMaps(molecule, searchControl, options, excludeAtoms))
                    maps.Add(map);
            return maps;
        }
    }
}
