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
            // a comparison walks both environments outwards, so each one starts from fresh environments
            return _atom.Links.OrderBy(x => x, Comparer<IAtomLink>.Create((a, b) =>
                CahnIngoldPrelogCollection.Compare(new CahnIngoldPrelogCollection(b, _atom), new CahnIngoldPrelogCollection(a, _atom)))).ToList();
        }
    }
}
