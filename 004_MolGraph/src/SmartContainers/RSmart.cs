using System.Collections.Generic;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.Collections;
using RENDALOR.MolGraph.Declarations.Search;
using RENDALOR.MolGraph.Smart.SubSearch;
using RENDALOR.Threading.Control;

namespace RENDALOR.MolGraph.Smart
{
    /// <summary>
    /// SMARTS query graph.
    /// </summary>
    public class RSmart : AtomAdjacentContainer, IFragmentSearch
    {
        /// <summary> The query says which of its parts must match one target component. </summary>
        public bool ContainsComponentDefinition { get; set; }

        /// <summary> Allowed numbers of uses of the query as an item of an items node. </summary>
        public RepeatSet Set { get; set; } = new RepeatSet(false);

        public bool Search(IAtomsGraph<IConnectedAtom> molecule, ICancellationToken searchControl, SearchOptions options = null, IEnumerable<IConnectedAtom> excludeAtoms = default)
        {
            return FragmentSearch.Search(this, molecule, searchControl, options, excludeAtoms);
        }

        public MappingsCollection GetMaps(IAtomsGraph<IConnectedAtom> molecule, ICancellationToken searchControl, MapOptions options = null, IEnumerable<IConnectedAtom> excludeAtoms = default)
        {
            return FragmentSearch.GetMaps(this, molecule, searchControl, options, excludeAtoms);
        }
    }
}
