/*
 * Finds a set of small rings in an atom graph. For each bond the validator does not report as
 * used, the bond is disabled in a per-pair state table. A breadth-first search then finds the
 * shortest other path between its ends, and that path closed by the bond is a candidate. A
 * candidate is kept only if its atom set is new. If fewer rings are kept than bonds minus atoms
 * plus fragments, a second pass retries the edges the validator returns and adds the smallest new
 * candidates until that count is met.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.MolGraph.Algorithms.Data;
using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.Algorithms.RingPerception
{
    public sealed class MinimumCycleBasis : IRingFinder
    {
        private enum BondState
        {
            None = 0,
            Connected = 1,
            Disabled = 2
        }

        private readonly UniiqueCycles _validator = new UniiqueCycles();

        private readonly IList<IList<IConnectedAtom>> _rings = new List<IList<IConnectedAtom>>();

        /// <summary>
        /// Bond state per pair of atom numbers, kept symmetric by AddRemoveConnection. FindCycle
        /// follows a link only while its state is Connected, which takes a bond out of a search
        /// without changing the graph.
        /// </summary>
        private Dictionary<int, Dictionary<int, BondState>> _bondStates;

        private int _nodeCount;

        private void AddRemoveConnection(IConnectedAtom a1, IConnectedAtom a2, BondState state)
        {
            if (!_bondStates.ContainsKey(a1.Number))
                _bondStates.Add(a1.Number, new Dictionary<int, BondState>());
            if (!_bondStates.ContainsKey(a2.Number))
                _bondStates.Add(a2.Number, new Dictionary<int, BondState>());
            _bondStates[a1.Number][a2.Number] = state;
            _bondStates[a2.Number][a1.Number] = state;
        }

        private void Init(IReadOnlyCollection<IConnectedAtom> molecule)
        {
            _nodeCount = molecule.Count + 1;
            _bondStates = new Dictionary<int, Dictionary<int, BondState>>();
            foreach (var atom in molecule)
                foreach (var bond in atom.Links)
                {
                    if (!_bondStates.ContainsKey(atom.Number))
                        _bondStates.Add(atom.Number, new Dictionary<int, BondState>());
                    // Each bond appears in the Links of both its atoms, so both directions get an
                    // entry. Add throws if an atom lists the same neighbour twice.
                    _bondStates[atom.Number].Add(bond.ToAtom.Number, BondState.Connected);
                }
        }

        public int CycleCount => _rings.Count;

        private IList<IList<IConnectedAtom>> FindCycle(IConnectedAtom fromNode, IAtom toNode,
            int minimumSize)
        {
            IList<IList<IConnectedAtom>> cycles = null;
            var visited = new Dictionary<int, IConnectedAtom>();
            var queue = new Queue<IConnectedAtom>();
            queue.Enqueue(fromNode);
            // The start's predecessor entry is a new AtomAdjacent rather than an atom, and the
            // back-trace below stops at the first predecessor whose Number is 0.
            visited[fromNode.Number] = new AtomAdjacent();
            while (queue.Count > 0)
            {
                var atom = queue.Dequeue();
                foreach (var atomLink in atom.Links.Where(a =>
                    !(visited.ContainsKey(a.ToAtom.Number) && visited[a.ToAtom.Number] != null)))
                {
                    var nextAtom = atomLink.ToAtom;
                    if (!(_bondStates[nextAtom.Number].ContainsKey(atom.Number) &&
                          _bondStates[nextAtom.Number][atom.Number] == BondState.Connected))
                        continue;
                    queue.Enqueue(nextAtom);
                    visited[nextAtom.Number] = atom;
                    if (nextAtom != toNode)
                        continue;
                    var number = nextAtom.Number;
                    var cycle = new List<IConnectedAtom> {nextAtom};
                    // Collects toNode and then its chain of predecessors. For example, in a
                    // triangle 1-2-3 with bond 1-2 disabled, a search from 1 to 2 reaches 3 and
                    // then 2, and the chain 2, 3, 1 gives the path [2, 3, 1].
                    for (; visited[number].Number != 0; number = visited[number].Number)
                        cycle.Add(visited[number]);

                    if (cycles == null)
                        cycles = new List<IList<IConnectedAtom>>();

                    // With minimumSize 0, a path is kept only while it is no longer than the first
                    // one kept, and the search returns at the first longer one. A positive
                    // minimumSize also skips paths shorter than it.
                    if (minimumSize == 0)
                    {
                        if (cycle.Count <= (cycles.FirstOrDefault()?.Count ?? int.MaxValue))
                            cycles.Add(cycle);
                        else
                            return cycles;
                    }
                    else
                    {
                        if (minimumSize <= cycle.Count)
                            if (cycle.Count <= (cycles.FirstOrDefault()?.Count ?? int.MaxValue))
                                cycles.Add(cycle);
                            else
                                return cycles;
                    }
                }
            }

            return cycles;
        }

        private MinimumCycleBasis(IAtomsGraph<IConnectedAtom> molecule)
        {
            Init(molecule);
            TraverseAtoms(molecule);
            // Bonds minus atoms plus fragments is the number of rings a full cycle basis holds;
            // the second pass runs only if the first fell short.
            var targetCyclesInMolecule = CalculateNumberOfCycles(molecule);
            if (_rings.Count < targetCyclesInMolecule)
                TraverseLowEdges(targetCyclesInMolecule);
        }

        public MinimumCycleBasis()
        {
        }

        private void TraverseLowEdges(int targetCyclesInMolecule)
        {
            var edges = _validator.GetCheckAgainEdges();
            var cycles = new List<IList<IConnectedAtom>>();
            foreach (var edge in edges)
            {
                // The validator's value for this edge is passed to FindCycle as minimumSize, so
                // shorter paths are ignored.
                var maximumCycleSize = _validator.GetMinimumCycleSize(edge);
                AddRemoveConnection(edge.Item1, edge.Item2, BondState.Disabled);
                // For each other neighbour of Item2, a path is sought from Item1 to that neighbour
                // with the edge and any direct Item1-neighbour link disabled. The ring then closes
                // through Item2 back to the start.
                foreach (var atomLink in edge.Item2.Links.Where(l=>l.ToAtom != edge.Item1))
                {
                    var atom = atomLink.ToAtom;
                    AddRemoveConnection(edge.Item1, atom, BondState.Disabled);
                    var find = FindCycle(edge.Item1, atom, maximumCycleSize);
                    if (find != null)
                    {
                        foreach (var cycle in find)
                        {
                            cycle.Add(edge.Item2);
                            cycles.Add(cycle);
                        }
                    }

                    // Restoring marks the pair Connected even when the two atoms share no bond.
                    // FindCycle reads states only for pairs reached through Links, so such an
                    // entry is never read.
                    AddRemoveConnection(edge.Item1, atom, BondState.Connected);
                }

                AddRemoveConnection(edge.Item1, edge.Item2, BondState.Connected);
            }

            // Smallest first, so the shortest new rings fill the remaining count before larger
            // ones are considered.
            cycles.Sort((l, b) => l.Count - b.Count);
            foreach (var cycle in cycles)
                if (_validator.Contribute(cycle))
                {
                    _rings.Add(cycle);
                    if (targetCyclesInMolecule == _rings.Count)
                        break;
                }
        }

        private void TraverseAtoms(IEnumerable<IConnectedAtom> molecule)
        {
            foreach (var atom in molecule)
                foreach (var atomLink in atom.Links.Where(l=>l.ToAtom.Number > atom.Number))
                {
                    var atomTo = atomLink.ToAtom;
                    if (_validator.EdgeParticipateInCycles(atom, atomTo) != 0)
                        continue;
                    AddRemoveConnection(atom, atomTo, BondState.Disabled);
                    var cycles = FindCycle(atom, atomTo, 0);
                    if (cycles != null)
                        foreach (var cycle in cycles)
                            if (_validator.Contribute(cycle))
                                _rings.Add(cycle);
                    
                    AddRemoveConnection(atom, atomTo, BondState.Connected);
                }
        }

        public IReadOnlyList<Ring> Rings(IAtomsGraph<IConnectedAtom> molecule)
        {
            return GetRings(molecule);
        }

        public static IList<IList<IConnectedAtom>> GetCycles(IEditableAtomsGraph molecule)
        {
            return new MinimumCycleBasis(molecule)._rings;
        }

        public static int CalculateNumberOfCycles(IAtomsGraph<IConnectedAtom> molecule)
        {
            var n = molecule.Count;
            // Each bond sits in the Links of both its atoms, hence the halving. Naphthalene's 10
            // ring atoms and 11 bonds in one fragment give 22 / 2 - 10 + 1 = 2.
            var linksum = molecule.Sum(x => x.Links.Count) / 2;
            return linksum - n + CountFragments(molecule);
        }

        /// <summary>
        /// Iterative depth-first flood fill: each atom not already reached from an earlier one
        /// starts a new fragment.
        /// </summary>
        private static int CountFragments(IEnumerable<IConnectedAtom> molecule)
        {
            var seen = new HashSet<int>();
            var fragments = 0;
            foreach (var atom in molecule)
            {
                if (!seen.Add(atom.Number))
                    continue;
                fragments++;
                var stack = new Stack<IConnectedAtom>();
                stack.Push(atom);
                while (stack.Count > 0)
                    foreach (var link in stack.Pop().Links)
                        if (seen.Add(link.ToAtom.Number))
                            stack.Push(link.ToAtom);
            }
            return fragments;
        }

        /// <summary>
        /// Each call builds a new instance, so an instance made with the public constructor holds
        /// no state between calls.
        /// </summary>
        public static IReadOnlyList<Ring> GetRings(IAtomsGraph<IConnectedAtom> molecule)
        {
            MinimumCycleBasis minimumCycleBasis = new MinimumCycleBasis(molecule);
            var result = minimumCycleBasis._rings.Select(item => new Ring(item)).ToList();
            return result;
        }

        private class UniiqueCycles
        {
            private readonly EdgeCounter _edgeCounter = new EdgeCounter();
            /// <summary>
            /// HashSet&lt;HashSet&lt;int&gt;&gt; compares inner sets by reference, so CycleIsUnique
            /// scans with SetEquals instead of calling Contains. Two rings over the same atoms
            /// count as one.
            /// </summary>
            private readonly HashSet<HashSet<int>> _cycles = new HashSet<HashSet<int>>();

            private bool CycleIsUnique(IList<IConnectedAtom> cycle)
            {
                var cycleAtomIds = new HashSet<int>(cycle.Select(a => a.Number));
                foreach (var c in _cycles)
                    if (c.SetEquals(cycleAtomIds))
                        return false;
                _cycles.Add(cycleAtomIds);
                _edgeCounter.AddCycle(cycle);
                return true;
            }

            public bool Contribute(IList<IConnectedAtom> cycle)
            {
                return CycleIsUnique(cycle);
            }

            public IEnumerable<SimpleEdge> GetCheckAgainEdges()
            {
                return _edgeCounter.GetCheckAgainEdges();
            }

            public int GetMinimumCycleSize(AtomAdjacent a1, AtomAdjacent a2)
            {
                return _edgeCounter.GetMaximumCycleSize(a1, a2);
            }

            public int GetMinimumCycleSize(SimpleEdge edge)
            {
                return _edgeCounter.GetMaximumCycleSize(edge);
            }

            public int EdgeParticipateInCycles(IConnectedAtom a1, IConnectedAtom a2)
            {
                return _edgeCounter.EdgeUsedInCycles(a1, a2);
            }
        }
    }
}
