using RENDALOR.Threading.Control;
using System.Collections.Generic;

namespace RENDALOR.MolGraph.Declarations.Search
{
    /// <summary>
    /// Describes a search class which is able to find subgraphs
    /// in the desired molecule.
    /// </summary>
    public interface IFragmentSearch
    {
        /// <summary>
        /// Search only reports whether a match exists, while GetMaps returns the mappings. options
        /// and excludeAtoms may be left out.
        /// </summary>
        bool Search(IAtomsGraph<IConnectedAtom> molecule, ICancellationToken searchControl, SearchOptions options = null, IEnumerable<IConnectedAtom> excludeAtoms = default);

        MappingsCollection GetMaps(IAtomsGraph<IConnectedAtom> molecule, ICancellationToken searchControl, MapOptions options = null, IEnumerable<IConnectedAtom> excludeAtoms = default);
        
    }
}
