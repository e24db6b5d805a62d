using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.MolGraph.Algorithms.Data;

namespace RENDALOR.MolGraph.SMILES.Data
{
    /// <summary>
    /// This pairs a ring-closure number with the node at its other end.
    /// </summary>
    public class CycleNodeInfo<T>
    {

        /// <summary>
        /// <para>
        /// <example>This one is a notation like CccC1.
        /// Careful with the second appearance, the parser already traversed
        /// two bonds(i.e. connected to Cc) and when the second 1 appear we need to 
        /// set the order 2/3, it should be 2 no matter what the order, but we will 
        /// eventualy have the been traverd order in LinkOrder
        /// </example>
        /// </para>
        /// </summary>
        public int CycleIndex { get; set; }

        /// <summary>
        /// Storing the node which is closing the cycle / tobe reconnected
        /// </summary>
        public T Node { get; set; }
    }

    /// <summary>
    /// Information on the a particular traversed SMILES node
    /// </summary>
    public class CycleInfo<T> : NodeInfo
    {
        /// <summary>
        /// Reset clears this list.
        /// </summary>
        public readonly IList<T> DataList = new List<T>();

        /// <summary>
        /// Data for the cyclic notation attached to atom, the cycle index in turn contains all the 
        /// link order required to be reconnected
        /// </summary>
        private List<CycleNodeInfo<T>> _connectedCyclicNodes = new List<CycleNodeInfo<T>>();

        /// <summary>
        /// <para>Check if the node is one of SMILES <see cref="CycleNodeInfo{T}"/> </para>
        /// </summary>
        public IReadOnlyList<CycleNodeInfo<T>> ConnectedCyclicNodes => _connectedCyclicNodes;


        /// <summary>
        /// <para>Are the node getting closed in a cycle with another node</para>
        /// </summary>
        /// <param name="node">Other node of interest</param>
        /// <returns>if the node are closing in a cycle notation</returns>
        public bool AreFormingCycle(T node)
        {
            // This uses T.Equals, so a null stored Node throws NullReferenceException.
            return _connectedCyclicNodes.Any(x => x.Node.Equals(node));
        }

        /// <summary>
        /// Check the traversed node contains custom cyclic links
        /// </summary>
        public bool IsCyclicNode => _connectedCyclicNodes.Any();

        /// <summary>
        /// Add the cyclic connectivity information for the current atom
        /// <para>Information on this node is with more cyclic connection pairs
        /// all traversed earlier.</para>
        /// </summary>
        /// <param name="nighbour">The neighbour atom which is part of the cycle</param>
        /// <param name="cycleIndex">Index for this cyclic information</param>
        public void AddCycleInfo(T nighbour, int cycleIndex)
        {
            // Duplicates are not checked, so the same index or node can be added more than once.
            _connectedCyclicNodes.Add(new CycleNodeInfo<T>() { CycleIndex = cycleIndex, Node = nighbour });
        }

        /// <summary>
        /// <para>Get sorted complete linear cycle index, we need this as we have already deleted the link</para>
        /// </summary>
        /// <returns>List of cyclic index in sorted order</returns>
        /// <example>"C1c1C2C3c3C2C" Which has 2 (1..2),(2..2) indexed cycle</example>
        public IEnumerable<int> GetSortedCyclicIndexes()
        {
            // Duplicates are kept and the result is in ascending order.
            return _connectedCyclicNodes.Select(x => x.CycleIndex).OrderBy(y => y);
        }

        /// <summary>
        /// <para>Replace the first occurrence of a cycle index by a new one</para>
        /// </summary>
        /// <param name="oldIndex">Cycle index to replace</param>
        /// <param name="newIndex">Cycle index to set</param>
        public void UpdateCyclicIndex(int oldIndex, int newIndex)
        {
            // Only the first matching entry changes. For example, [1,2,1] updated from 1 to 5
            // becomes [5,2,1].
            for (int i = 0; i < _connectedCyclicNodes.Count; i++)
            {
                if (_connectedCyclicNodes[i].CycleIndex == oldIndex)
                {
                    _connectedCyclicNodes[i].CycleIndex = newIndex;
                    break;
                }
            }
        }

        /// <summary>
        /// <para>Reset the cyclic list</para>
        /// </summary>
        public override void Reset()
        {
            // This clears base state and DataList. The cyclic node entries are kept.
            base.Reset();
            DataList.Clear();
        }
    }
}
