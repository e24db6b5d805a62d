/*
 * Collects statistics on the edges of a set of cycles. Each cycle given to AddCycle is walked as a
 * closed ring of atoms. For each edge the class keeps how many cycles used it and the size of the
 * largest such cycle. Edges are keyed by SimpleEdge, so the same two atoms match in either
 * direction. Later calls read these counts or pick out edges whose two atoms both have more than
 * two links.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.Algorithms.Data
{
    internal class EdgeCounter
    {
        private void AddCycleSize(SimpleEdge edge, int cycleSize)
        {
            // Keeps the largest size seen; an edge in rings of 5 and 6 stores 6.
            if (_edgeCycleSize.TryGetValue(edge, out var tmp))
                _edgeCycleSize[edge] = System.Math.Max(tmp, cycleSize);
            else _edgeCycleSize.Add(edge, cycleSize);
        }

        private void AddEdge(SimpleEdge edge)
        {
            if (_edgeAccount.TryGetValue(edge, out var tmp))
                _edgeAccount[edge] = ++tmp;
            else _edgeAccount.Add(edge, 1);
        }

        public void AddCycle(IList<IConnectedAtom> cycle)
        {
            for (var i = 0; i < cycle.Count; i++)
            {
                // The modulo closes the ring. For [a, b, c] the edges are a-b, b-c and c-a. A
                // cycle of one atom gives the edge a-a, and an empty list adds nothing.
                var edge = new SimpleEdge(cycle[i], cycle[(i + 1) % cycle.Count]);
                AddEdge(edge);
                AddCycleSize(edge, cycle.Count);
            }
        }

        public IEnumerable<SimpleEdge> GetCheckAgainEdges()
        {
            // Only edges already seen in some cycle are returned, and only if both atoms have more
            // than two links.
            return _edgeAccount.Where(x => x.Key.Item1.Links.Count > 2 && x.Key.Item2.Links.Count > 2)
                .Select(x => x.Key);
        }

        public int GetMaximumCycleSize(AtomAdjacent a1, AtomAdjacent a2)
        {
            // The dictionary indexer throws KeyNotFoundException for an edge that was never part
            // of an added cycle.
            return _edgeCycleSize[new SimpleEdge(a1, a2)];
        }

        public int GetMaximumCycleSize(SimpleEdge edge)
        {
            return _edgeCycleSize[edge];
        }

        public int EdgeUsedInCycles(IConnectedAtom a1, IConnectedAtom a2)
        {
            var edge = new SimpleEdge(a1, a2);
            // Unlike GetMaximumCycleSize, this returns 0 for an edge in no cycle instead of
            // throwing.
            return _edgeAccount.TryGetValue(edge, out var tmp) ? tmp : 0;
        }

        private readonly IDictionary<SimpleEdge, int> _edgeAccount = new Dictionary<SimpleEdge, int>();
        private readonly IDictionary<SimpleEdge, int> _edgeCycleSize = new Dictionary<SimpleEdge, int>();
    }
}
