using RENDALOR.MolGraph.Declarations.Parsable;
using RENDALOR.MolGraph.Declarations.Parsable.ParseLibrary;
using System;
using System.Collections.Generic;

namespace RENDALOR.MolGraph.Declarations
{
    /// <summary>
    /// Modifiable molecular structure
    /// </summary>
    public interface IEditableAtomsGraph : IAtomsGraph<IEditableConnectedAtom>
    {
        /// <summary>
        /// Adds two atoms and sets bond between them. If atoms didn't exist, creates new atoms in graph too.
        /// If some atom does not belong into graph, clone atom is inserted.
        /// </summary>
        /// <param name="node1">Atom 1.</param>
        /// <param name="node2">Atom 2.</param>
        /// <param name="bondType">Bond type</param>
        void AddBond(IEditableConnectedAtom node1, IEditableConnectedAtom node2, BondType bondType);

        /// <summary>
        /// Sets bond if atoms are adjacent.
        /// </summary>
        /// <param name="node1">Atom 1.</param>
        /// <param name="node2">Atom 2.</param>
        /// <param name="bondType">Bond type</param>
        bool SetBond(IEditableConnectedAtom node1, IEditableConnectedAtom node2, BondType bondType);

        /// <summary>
        /// Returns the new atom so that bonds can be attached with AddBond or SetBond.
        /// </summary>
        IEditableConnectedAtom AddAtom(ChemicalElement atom);

        /// <summary>
        /// Add neighbors to this node
        /// </summary>
        int Add(IEditableAtomsGraph nodes, bool clone = true);

        /// <summary>
        /// Builds an atom from a parsed library symbol plus the parsed qualifiers applied to it.
        /// </summary>
        IEditableConnectedAtom AddAtom(IAtomParsable atomType, IEnumerable<IQualifierParsable> qualifierList);


        /// <summary>
        /// With clone false, the given instance itself joins the graph and later edits to it change
        /// the graph. With true, a copy is added.
        /// </summary>
        void AddAtom(IEditableConnectedAtom node, bool clone = false);

        /// <summary>
        /// Remove bond between nodes. Nodes with no bonds left are removed from graph.
        /// </summary>
        /// <param name="atom1">first atom</param>
        /// <param name="atom2">second atom</param>
        void Disconnect(IEditableConnectedAtom atom1, IEditableConnectedAtom atom2);

        /// <summary>
        /// Indexes are positions in the IReadOnlyList view of the graph.
        /// </summary>
        void SwapAtoms(int index1, int index2);

        IEditableAtomLink GetLink(IEditableConnectedAtom conAtom, BondType bondType);

        /// <summary>
        /// Get default bond (defined in DAYLIGHT) between two defined atoms in common ring (aromatic). By default normalized smiles has bonds explicitly defined. See daylight smiles introduction.
        /// </summary>
        /// <param name="fromNode"></param>
        /// <param name="toNode"></param>
        /// <param name="library"></param>
        /// <returns> Daylight suggested bond between atoms</returns>
        IBondParsable DefaultBond(IConnectedAtom fromNode, IConnectedAtom toNode, IParseLibrary library, IBondParsable bond);

        /// <summary>
        /// Gives the qualifier entry that states the given isotope mass.
        /// </summary>
        IQualifierParsable IsotopesQualifier(int isotope);

        /// <summary>
        /// Comparison suited to the Sort method.
        /// </summary>
        Comparison<IConnectedAtom> DefaultComparison { get; }

        /// <summary>
        /// Remove atom. All bonds are removed, all atoms with no bonds left are removed from graph.
        /// </summary>
        bool Remove(IEditableConnectedAtom node);

        /// <summary>
        /// Orders nodes by canonical order 'CanonicalOrdering'. Before using is required to call AssignAllSymmetries() method.
        /// This method reindexes nodes.
        /// </summary>
        void Cannonic(IAtomConteinerOrder orderer = null);

        /// <summary>
        /// Sorts nodes using a comparison
        /// </summary>
        void Sort(Comparison<IConnectedAtom> comparison);

        /// <summary>
        /// add defaults to 0.
        /// </summary>
        void RenumberNodes(int add = default);
    }
}
