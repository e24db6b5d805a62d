using System.Collections.Generic;
using System.Linq;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Tools;

namespace RENDALOR.MolGraph.PriorityOrder
{
    /// <summary>
    /// Cahn-Ingold-Prelog ranks of the bonds of one atom, each explored outwards from the atom.
    /// </summary>
    public class LinkPriorityTable
    {
        private readonly IConnectedAtom _atom;

        public LinkPriorityTable(IConnectedAtom atom)
        {
            _atom = atom;
        }

        /// <summary> Bonds highest priority first; ties keep their order. </summary>
        public List<IAtomLink> GetPriorityOrder()
        {
            var environments = _atom.Links.ToDictionary(x => x, x => new CahnIngoldPrelogCollection(x, _atom));
            return _atom.Links.OrderBy(x => x, Comparer<IAtomLink>.Create((a, b) => CahnIngoldPrelogCollection.Compare(environments[b], environments[a]))).ToList();
        }
    }
}
