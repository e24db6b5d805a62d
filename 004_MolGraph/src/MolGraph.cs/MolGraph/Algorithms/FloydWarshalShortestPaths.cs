using System;
using System.Collections.Generic;
using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.Algorithms
{
    /// <summary>
    /// Find the shortest path between given nodes
    /// using FloydWarshal algorithm.
    /// </summary>
    public class FloydWarshalShortestPaths
    {
        /// <summary>
        /// No path exist between atoms.
        /// </summary>
        public const int NoPath = 1000000;

        #region [.fields.]

        private readonly int[,] _distances;
        private readonly int[,] _next;
        private readonly IAtomsGraph<IConnectedAtom> _container;

        #endregion

        /// <summary>
        /// Initialize and compute algorithm.
        /// </summary>
        public FloydWarshalShortestPaths(IAtomsGraph<IConnectedAtom> container, Func<IConnectedAtom, IAtomLink, bool> allowConnectivity, Func<IAtomLink, int> connectionWeigth)
        {
            _container = container;
            var n = _container.Count;
            // Indexes are zero-based. Atom.Number must run 1..Count, and atom i must be
            // container[i], because InitMatrix uses Number - 1 and GetPath reads
            // _container[index].
            _distances = new int[n, n];
            _next = new int[n, n];

            InitMatrix(allowConnectivity, connectionWeigth);
            // InitMatrix must run first: FillPaths relies on NoPath already standing in every
            // unlinked pair.
            FillPaths();
        }

        private void FillPaths()
        {
            // k must stay the outermost loop. With NoPath = 1000000, NoPath + NoPath = 2000000
            // still fits in int and never beats an existing entry, so unreachable pairs stay
            // NoPath.
            for (var k = 0; k < _container.Count; k++)
                for (var i = 0; i < _container.Count; i++)
                    for (var j = 0; j < _container.Count; j++)
                        if (_distances[i, j] > _distances[i, k] + _distances[k, j])
                        {
                            _distances[i, j] = _distances[i, k] + _distances[k, j];
                            // The first hop toward j becomes the first hop toward k, so GetPath
                            // can walk the path one atom at a time.
                            _next[i, j] = _next[i, k];
                        }
        }

        private void InitMatrix(Func<IConnectedAtom, IAtomLink, bool> allowConnectivity, Func<IAtomLink, int> connectionWeigth)
        {
            foreach (var atom in _container)
            foreach (var l in atom.Links)
            {
                // Links rejected by allowConnectivity leave their cell at 0, which the next loop
                // treats as no link.
                var b = allowConnectivity(atom, l);

                if (!b) continue;

                _distances[atom.Number - 1, l.ToAtom.Number - 1] = connectionWeigth(l);
                _next[atom.Number - 1, l.ToAtom.Number - 1] = l.ToAtom.Number - 1;
            }

            // j starts at i + 1, so the diagonal keeps distance 0 and next 0.
            for (var i = 0; i < _container.Count; i++)
                for (var j = i + 1; j < _container.Count; j++)
                {
                    if (_distances[i, j] != 0) continue;

                    _distances[i, j] = NoPath;
                    _distances[j, i] = NoPath;

                    _next[i, j] = NoPath;
                    _next[j, i] = NoPath;
                }
        }

        /// <summary>
        /// Restores path between indexes.
        /// </summary>
        /// <param name="fromAtomIndex">Start atom zero-base index.</param>
        /// <param name="toAtomIndex">End atom zero-base index.</param>
        public ICollection<IConnectedAtom> GetPath(int fromAtomIndex, int toAtomIndex)
        {
            var array = new List<IConnectedAtom>();
            // Unreachable pairs give an empty list. For from == to, next is 0 rather than NoPath,
            // so the result is just that one atom.
            if (_next[fromAtomIndex, toAtomIndex] == NoPath) return array;

            // The list includes both end atoms.
            array.Add(_container[fromAtomIndex]);
            while (fromAtomIndex != toAtomIndex)
            {
                fromAtomIndex = _next[fromAtomIndex, toAtomIndex];
                array.Add(_container[fromAtomIndex]);
            }
            return array;
        }

        /// <summary>
        /// Check if path pass from nodes.
        /// </summary>
        /// <param name="fromAtomIndex">Start atom zero-base index.</param>
        /// <param name="toAtomIndex">End atom zero-base index.</param>
        /// <param name="nodes">Nodes list check through.</param>
        /// <returns>True if one of the nodes pass by.</returns>
        public bool PathPassFromNode(int fromAtomIndex, int toAtomIndex, ICollection<IConnectedAtom> nodes)
        {
            if (_next[fromAtomIndex, toAtomIndex] == NoPath) return false;

            // Only intermediate atoms are checked; the start and end atoms never count as passed
            // through.
            while (fromAtomIndex != toAtomIndex)
            {
                fromAtomIndex = _next[fromAtomIndex, toAtomIndex];
                if (fromAtomIndex != toAtomIndex && nodes.Contains(_container[fromAtomIndex])) return true;
            }
            return false;
        }

        /// <summary>
        /// Calculated distance matrix.
        /// </summary>
        public int[,] Distinaces => _distances;

        /// <summary>
        /// Calculated path matrix.
        /// </summary>
        public int[,] Paths => _next;
    }
}
