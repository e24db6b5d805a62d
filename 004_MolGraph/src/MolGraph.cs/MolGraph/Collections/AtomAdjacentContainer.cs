using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.MolGraph.Declarations.Parsable;
using RENDALOR.MolGraph.Algorithms.Cannonization;
using RENDALOR.MolGraph.Declarations.AtomQualifiers;
using RENDALOR.MolGraph.Declarations.Extesions;
using RENDALOR.MolGraph.Declarations.Parsable.ParseLibrary;
using RENDALOR.MolGraph.SMILES;
using RENDALOR.MolGraph.SMILES.AtomQualifiers;
using RENDALOR.MolGraph.SMILES.Data;
using RENDALOR.MolGraph.SMILES.Parsable.Entry;
using RENDALOR.MolGraph.Stereo;

namespace RENDALOR.MolGraph.Declarations.Collections
{
    /// <summary>
    ///     Molecule graph: its atoms in order, each atom holding its bonds. An atom's Number is its position from 1.
    /// </summary>
    public class AtomAdjacentContainer : IEditableAtomsGraph, IEnumerable<IEditableConnectedAtom>
    {
        private List<IEditableConnectedAtom> _atoms = new List<IEditableConnectedAtom>();

        public AtomAdjacentContainer()
        {
        }

        #region IReadOnlyList

        public IEditableConnectedAtom this[int index] => _atoms[index];

        public int Count => _atoms.Count;

        public IEnumerator<IEditableConnectedAtom> GetEnumerator() => _atoms.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        #endregion

        #region Atoms

        public IEditableConnectedAtom AddAtom(ChemicalElement atom)
        {
            var node = new AtomAdjacent(atom);
            AddAtom(node);
            return node;
        }

        /// <summary>
        ///     Adds the atom of a parsed symbol with its parsed qualifiers.
        /// </summary>
        public IEditableConnectedAtom AddAtom(IAtomParsable atomType, IEnumerable<IQualifierParsable> qualifierList)
        {
            var node = new AtomAdjacent(atomType);
            foreach (var item in qualifierList)
                item.Accept(node);
            node.Parity = node.Parity.Dayligth4NeigboursTo3Neighbours(node.HydrogensExplicit);
            AddAtom(node);
            return node;
        }

        /// <summary>
        ///     Adds an atom (or its clone, without bonds) at the end and numbers it.
        /// </summary>
        public void AddAtom(IEditableConnectedAtom node, bool clone = false)
        {
            var atom = clone ? node.CloneAtom() : node;
            _atoms.Add(atom);
            atom.Number = _atoms.Count;
        }

        /// <summary>
        ///     Adds an atom (or its clone, without bonds); the form of collection initialisers.
        /// </summary>
        public void Add(IEditableConnectedAtom node, bool clone)
        {
            AddAtom(node, clone);
        }

        /// <summary>
        ///     Adds atoms; a clone keeps the bonds among the given atoms only.
        /// </summary>
        /// <returns>Number of atoms added.</returns>
        public int Add(IEnumerable<IEditableConnectedAtom> atoms, bool clone)
        {
            var list = atoms.ToList();
            if (!clone)
            {
                foreach (var atom in list)
                    AddAtom(atom);
                return list.Count;
            }

            var map = new Dictionary<IConnectedAtom, IEditableConnectedAtom>();
            foreach (var atom in list)
            {
                var copy = atom.CloneAtom();
                map.Add(atom, copy);
                AddAtom(copy);
            }
            foreach (var atom in list)
                foreach (var link in atom.Links)
                    if (map.TryGetValue(link.ToAtom, out var to))
                        map[atom].AddLink(link.CloneToAtom(to));
            return list.Count;
        }

        /// <summary>
        ///     Adds the atoms of another graph, cloned with their bonds by default.
        /// </summary>
        /// <returns>Number of atoms added.</returns>
        public int Add(IEditableAtomsGraph nodes, bool clone = true)
        {
            return Add((IEnumerable<IEditableConnectedAtom>)nodes, clone);
        }

        /// <summary>
        ///     Removes an atom and its bonds; returns false when the atom is not in the graph.
        /// </summary>
        public bool Remove(IEditableConnectedAtom node)
        {
            if (!_atoms.Remove(node))
                return false;
            node.DisconnectAll();
            RenumberNodes();
            return true;
        }

        public void SwapAtoms(int index1, int index2)
        {
            var atom = _atoms[index1];
            _atoms[index1] = _atoms[index2];
            _atoms[index2] = atom;
            _atoms[index1].Number = index1 + 1;
            _atoms[index2].Number = index2 + 1;
        }

        /// <summary> Numbers the atoms by position from 1, shifted by add. </summary>
        public void RenumberNodes(int add = default)
        {
            for (int i = 0; i < _atoms.Count; i++)
                _atoms[i].Number = i + 1 + add;
        }

        #endregion

        #region Bonds

        /// <summary>
        ///     Bonds two atoms (or sets the bond they have). An atom that is not in the graph is added as a clone.
        /// </summary>
        public void AddBond(IEditableConnectedAtom node1, IEditableConnectedAtom node2, BondType bondType)
        {
            node1 = Member(node1);
            node2 = Member(node2);
            if (SetBond(node1, node2, bondType))
                return;
            node1.AddLink(node2, bondType);
            node2.AddLink(node1, bondType.Reverse());
        }

        public bool SetBond(IEditableConnectedAtom node1, IEditableConnectedAtom node2, BondType bondType)
        {
            return node1.SetBond(node2, bondType);
        }

        /// <summary>
        ///     Removes the bond between two atoms; an atom left with no bonds leaves the graph.
        /// </summary>
        public void Disconnect(IEditableConnectedAtom atom1, IEditableConnectedAtom atom2)
        {
            atom1.DisconnectBoth(atom2);
            if (atom1.Links.Count == 0) Remove(atom1);
            if (atom2.Links.Count == 0) Remove(atom2);
        }

        /// <summary>
        ///     A bond to an atom, not yet placed (an opened ring closure).
        /// </summary>
        public IEditableAtomLink GetLink(IEditableConnectedAtom conAtom, BondType bondType)
        {
            return new AtomLink(conAtom, bondType);
        }

        public IBondParsable DefaultBond(IConnectedAtom fromNode, IConnectedAtom toNode, IParseLibrary library, IBondParsable bond)
        {
            return fromNode.DefaultBond(toNode, library, bond);
        }

        public IQualifierParsable IsotopesQualifier(int isotope)
        {
            return new IsotopesQualifier(isotope);
        }

        private IEditableConnectedAtom Member(IEditableConnectedAtom node)
        {
            if (node.Number <= _atoms.Count && node.Number >= 1 && _atoms[node.Number - 1] == node)
                return node;
            if (_atoms.Contains(node))
                return node;
            var clone = node.CloneAtom();
            AddAtom(clone);
            return clone;
        }

        #endregion

        #region Order

        /// <summary> Order of the atom numbers. </summary>
        public Comparison<IConnectedAtom> DefaultComparison => (x, y) => x.Number.CompareTo(y.Number);

        /// <summary>
        ///     Puts the atoms in the order the orderer ranks them (1 = first; default: canonical topological order),
        ///     renumbers them and sorts each atom's bonds by the new numbers, keeping the stereo.
        /// </summary>
        public void Cannonic(IAtomConteinerOrder orderer = null)
        {
            var ranks = (orderer ?? FactoryOrder.GetDefault()).OrderedAtoms(this);
            var rank = new Dictionary<IConnectedAtom, int>();
            for (int i = 0; i < _atoms.Count; i++)
                rank.Add(_atoms[i], ranks[i]);
            Sort((x, y) => rank[x].CompareTo(rank[y]));
        }

        /// <summary>
        ///     Sorts the atoms, renumbers them and sorts each atom's bonds by the new numbers, keeping the stereo.
        /// </summary>
        public void Sort(Comparison<IConnectedAtom> comparison)
        {
            var sorted = _atoms.OrderBy(x => x, Comparer<IConnectedAtom>.Create(comparison)).ToList();
            // old number -> new number: the stereo sort turns each parity from the old neighbour order to the new one
            var indexes = new Dictionary<int, int>();
            for (int i = 0; i < sorted.Count; i++)
                indexes[sorted[i].Number] = i + 1;
            foreach (var atom in sorted)
                atom.SortAdjacent((x, y) => indexes[x.Number].CompareTo(indexes[y.Number]), indexes);
            _atoms.Clear();
            _atoms.AddRange(sorted);
            RenumberNodes();
        }

        #endregion

        #region Copy

        /// <summary>
        ///     Copy of the graph: new atoms and bonds, same order and qualifiers.
        /// </summary>
        public virtual IEditableAtomsGraph Clone()
        {
            var clone = (AtomAdjacentContainer)MemberwiseClone();
            clone._atoms = new List<IEditableConnectedAtom>();
            clone.Add(this, true);
            return clone;
        }

        #endregion

        #region SMILES

        /// <summary> Oasis SMILES: symbols with charge and parity qualifiers, components joined by _. </summary>
        public virtual string SMILES => WriteSMILES(SMILESNotationType.OasisSMILES, null);

        /// <summary> Oasis SMILES with the Oasis atom qualifiers. </summary>
        public virtual string OasisSMILES => WriteSMILES(SMILESNotationType.Oasis, null);

        /// <summary> Daylight SMILES, components joined by a dot. </summary>
        public virtual string DayligthSMILES => WriteSMILES(SMILESNotationType.Dayligth, new DaylightAtomCode());

        /// <summary>
        ///     Writes each connected component from its first atom through the SMILES writer, then gives the ring closures
        ///     their digits. Stereo is written on a copy: tetrahedral parities are put in the writing order and double bond
        ///     configurations become / and \ bonds.
        /// </summary>
        protected string WriteSMILES(SMILESNotationType notation, ISMILESCodeProvider codeProvider)
        {
            var graph = this;
            if (_atoms.Any(x => x.Parity.IsThetraedral() || x.Parity.IsDoubleStereo()))
            {
                graph = new AtomAdjacentContainer();
                graph.Add(this, true);
            }
            var description = notation == SMILESNotationType.Oasis ? new AtomQualifiersDescription(AtomQualifierList.None) : new AtomQualifiersDescription(notation);
            var nodesInfo = new NodeHelperGenerateSMILES<IConnectedAtom, CycleInfo<int>>(description) { SMILESCodeProvider = codeProvider };
            foreach (var atom in graph)
                nodesInfo.Add(atom, new CycleInfo<int>());

            var roots = new List<IConnectedAtom>();
            foreach (var atom in graph)
            {
                if (nodesInfo.GetInfo(atom).VistedIndex != 0) continue;
                roots.Add(atom);
                atom.PreGetSmiles(null, nodesInfo);
            }
            if (graph != this)
            {
                StereoHelper.SetUpTetraedralParity(graph, nodesInfo);
                StereoHelper.SetUpDnBonds(graph, graph.ToDictionary(x => (IConnectedAtom)x, x => nodesInfo.GetInfo(x).VistedIndex));
            }
            foreach (var atom in graph)
                nodesInfo.GetInfo(atom).Reset();
            nodesInfo.Reset();

            var components = roots.Select(root => root.GetSMILES(null, nodesInfo));
            var smiles = string.Join(BondType.Separator.ToSMILES(false, notation == SMILESNotationType.Oasis ? SMILESNotationType.OasisSMILES : notation), components);
            return new ReplaceCycleIndices(true).ReplaceCycle(smiles);
        }

        private sealed class DaylightAtomCode : ISMILESCodeProvider
        {
            public string GetSMILESCode(IConnectedAtom atom) => atom.ToDaylightSMILES();
        }

        public override string ToString() => DayligthSMILES;

        #endregion
    }
}

namespace RENDALOR.MolGraph.Declarations
{
    /// <summary>
    ///     Editing of graphs.
    /// </summary>
    public static class EditableAtomsGraphExtensions
    {
        /// <summary>
        ///     Removes the atoms that match a condition, with their bonds.
        /// </summary>
        /// <returns>Number of atoms removed.</returns>
        public static int Remove(this IEditableAtomsGraph graph, Func<IEditableConnectedAtom, bool> predicate)
        {
            var toRemove = graph.Where(predicate).ToList();
            foreach (var atom in toRemove)
                graph.Remove(atom);
            return toRemove.Count;
        }
    }
}
