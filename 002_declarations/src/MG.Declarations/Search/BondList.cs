using System.Collections.Generic;
using System.Linq;

namespace RENDALOR.MolGraph.Declarations.Search
{
    /// <summary>
    /// Dangling query bonds of a search state; read either as links or as their bonds.
    /// </summary>
    public class BondList : List<RAtomLink>, IReadOnlyList<RBond>
    {
        public BondList()
        {
        }

        public BondList(IEnumerable<RAtomLink> links) : base(links)
        {
        }

        RBond IReadOnlyList<RBond>.this[int index] => this[index].Bond;

        IEnumerator<RBond> IEnumerable<RBond>.GetEnumerator() => Enumerable.Select<RAtomLink, RBond>(this, x => x.Bond).GetEnumerator();
    }
}
