using System.Collections.Generic;
using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.PriorityOrder
{
    /// <summary>
    /// Orders the bonds of an atom by the priority of their neighbours.
    /// </summary>
    public interface IPriorityOrderRule
    {
        /// <summary> Bonds of the atom, highest priority first. </summary>
        List<IAtomLink> GetPriorityOrder(IConnectedAtom atom);

        /// <summary> Bond to the neighbour of highest priority, null when none. </summary>
        IAtomLink GetNeighbour(IConnectedAtom atom);
    }
}
