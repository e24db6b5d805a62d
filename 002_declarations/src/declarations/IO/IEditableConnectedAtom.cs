/*
 * Writable view of a connected atom. It redeclares the position, number, component and ring
 * properties of IConnectedAtom with setters, and adds methods that add, remove, replace and
 * reorder the links to neighbouring atoms. Because these members use new, a caller that holds the
 * atom as IConnectedAtom sees only the getters.
 */
using System.Collections.Generic;
using System.Windows.Media.Media3D;

namespace RENDALOR.MolGraph.Declarations
{
    public interface IEditableConnectedAtom : IConnectedAtom, IAtom, IEditAtom
    {
        /// <summary>
        /// Implicit position for drawing purposes
        /// </summary>
        new Vector3D Position { get; set; }

        /// <summary>
        /// Unique index
        /// </summary>
        new int Number { get; set; }

        new int BiConnectedComponent { get; set; }

        new int ConnectedComponent { get; set; }

        new IRingInfo RingInfo { get; set; }

        /// <summary>
        /// Narrows the element type to editable links. IReadOnlyList is covariant, so this list
        /// also fits the IAtomLink list of the base interface.
        /// </summary>
        new IReadOnlyList<IEditableAtomLink> Links { get; }

        /// <summary>
        /// The dictionary key is an atom of type IConnectedAtom and the value is an editable atom.
        /// </summary>
        void MapNeighbors(Dictionary<IConnectedAtom, IEditableConnectedAtom> oldToNewNodes);

        /// <summary>
        /// One overload compares the links themselves; the other compares the atoms the links point
        /// to.
        /// </summary>
        void SortBondsBy(System.Comparison<IAtomLink> compare);

        void SortBondsBy(System.Comparison<IConnectedAtom> compare);

        void SortAdjacent(System.Comparison<IConnectedAtom> comparer, IDictionary<int, int> indexes);

        /// <summary>
        /// Removes link to other node. If node does not exists returns silently.
        /// </summary>
        void Disconnect(IEditableConnectedAtom node);

        void DisconnectBoth(IEditableConnectedAtom node);

        /// <summary>
        /// One overload builds a link from a target atom and a bond type; the other adds a link
        /// object that already exists.
        /// </summary>
        void AddLink(IEditableConnectedAtom connectTo, BondType bond);

        void AddLink(IEditableAtomLink atomLink);

        bool RemoveLink(IEditableAtomLink aLink);

        /// <summary>
        /// Returns a bool where AddLink returns nothing.
        /// </summary>
        bool SetBond(IEditableConnectedAtom connectTo, BondType bond);

        bool InsertBond(int index, IEditableConnectedAtom connectTo, BondType bond);

        void DisconnectAll();
    }
}
