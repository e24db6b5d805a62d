/*
 * Orders an atom's links by Cahn-Ingold-Prelog priority using a LinkPriorityTable built for that
 * atom. GetNeighbour returns the first link in that order, or null when the order is empty.
 */
using RENDALOR.MolGraph.Declarations;
using System.Collections.Generic;
using System.Linq;

namespace RENDALOR.MolGraph.PriorityOrder
{
    public class CahnIngoldPrelogRule : IPriorityOrderRule

    {
        public CahnIngoldPrelogRule()
        {
        }
        public List<IAtomLink> GetPriorityOrder(IConnectedAtom atom)
        {
            LinkPriorityTable table = new LinkPriorityTable(atom);
            return table.GetPriorityOrder();
        }
        public IAtomLink GetNeighbour(IConnectedAtom atom)
        {
            List<IAtomLink> links = GetPriorityOrder(atom);
            if (!links.Any()) return null;
            return links.First();
        }
    }
}
